using System.IO;

/// <summary>
/// Base of every NetPacket, SymmetricPacket and SnapshotPacket message. Each one gives its fixed
/// code and reads or writes exactly its own fields.
/// </summary>
public abstract class Packet : IPacket
{
    public abstract short NetCode { get; }

    public abstract void ReadFrom(BinaryReader ios);

    public abstract void WriteTo(BinaryWriter ios);
}
