/// <summary>
/// Maps enum values from several game types to display text or sprite names through extension
/// methods, each a stateless switch with a fallback for values it does not list. Direction and
/// wealth descriptions return fixed literals, while quest-status and server-region descriptions
/// pass their literal through LangMgr.GetText. The effect and attribute icon methods return sprite
/// names and give string.Empty when no icon applies. No method depends on another or on shared
/// state, so calls can happen in any order.
/// </summary>
public static class EnumExtensionUtils
{
	/// <summary>
	/// The four listed directions get labels; any other value, including an integer cast outside
	/// the enum, falls to the default.
	/// </summary>
	public static string GetDesc(this ActionFourDir enu)
	{
		string text;
		switch (enu)
		{
		case ActionFourDir.Up:
			text = "上";
			break;
		case ActionFourDir.Down:
			text = "下";
			break;
		case ActionFourDir.Left:
			text = "左";
			break;
		case ActionFourDir.Right:
			text = "右";
			break;
		default:
			// Unlike the quest and region methods, this fallback is returned as a raw literal and
			// is never passed through LangMgr.GetText.
			text = "未知";
			break;
		}
		return text;
	}

	public static string GetDesc(this GamePlayer.WealthType enu)
	{
		string text;
		switch (enu)
		{
		case GamePlayer.WealthType.Gold:
			text = "金币";
			break;
		case GamePlayer.WealthType.Diamond:
			text = "钻石";
			break;
		case GamePlayer.WealthType.Potentail:
			text = "玉石";
			break;
		case GamePlayer.WealthType.Stamina:
			text = "体力";
			break;
		default:
			text = "未知";
			break;
		}
		return text;
	}

	public static string GetDesc(this PrestigeQuestProgress.QuestStatusEnum enu)
	{
		string text;
		switch (enu)
		{
		case PrestigeQuestProgress.QuestStatusEnum.None:
			// The literal is the argument LangMgr.GetText receives, so editing it changes which
			// text comes back.
			text = LangMgr.GetText("接取");
			break;
		case PrestigeQuestProgress.QuestStatusEnum.Finish:
			text = LangMgr.GetText("已完成");
			break;
		case PrestigeQuestProgress.QuestStatusEnum.GiveUp:
			text = LangMgr.GetText("已放弃");
			break;
		case PrestigeQuestProgress.QuestStatusEnum.Received:
			text = LangMgr.GetText("放弃");
			break;
		default:
			// Even the fallback goes through GetText, so unlisted statuses still get text from the
			// same lookup.
			text = LangMgr.GetText("未知");
			break;
		}
		return text;
	}

	public static string GetDesc(this ServerAreaInfo.RegionStatus enu)
	{
		string text;
		switch (enu)
		{
		case ServerAreaInfo.RegionStatus.CanEnter:
			text = LangMgr.GetText("流畅");
			break;
		case ServerAreaInfo.RegionStatus.Maintenance:
			text = LangMgr.GetText("维护");
			break;
		case ServerAreaInfo.RegionStatus.NoOpen:
			text = LangMgr.GetText("未开放");
			break;
		case ServerAreaInfo.RegionStatus.Full:
			text = LangMgr.GetText("火爆");
			break;
		case ServerAreaInfo.RegionStatus.Recommend:
			text = LangMgr.GetText("推荐");
			break;
		default:
			text = LangMgr.GetText("未知");
			break;
		}
		return text;
	}

	/// <summary>
	/// Each listed effect maps to a name with the buff_ prefix; only these eighteen effects have an
	/// icon here.
	/// </summary>
	public static string GetEffectIcon(this EffectMiscTypeEnum enu)
	{
		string text;
		switch (enu)
		{
		case EffectMiscTypeEnum.Poison:
			text = "buff_zhongdu";
			break;
		case EffectMiscTypeEnum.Bleed:
			text = "buff_shoushang";
			break;
		case EffectMiscTypeEnum.HighlyPoison:
			text = "buff_judu";
			break;
		case EffectMiscTypeEnum.Recover:
			text = "buff_huifu";
			break;
		case EffectMiscTypeEnum.Rebirth:
			text = "buff_zaisheng";
			break;
		case EffectMiscTypeEnum.Dizzy:
			text = "buff_yunxuan";
			break;
		case EffectMiscTypeEnum.ResistanceDizzy:
			text = "buff_yunxuandikang";
			break;
		case EffectMiscTypeEnum.Chaos:
			text = "buff_huiluan";
			break;
		case EffectMiscTypeEnum.Sleep:
			text = "buff_shuimian";
			break;
		case EffectMiscTypeEnum.Pluviose:
			text = "buff_bisha";
			break;
		case EffectMiscTypeEnum.Vision:
			text = "buff_huanying";
			break;
		case EffectMiscTypeEnum.Omamori:
			text = "buff_yushou";
			break;
		case EffectMiscTypeEnum.IceFrost:
			text = "buff_bingshuang";
			break;
		case EffectMiscTypeEnum.Firing:
			text = "buff_zhuoshao";
			break;
		case EffectMiscTypeEnum.Assist:
			text = "buff_xiezhan";
			break;
		case EffectMiscTypeEnum.Revenge:
			text = "buff_fuchou";
			break;
		case EffectMiscTypeEnum.Demons:
			text = "buff_shouhu";
			break;
		case EffectMiscTypeEnum.Sneak:
			text = "buff_qianxing";
			break;
		default:
			// Unlisted effects give string.Empty rather than a placeholder name, so callers can
			// test for it before loading a sprite.
			text = string.Empty;
			break;
		}
		return text;
	}

	/// <summary>
	/// Returns the attribute's icon name in the spell atlas, numbered by the enum value, e.g. Str
	/// gives "icon_prom_1". None has no icon and yields string.Empty.
	/// </summary>
	public static string GetPromIcon(this PromType enu)
	{
		// The suffix is the member's underlying integer, so renumbering PromType members changes
		// which icon each one gets.
		return enu == PromType.None ? string.Empty : string.Format("icon_prom_{0}", (int)enu);
	}
}
