/// <summary>
/// Groups of MindTreeNodeType (MindTreeNodeTypeExtend.GetBaseType).
/// </summary>
public enum MindTreeNodeBaseType
{
    Object,
    InteractMod,
    EnterOrLevelMod,
    Get,
    Set,
    SetWithCondition,
    Condition,
}
