/*
 * Shared static helpers for UI text and graphics: colors by RGB or quality, attribute names and
 * values, Chinese numerals, number abbreviations, time spans and server-day timestamps, name
 * validation, transform parenting and item icons. The loot helpers all go through TryGetGoods,
 * which reads the config table for the loot type and falls back to empty strings and quality 1
 * when no row exists. Display text passes through LangMgr, so the Chinese literals act as
 * translation keys. The illegal-word list is loaded on the first name check and cached in a static
 * field.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Text.RegularExpressions;
using UnityEngine;

/// <summary>
/// 常用工具:颜色、数字和时间文本、物品信息、节点挂接
/// </summary>
public class TUtility : TUtilityBase
{
    public static readonly Color Color_Text_Disable = ConvertColorRGB(128, 128, 128);
    public static readonly Color Color_Btn_Enable = ConvertColorRGB(74, 44, 16);
    public static readonly Color Color_Tab_Select = Color.white;

    private static readonly string[] sNumStr = { "零", "一", "二", "三", "四", "五", "六", "七", "八", "九", "十" };
    private static readonly string[] sTimeUnitStr = { "秒", "分", "时", "天" };
    /// <summary>
    /// Parallel to sTimeUnitStr: seconds per second, minute, hour and day, indexed by the integer
    /// TimeUnit value.
    /// </summary>
    private static readonly long[] sTimeUnitSec = { 1, 60, 3600, 86400 };
    /// <summary>
    /// Index 0 pads the array so quality values index it directly.
    /// </summary>
    private static readonly Color[] sQualityColor = { Color.white, Color.white, ConvertColorRGB(80, 200, 80), ConvertColorRGB(60, 150, 255), ConvertColorRGB(190, 90, 255), ConvertColorRGB(255, 150, 30) };
    private static string[] sIllegalStrArray;

    // 属性名(原文作为多语言键)
    private static readonly Dictionary<PromType, string> sAttrName = new Dictionary<PromType, string>
    {
        { PromType.Str, "力量" }, { PromType.Brains, "智力" }, { PromType.Agi, "敏捷" }, { PromType.Con, "体魄" }, { PromType.Vit, "耐力" },
        { PromType.Hp, "生命值" }, { PromType.Attack, "攻击力" }, { PromType.Hit, "命中" }, { PromType.Dodge, "闪避" }, { PromType.Crit, "暴击" },
        { PromType.Resilience, "坚韧" }, { PromType.CritRate, "暴击倍率" }, { PromType.Tough, "强韧" }, { PromType.Block, "格挡" }, { PromType.Broken, "破格" },
        { PromType.DefPhysical, "物理防御" }, { PromType.DefMagic, "魔力防御" }, { PromType.DmgPhysical, "物理伤害比例" }, { PromType.DmgMagic, "魔法伤害比例" },
        { PromType.HealPercent, "治疗比例" },
    };

    public static Color Switch16ToColor(string hex)
    {
        return hex.Switch16ToColor();
    }

    public static Color ConvertColorRGB(int r, int g, int b)
    {
        return new Color(r / 255f, g / 255f, b / 255f);
    }

    /// <summary>
    /// 品质颜色:1白 2绿 3蓝 4紫 5橙
    /// </summary>
    public static Color GetColorByQuality(int quality)
    {
        // Out-of-range quality, including 0 and negatives, falls back to white; 6 fails the length
        // check of 6.
        return quality > 0 && quality < sQualityColor.Length ? sQualityColor[quality] : Color.white;
    }

    public static string TryGetAttrTypeStr(PromType type)
    {
        string name;
        // Unmapped types fall back to LangMgr's unknown text.
        return sAttrName.TryGetValue(type, out name) ? LangMgr.GetText(name) : LangMgr.GetUnknown();
    }

    /// <summary>
    /// 比例类属性为万分比,显示成百分数(2550 -> "25.5%"),其余显示整数
    /// </summary>
    public static string TryGetValOfAttr(PromType type, int value)
    {
        if (type == PromType.DmgPhysical || type == PromType.DmgMagic || type == PromType.HealPercent)
        {
            // Dividing by 100 converts ten-thousandths to percent; "0.##" drops trailing zeros, so
            // 2500 gives "25%" and 1234 gives "12.34%".
            return (value / 100f).ToString("0.##") + "%";
        }
        return value.ToString();
    }

    public static void AddPutPromDict(Dictionary<PromType, int> dic, PromType type, int value)
    {
        int old;
        // TryGetValue leaves old at 0 for a missing key, so the first add just stores value.
        dic.TryGetValue(type, out old);
        dic[type] = old + value;
    }

    /// <summary>
    /// 中文小写数字:1 -> "一",12 -> "十二",25 -> "二十五";100起用阿拉伯数字
    /// </summary>
    public static string GetRankNumStrLower(int num)
    {
        if (num < 0 || num >= 100) return num.ToString();
        // Up to ten the table holds the word directly; 11 to 19 are "十" plus the units digit, so
        // 15 gives "十五".
        if (num <= 10) return sNumStr[num];
        if (num < 20) return sNumStr[10] + sNumStr[num % 10];
        // For 20 to 99 the tens digit comes first, then "十", then the units digit unless it is
        // zero: 30 gives "三十", 47 gives "四十七".
        return sNumStr[num / 10] + sNumStr[10] + (num % 10 == 0 ? string.Empty : sNumStr[num % 10]);
    }

    /// <summary>
    /// 1 -> "A",2 -> "B"
    /// </summary>
    public static string NumberToChar(int num)
    {
        // Offsets from 'A', so 26 gives "Z"; values outside 1 to 26 give other characters.
        return ((char)('A' + num - 1)).ToString();
    }

    public static string PadZeroLeft(int num, int width)
    {
        return num.ToString().PadLeft(width, '0');
    }

    /// <summary>
    /// 大数字缩写:12345 -> "1.2万",123456789 -> "1.2亿"
    /// </summary>
    public static string GetLargerNumStr(long num)
    {
        // Checked largest first so a hundred-million value is not shown in 万; one decimal is kept,
        // so 250000000 gives "2.5亿" and 10000 gives "1万" since "0.#" drops a zero decimal.
        if (num >= 100000000) return LangMgr.GetTextFormat("{0}亿", (num / 100000000f).ToString("0.#"));
        if (num >= 10000) return LangMgr.GetTextFormat("{0}万", (num / 10000f).ToString("0.#"));
        return num.ToString();
    }

    public static int GetBinaryOwnNum(TBigInteger binary)
    {
        return binary.GetBinaryOwnNum();
    }

    public static int GetBinaryOwnNum(long binary)
    {
        // Casting to ulong keeps the two's-complement bits, so a negative value counts its
        // sign-extended ones; -1 gives 64.
        return System.Numerics.BitOperations.PopCount((ulong)binary);
    }

    /// <summary>
    /// 倒计时 "hh:mm:ss",超过一天时前面加 "x天"
    /// </summary>
    public static string TimeSecondsToDayStr_LCD(long seconds)
    {
        seconds = Math.Max(0, seconds);
        // Hours are taken modulo a day so the day part is not counted twice: 90061 seconds gives
        // "1天" followed by "01:01:01".
        string hms = string.Format("{0:00}:{1:00}:{2:00}", seconds % 86400 / 3600, seconds % 3600 / 60, seconds % 60);
        return seconds >= 86400 ? LangMgr.GetTextFormat("{0}天", seconds / 86400) + hms : hms;
    }

    /// <summary>
    /// "x天x时x分x秒",从天到 unit,为0的部分省略
    /// </summary>
    public static string GetStringTime(long seconds, TimeUnit unit)
    {
        return GetStringTime2(seconds, TimeUnit.Day, (int)unit, false);
    }

    /// <summary>
    /// 从 maxUnit 到 minUnit 的时间文本;showZero 时为0的部分也显示
    /// </summary>
    public static string GetStringTime2(long seconds, TimeUnit maxUnit, int minUnit, bool showZero)
    {
        StringBuilder sb = new StringBuilder();
        long rest = Math.Max(0, seconds);
        // Each unit takes as many whole units as fit and leaves the remainder for smaller units:
        // 3700 seconds from hour down to second gives 1时1分40秒.
        for (int u = (int)maxUnit; u >= minUnit; u--)
        {
            long n = rest / sTimeUnitSec[u];
            rest -= n * sTimeUnitSec[u];
            if (n > 0 || showZero)
            {
                sb.Append(n).Append(LangMgr.GetText(sTimeUnitStr[u]));
            }
        }
        // When every part is zero and hidden, the text falls back to zero of the smallest unit,
        // such as "0秒".
        return sb.Length > 0 ? sb.ToString() : "0" + LangMgr.GetText(sTimeUnitStr[minUnit]);
    }

    /// <summary>
    /// "x天x小时"
    /// </summary>
    public static string GetDayHourTime(int seconds)
    {
        seconds = Math.Max(0, seconds);
        return LangMgr.GetTextFormat("{0}天{1}小时", seconds / 86400, seconds % 86400 / 3600);
    }

    /// <summary>
    /// curMs 所在的服务器当地日期加 dayDelta 天后 hour 点整的毫秒时间戳(hour 为24即次日0点)
    /// </summary>
    public static long GetOffsetTime(long curMs, int offsetHourToUtc, int dayDelta, int hour)
    {
        // Shifts to server local time, floors to the start of that day, adds the day offset and
        // hour, then shifts back to UTC milliseconds. With offset 8, curMs at 20:00 UTC is 04:00
        // on the next local day, so dayDelta 0 and hour 5 give 05:00 local, which is 21:00 UTC.
        long dayMs = 86400000L, offsetMs = offsetHourToUtc * 3600000L;
        long local = curMs + offsetMs;
        return local - local % dayMs + dayDelta * dayMs + hour * 3600000L - offsetMs;
    }

    public static DateTime ConvertToDateTime(long ms)
    {
        // LocalDateTime uses the device's time zone, unlike ConvertToServerDateTime, which applies
        // the given server offset to UTC.
        return DateTimeOffset.FromUnixTimeMilliseconds(ms).LocalDateTime;
    }

    public static DateTime ConvertToServerDateTime(long ms, int offsetHourToUtc)
    {
        return DateTimeOffset.FromUnixTimeMilliseconds(ms).UtcDateTime.AddHours(offsetHourToUtc);
    }

    public static List<int> SplietToIntList(string s, char separator, bool removeEmpty)
    {
        List<int> list = new List<int>();
        foreach (string part in s.Split(new char[] { separator }, removeEmpty ? StringSplitOptions.RemoveEmptyEntries : StringSplitOptions.None))
        {
            // int.Parse throws on any part that is not an integer, including the empty parts kept
            // when removeEmpty is false.
            list.Add(int.Parse(part));
        }
        return list;
    }

    public static int[] SplitToIntArray(string s, char separator)
    {
        return s.SplitToIntArray(separator);
    }

    /// <summary>
    /// 每个字符转成 \uXXXX
    /// </summary>
    public static string StringToUnicode(string s)
    {
        StringBuilder sb = new StringBuilder();
        foreach (char c in s)
        {
            sb.Append("\\u").Append(((int)c).ToString("x4"));
        }
        return sb.ToString();
    }

    /// <summary>
    /// 名字检查(同 Window_CreatName):非空、不超过6个字、只含汉字字母数字、不含屏蔽字(不分大小写);true 为可用
    /// </summary>
    public static bool CheckIllegalName(string name)
    {
        // Checks run in order, and each failure shows its own message box before returning false.
        if (name == string.Empty)
        {
            UIRootMgr.Instance.MessageBox.ShowInfo_OnlyOk(LangMgr.GetText("请输入想要创建的名称"), Color.white);
            return false;
        }
        if (name.Length > 6)
        {
            UIRootMgr.Instance.MessageBox.ShowInfo_OnlyOk(ServerStatusCode.HERO_WARN_MING_ZI_GUO_CHANG);
            return false;
        }
        // The regex allows only the CJK range 4E00 to 9FA5, ASCII letters and digits; 930040002 is
        // the disallowed-character status, and the name is rejected when ShowStatus returns true.
        if (!Regex.IsMatch(name, @"^[\u4E00-\u9FA5A-Za-z0-9]+$") && UIRootMgr.Instance.MessageBox.ShowStatus(930040002))
        {
            return false;
        }
        // The illegal-word text is loaded on the first call only and split on '◆'.
        if (sIllegalStrArray == null)
        {
            TextAsset textAsset = (TextAsset)SharedAsset.Instance.LoadAssetSyncObj_ImmediateRelease(BundleType.IllegalText, "illegaltext");
            sIllegalStrArray = textAsset.text.Split('◆');
        }
        for (int i = 0; i < sIllegalStrArray.Length; i++)
        {
            // Empty entries, such as one left by a trailing separator, are skipped because every
            // name contains the empty string.
            if (sIllegalStrArray[i].Length > 0 && name.IndexOf(sIllegalStrArray[i], StringComparison.OrdinalIgnoreCase) >= 0 && UIRootMgr.Instance.MessageBox.ShowStatus(930040002))
            {
                return false;
            }
        }
        return true;
    }

    public static void SetParent(Transform child, Transform parent, bool worldPositionStays, bool resetLocal)
    {
        child.SetParent(parent, worldPositionStays);
        if (resetLocal)
        {
            // Only position and scale are reset; rotation keeps whatever SetParent left.
            child.localPosition = Vector3.zero;
            child.localScale = Vector3.one;
        }
    }

    /// <summary>
    /// siblingIndex 为-1时放在最后
    /// </summary>
    public static void SetParent(Transform child, Transform parent, int siblingIndex)
    {
        child.SetParent(parent, false);
        // Any negative index leaves the child where SetParent put it, which is last among its
        // siblings.
        if (siblingIndex >= 0)
        {
            child.SetSiblingIndex(siblingIndex);
        }
    }

    public static string GetWealthIcon(GamePlayer.WealthType type)
    {
        return string.Format("icon_wealth_{0}", (int)type);
    }

    public static Sprite GetDefaultItemIcon()
    {
        return UIRootMgr.Instance.ItemIconAtlas.GetSprite("icon_item_default");
    }

    /// <summary>
    /// 掉落物的图标和品质;找不到配置时为默认图标
    /// </summary>
    public static Sprite TryGetLootSprite(CLoot.LootType type, int idx, out int quality)
    {
        string name, desc, icon;
        if (!TryGetGoods(type, idx, out name, out desc, out icon, out quality))
        {
            return GetDefaultItemIcon();
        }
        // Food and fruit share the food atlas, seeds use their own atlas, and every other type,
        // money included, uses the item icon atlas.
        if (type == CLoot.LootType.Food || type == CLoot.LootType.FoodFruit)
        {
            return UIRootMgr.Instance.FoodAtlas.GetSprite(icon);
        }
        if (type == CLoot.LootType.FoodSeed)
        {
            return UIRootMgr.Instance.FoodSeedAtlas.GetSprite(icon);
        }
        return UIRootMgr.Instance.ItemIconAtlas.GetSprite(icon);
    }

    /// <summary>
    /// 掉落物名称(已翻译)
    /// </summary>
    public static string TryGetLootGoodsName(CLoot.LootType type, int idx)
    {
        string name, desc, icon;
        int quality;
        return TryGetGoods(type, idx, out name, out desc, out icon, out quality) ? LangMgr.GetText(name) : LangMgr.GetUnknown();
    }

    /// <summary>
    /// 掉落物名称和描述(配置原文,调用者翻译)
    /// </summary>
    public static string TryGetGoodsNameDesc(CLoot.LootType type, int idx, out string desc)
    {
        string name, icon;
        int quality;
        // The return value of TryGetGoods is ignored, so a missing row yields an empty name and
        // description.
        TryGetGoods(type, idx, out name, out desc, out icon, out quality);
        return name;
    }

    private static bool TryGetGoods(CLoot.LootType type, int idx, out string name, out string desc, out string icon, out int quality)
    {
        // Defaults are set first so every out value is defined when a lookup fails or the type is
        // not handled.
        name = desc = icon = string.Empty;
        quality = 1;
        switch (type)
        {
            case CLoot.LootType.Money:
                // Money needs no table: idx is read as a wealth type, its description becomes the
                // name and icon_wealth_ plus idx the icon, with quality 1.
                name = ((GamePlayer.WealthType)idx).GetDesc();
                icon = GetWealthIcon((GamePlayer.WealthType)idx);
                return true;
            case CLoot.LootType.Item:
                CItem item = CItem.Fetcher.GetCItemByNoCopy(idx);
                if (item == null) return false;
                name = item.Name; desc = item.Desc; icon = item.Icon; quality = item.Quality;
                return true;
            case CLoot.LootType.Food:
                CFood food = CFood.Fetcher.GetCFoodByNoCopy(idx);
                if (food == null) return false;
                name = food.Name; desc = food.Desc; icon = food.Icon; quality = food.Quality;
                return true;
            case CLoot.LootType.FoodSeed:
                CFoodSeed seed = CFoodSeed.Fetcher.GetCFoodSeedNoCopy(idx);
                if (seed == null) return false;
                name = seed.Name; desc = seed.Desc; icon = seed.Icon; quality = seed.Quality;
                return true;
            case CLoot.LootType.FoodFruit:
                CFoodFruit fruit = CFoodFruit.Fetcher.GetCFoodFruitNoCopy(idx);
                if (fruit == null) return false;
                name = fruit.Name; desc = fruit.Desc; icon = fruit.Icon; quality = fruit.Quality;
                return true;
            case CLoot.LootType.SpellBook:
                CSpellBook book = CSpellBook.Fetcher.GetCSpellBookNoCopy(idx);
                if (book == null) return false;
                name = book.Name; desc = book.Desc; icon = book.Icon; quality = book.Quality;
                return true;
        }
        return false;
    }
}
