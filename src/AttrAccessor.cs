/*
 * Reads each career category's experience from a binary stream, then turns a category's experience
 * into an attribute bonus through that category's level table. ReadFrom must run first; any
 * category it did not read gives experience 0.
 */
using System.Collections.Generic;
using System.IO;

public class AttrAccessor {
    /// <summary>
    /// 界阶经验buff，key为界阶类型(CCareerPassLevel.Category)，value为经验
    /// </summary>
    public Dictionary<int, int> CareerExpDic = new Dictionary<int, int>();

    /// <summary>
    /// 界阶经验buff序列化到客户端
    /// </summary>
    /// <param name="ios"></param>
    public void ReadFrom(BinaryReader ios) {
        CareerExpDic = new Dictionary<int, int>();
        // The count is one byte, so at most 255 entries; with count 0 the dictionary stays empty.
        int count = ios.ReadByte(); //个数，最多只有普通和大师，数量应该不会超过1字节
        for (int i = 0; i < count; ++i) {
            var category = ios.ReadByte(); //界阶类型
            // A repeated category overwrites the earlier one, so the last value read wins.
            CareerExpDic[category] = ios.ReadInt32();
        }
    }

    /// <summary>
    /// 根据界阶类型值获取界阶经验值
    /// </summary>
    /// <param name="careerType"></param>
    /// <returns></returns>
    public int GetCareerExp(int careerType) {
        int exp = 0;
        CareerExpDic.TryGetValue(careerType, out exp);
        return exp;
    }

    /// <summary>
    /// 根据界阶类型值获取属性加成
    /// </summary>
    /// <param name="careerType">CCareerPassLevel.Category</param>
    public int GetCareerPassive(int careerType) {
        int exp = GetCareerExp(careerType);
        var level = CCareerPassLevel.Fetcher.GetCCareerPassLevelNoCopy(careerType);
        if (level != null) {
            int index = level.GetLevelIndex(exp);
            // An index at or past the end of AttSpell gives 0 instead of throwing.
            if (index < level.AttSpell.Length) {
                return level.AttSpell[index];
            }
        }
        return 0;
    }
}
