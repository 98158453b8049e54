using System.IO;

/// <summary>
/// A message on the game connection: its code and its body. MessageBridge pools packets by this
/// interface; GameClient writes NetCode and the WriteTo body, and hands ReadFrom the body it got.
/// </summary>
public interface IPacket
{
    short NetCode { get; }

    void ReadFrom(BinaryReader ios);

    void WriteTo(BinaryWriter ios);
}
