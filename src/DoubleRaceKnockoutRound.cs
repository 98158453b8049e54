/*
 * Reads one knockout round's three int id lists from a binary stream: winners, then losers, then
 * final winners, in that fixed order. Each list is a one-byte count (0 to 255) followed by that
 * many 32-bit ints. Each read replaces the previous lists.
 */
using System.Collections.Generic;
using System.IO;

public class DoubleRaceKnockoutRound {
    // 胜方列表(最终赢了的人)
    public List<int> WinnerList = new List<int>();

    // 败方列表
    public List<int> FailList = new List<int>();

    // 最终胜方列表
    public List<int> FinalWinnerList = new List<int>();

    /// <summary>
    /// 从二进制流读取数据
    /// </summary>
    /// <param name="ios"></param>
    public void ReadFrom(BinaryReader ios) {
        int count = ios.ReadByte();
        WinnerList = new List<int>();

        for (int i = 0; i < count; ++i) {
            WinnerList.Add(ios.ReadInt32());
        }

        FailList = new List<int>();
        count = ios.ReadByte();

        for (int i = 0; i < count; ++i) {
            FailList.Add(ios.ReadInt32());
        }

        FinalWinnerList = new List<int>();
        count = ios.ReadByte();

        for (int i = 0; i < count; ++i) {
            FinalWinnerList.Add(ios.ReadInt32());
        }
    }
}
