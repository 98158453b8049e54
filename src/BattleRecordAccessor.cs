/*
 * Keeps a string-keyed pool of battle records and a string naming the newest one.
 */
using UnityEngine;
using System.Collections.Generic;

public class BattleRecordAccessor: DescObject
{
    //战斗记录池
    public Dictionary<string, BattleRecordStr> BattleRecordPool = new Dictionary<string, BattleRecordStr>();
    //最近的一场
    public string NewestRecord = string.Empty;
   
}
