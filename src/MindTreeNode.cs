using System.Collections.Generic;

/// <summary>
/// One node of a dungeon script tree (format at the top of MindTreeMapCtrl.cs).
/// </summary>
public class MindTreeNode
{
    public MindTreeNodeType Type;

    public List<string> Values = new List<string>();

    public List<MindTreeNode> ChildNode = new List<MindTreeNode>();

    /// <summary>
    /// The node as written in the script, e.g. "2,setPlace,1,3001,3002", for error messages.
    /// </summary>
    public string CacheString;

    /// <summary>
    /// Value at index read as an int; 0 when it is missing or not a number.
    /// </summary>
    public int TryGetInt(int index)
    {
        int ret = 0;
        if (index < Values.Count)
        {
            int.TryParse(Values[index], out ret);
        }
        return ret;
    }
}
