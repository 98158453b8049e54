/*
 * Holds the CSubSpell looked up by index and a current duration.
 */
using UnityEngine;

public class SubSpellInfo 
{


    public CSubSpell MySubSpell;
    public int CurDuration;
    public SubSpellInfo( int subSepllIdx )
    {
        MySubSpell = CSubSpell.Fetcher.GetSubSpellNoCopy(subSepllIdx);
    }
    
   
}
