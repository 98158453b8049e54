/*
 * Groups each mind-tree node type into a broader base type used elsewhere in place of the detailed
 * type.
 */
using UnityEngine;

public static class MindTreeNodeTypeExtend
{
    /// <summary>
    /// Map and npc are objects. The interaction mod types, the get types and most set types go to
    /// their own groups. setBattle and setTalk form a separate set-with-condition group.
    /// </summary>
    public static MindTreeNodeBaseType GetBaseType(this MindTreeNodeType ty)
    {
        switch (ty)
        {
            case MindTreeNodeType.map:
            case MindTreeNodeType.npc:
                return MindTreeNodeBaseType.Object;
            case MindTreeNodeType.modTalk:
            case MindTreeNodeType.modFight:
            case MindTreeNodeType.modBattle:
            case MindTreeNodeType.modSearch:
            case MindTreeNodeType.modShop:
            case MindTreeNodeType.modObtain:
            case MindTreeNodeType.modTeach:
            case MindTreeNodeType.modResMap:
            case MindTreeNodeType.modPVPResMap:
            case MindTreeNodeType.modSpellLearn:
                return MindTreeNodeBaseType.InteractMod;
            case MindTreeNodeType.modEnter:
            case MindTreeNodeType.modLeave:
                // modEnter and modLeave form their own group, apart from the other mod types.
                return MindTreeNodeBaseType.EnterOrLevelMod;
            case MindTreeNodeType.getLevel:
            case MindTreeNodeType.getItem:
            case MindTreeNodeType.getSpell:
            case MindTreeNodeType.getSect:
            case MindTreeNodeType.getAtt:
            case MindTreeNodeType.getRandom:
            case MindTreeNodeType.getEvent:
                return MindTreeNodeBaseType.Get;
            case MindTreeNodeType.setDesc:
            case MindTreeNodeType.setPlace:
            case MindTreeNodeType.setItem:
            case MindTreeNodeType.setEvent:
            case MindTreeNodeType.setEnd:
            case MindTreeNodeType.setNPC:
            case MindTreeNodeType.setEnter:
            case MindTreeNodeType.setMsg:
            case MindTreeNodeType.setResMap:
            case MindTreeNodeType.setPVPResMap:
            case MindTreeNodeType.setSpellLearn:
                return MindTreeNodeBaseType.Set;
            case MindTreeNodeType.setBattle:
            case MindTreeNodeType.setTalk:
                return MindTreeNodeBaseType.SetWithCondition;
            case MindTreeNodeType.condition:
                return MindTreeNodeBaseType.Condition;
        }
        // Any value not listed falls back to Condition, the same group as the condition type
        // itself.
        return MindTreeNodeBaseType.Condition;
    }
}
