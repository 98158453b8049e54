/// <summary>
/// Represents one broadcast message: either GM text shown as is, or a configured broadcast whose
/// format string is filled from string arguments. GetDesc picks a formatting route by the
/// broadcast's Idx. For four special kinds, Arguments[0] is inserted directly, and Arguments[1] is
/// parsed as an integer id and resolved to a name through a lookup. Every other kind passes all
/// arguments to string.Format. Any exception while parsing or formatting makes GetDesc return
/// false.
/// </summary>
public class BroadCastMsgItem {
    public CBroadcast CBroadcast;
    public string GMMsg;
    public string[] Arguments = new string[0];

    public BroadCastMsgItem(CBroadcast broadcast, string[] arguments) {
        this.CBroadcast = broadcast;
        Arguments = arguments;
    }

    // GM消息使用消息本身显示
    public BroadCastMsgItem(string GMMsg) {
        this.GMMsg = GMMsg;
    }

    public string GetGMDesc() {
        return GMMsg;
    }

    // [XXX]获得排位赛冠军
    public bool GetDesc(out string msg) {
        msg = string.Empty;

        // GM-text items have no broadcast, so they always fail here and only GetGMDesc gives their
        // text.
        if (this.CBroadcast == null)
            return false;

        try {
            if (this.CBroadcast.Idx == GameConstUtils.broadcast_cup_race_champion) {
                // 传的参数是排位赛名次, 转换成对应赛次
                string cupRaceName = CCupRace.GetCupRaceNameBySort(int.Parse(Arguments[1]));
                msg = string.Format(this.CBroadcast.Describe, Arguments[0], cupRaceName);
            } else if (this.CBroadcast.Idx == GameConstUtils.broadcast_work_group) {
                // [XXX]突破[XXX]到达[XXX]阶
                // 传的参数是work_group.idx, 所以要通过idx取出子group名字
                string workGroupName = CWorkGroup.GetName(int.Parse(Arguments[1]));
                msg = string.Format(this.CBroadcast.Describe, Arguments[0], workGroupName);
            } else if (this.CBroadcast.Idx == GameConstUtils.broadcast_prestige_up) {
                // 传的参数是prestige.id, 所以要通过id取威望的信息
                CPrestige prestige = CPrestige.Fetcher.GetCPrestigeNoCopy(int.Parse(Arguments[1]));
                msg = string.Format(this.CBroadcast.Describe, Arguments[0], (prestige != null ? prestige.Name : string.Empty),
                (prestige != null ? prestige.LevelName : string.Empty));
            } else if (this.CBroadcast.Idx == GameConstUtils.broadcast_first_event) {
                // 传的参数是book.event.Id, 所以要通过id取CBookEvent的信息
                CBookEvent bookEvent = CBookEvent.Fetcher.GetCBookEventByIdNoCopy(int.Parse(Arguments[1]));
                msg = string.Format(this.CBroadcast.Describe, Arguments[0], (bookEvent != null ? bookEvent.Name : string.Empty));
            } else {
                // [XXX]获得排位赛冠军
                msg = string.Format(this.CBroadcast.Describe, Arguments);
            }

            return true;
        } catch {
            return false;
        }
    }
}
