using System.Collections.Generic;

public class MindTreeMapCtrl
{
    public int MapIdx = 1002100001;
    /// <summary>
    /// Each instance starts with its own empty node map, keyed by int.
    /// </summary>
    public Dictionary<int, MindTreeNode> mMapDict = new Dictionary<int, MindTreeNode>();
    public static MindTreeMapCtrl Instance { get; private set; }
    public MindTreeMapCtrl()
    {
        
    }
}
