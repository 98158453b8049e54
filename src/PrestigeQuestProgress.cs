/*
 * Holds prestige quest progress read from a stream: finish count, current quest, a big-integer
 * progress value parsed from a decimal string, and a status for each quest. GetQuestSortList
 * orders the quest keys for display by status rank and then by key.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;

/// <summary>
/// 玩家声望任务管理
/// </summary>
public class PrestigeQuestProgress {
    //任务进度排序
    public enum QuestStatusEnum
    {
        None = 0,//初始化
        Received = 1,//已经接受
        GiveUp = 2,//放弃了
        Finish = 3,//已完成
    }
    public int CurQuest;//当前任务值
    public int FinishNum;//完成任务人数
    public Dictionary<int, QuestStatusEnum> Quests = new Dictionary<int, QuestStatusEnum>();//任务Key值
    public TBigInteger QuestBinary = new TBigInteger();//任务进度
    public void ReadFrom(BinaryReader ios) {
        FinishNum = ios.ReadByte();
        CurQuest = ios.ReadInt32();
        // The progress value arrives as decimal text and is parsed in base 10.
        QuestBinary = new TBigInteger(NetUtils.ReadUTF(ios), 10);
        int length = ios.ReadByte();
        Quests = new Dictionary<int, QuestStatusEnum>();
        for (int i = 0; i < length; i++) {
            // Each entry is an int32 key followed by a status byte; a duplicate key overwrites the
            // earlier one.
            Quests[ios.ReadInt32()] = (QuestStatusEnum)ios.ReadByte();
        }
    }


    /// <summary>
    /// 获取任务排序
    /// </summary>
    public List<int> GetQuestSortList() {
        // Each XyCoordRef holds the quest key in m_X and its display rank in m_Y.
        List<XyCoordRef> posList = new List<XyCoordRef>();
        foreach (var item in Quests) {
            // Ranks are Received 1, None 2, Finish 3, GiveUp 4; any other status value keeps 0 and
            // sorts first.
            int sort = 0;//排序
            if (item.Value == QuestStatusEnum.Finish) {
                sort = 3;
            }
            else if (item.Value == QuestStatusEnum.GiveUp) {
                sort = 4;  
            }  
            else if (item.Value == QuestStatusEnum.Received) {
                sort = 1;
            } else if (item.Value ==  QuestStatusEnum.None) {
                sort = 2;
            }  
            posList.Add(new XyCoordRef(item.Key, sort));
        }
        // Sorts by rank and then by key ascending. For example, {7:Finish, 3:Received, 5:Received}
        // gives 3, 5, 7.
        posList.Sort((x, y) =>{if (x.m_Y == y.m_Y){ return x.m_X.CompareTo(y.m_X);} else { return x.m_Y.CompareTo(y.m_Y);}});;

        List<int> questList = new List<int>();
        for (int i = 0; i < posList.Count; i++)
        {
            questList.Add(posList[i].m_X);
        }
        return questList;
    }
}
