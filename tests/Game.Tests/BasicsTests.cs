/*
 * Round-trips the value encodings that packets and config rows use: the NetUtils writers and
 * readers, DataWriter rows, the TBigInteger bit queries, MDEncode hashing and AppTimer's server
 * clock.
 */
using System.Collections.Generic;
using System.IO;
using Xunit;

// The value formats that packets and config rows rest on.
public class BasicsTests
{
    [Fact]
    public void NetUtilsReadsBackWhatWriteUtfAndTheDataWriterWrite()
    {
        // Values are written in one stream and read back in the same order. The final check on the
        // stream position proves that each reader consumed exactly what its writer produced.
        MemoryStream ms = new MemoryStream();
        BinaryWriter w = new BinaryWriter(ms);
        NetUtils.WriteUTF("勇者 A", ref w);
        // A null string is written and reads back as "", not null.
        NetUtils.WriteUTF(null, ref w);
        // The DataWriter bytes are appended raw. Their three columns read back as a "|"-split
        // string array, an sbyte-element array and a byte-length string.
        w.Write(DataWriter.Write("@ utf[] i8[] butf\n甲|乙\t-1,2\t名", false));
        NetUtils.WriteListSizeByte(w, IntSizeEnum.Int16, new List<int> { -300, 7 });
        w.Flush();

        BinaryReader r = new BinaryReader(new MemoryStream(ms.ToArray()));
        Assert.Equal("勇者 A", NetUtils.ReadUTF(r));
        Assert.Equal("", NetUtils.ReadUTF(r));
        Assert.Equal(new[] { "甲", "乙" }, NetUtils.ReadStrArray(r));
        Assert.Equal(new[] { -1, 2 }, NetUtils.ReadArraySizeByte(r, IntSizeEnum.SByte));
        Assert.Equal("名", NetUtils.ReadByteUTF(r));
        Assert.Equal(new List<int> { -300, 7 }, NetUtils.ReadListSizeByte(r, IntSizeEnum.Int16));
        Assert.Equal(r.BaseStream.Length, r.BaseStream.Position);
    }

    [Fact]
    public void EmptyListReadsAsEmptyNotNull()
    {
        // A single zero byte is a zero count. The Int32 element width is never used, and the
        // result is an empty list rather than null.
        BinaryReader r = new BinaryReader(new MemoryStream(new byte[] { 0 }));
        Assert.Empty(NetUtils.ReadListSizeByte(r, IntSizeEnum.Int32));
    }

    [Fact]
    public void TBigIntegerIsADecimalBitSet()
    {
        // 5 is 101 in binary, so layers 0 and 2 are set, layer 1 is not, and two bits are owned.
        TBigInteger five = new TBigInteger("5", 10);
        Assert.True(five.IsTrueInLayer(0));
        Assert.False(five.IsTrueInLayer(1));
        Assert.True(five.IsTrueInLayer(2));
        Assert.Equal(2, five.GetBinaryOwnNum());

        // 2^64 + 1 sets bits 0 and 64, which shows the set is wider than a 64-bit integer.
        TBigInteger wide = new TBigInteger("18446744073709551617", 10); // 2^64 + 1
        Assert.True(wide.IsTrueInLayer(64));
        Assert.Equal(2, wide.GetBinaryOwnNum());
        Assert.Equal(0, new TBigInteger().GetBinaryOwnNum());
    }

    [Fact]
    public void MDEncodeIsLowerCaseMd5OfUtf8()
    {
        // Each expected value is 32 lowercase hex digits. The second input checks that non-ASCII
        // text is hashed from its UTF-8 bytes.
        Assert.Equal("ffd4eebd8f302bf810692fea235c840f", TUtils.MDEncode("ErrorStatus"));
        Assert.Equal("57f61957388317cb45fd952069d52d09", TUtils.MDEncode("英雄"));
    }

    [Fact]
    public void AppTimerFollowsTheServerClock()
    {
        long server = 1700000000000;
        AppTimer.SetCurStamp(server);
        // The clock must resume from the stamp it was set to, not below it and at most 5000 ms
        // past it.
        Assert.InRange(AppTimer.CurTimeStampMsSecond - server, 0, 5000);
    }
}
