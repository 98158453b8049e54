// Stand-in for the game server (TCP, loopback). It computes no game rules: it answers EnterGame,
// CreateRole and EnterLobby (pushing the login snapshots), and every other symmetric request with
// the reply file of its code, or an empty body of the same code where no file is given.
// Frame: int32 LE length (1 + 2 + body) | byte channel (0 Sym, 1 Snap, 2 Broadcast, 3 Net) |
// int16 LE code | body.
//
// Files under the replies folder, DataWriter sources read at each use:
//   sym_<code>.txt   the reply to symmetric request <code>
//   snap_<name>.txt  a snapshot pushed at EnterLobby (Time, Player, Inventory, EnterBotting, Travel), and
//                    snap_Banner.txt (the lobby's marquee) before the first answer after it to a request that is no Ping
// A file is one body, unless it holds lines "#frame <channel> <code>": then each such line starts
// a frame of its own, sent in file order (e.g. snapshots before the reply, or only a broadcast).
// In a file, {Now} stands for the time in ms, {PlayerIdx} and {RoleName} for the player's.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

public class GameServer
{
    private static readonly string[] LoginSnapshots = { "Time", "Player", "Inventory", "EnterBotting", "Travel" };
    private static readonly short[] LoginSnapshotCodes = { 0, 1, 3, 2, 10 };

    private TcpListener mListener;
    private string mRepliesDir;
    private LoginServer mLogin;
    private Dictionary<short, string> mReplies = new Dictionary<short, string>();
    private Dictionary<string, string> mSnapshots = new Dictionary<string, string>();
    private List<TcpClient> mClients = new List<TcpClient>();
    private int mOrderSeq;

    public GameServer(int port, string repliesDir, LoginServer login)
    {
        mListener = new TcpListener(IPAddress.Loopback, port);
        mRepliesDir = repliesDir;
        mLogin = login;
    }

    public void Start()
    {
        mListener.Start();
        Thread thread = new Thread(Accept);
        thread.IsBackground = true;
        thread.Start();
    }

    public void Stop()
    {
        mListener.Stop();
        lock (mClients)
        {
            foreach (TcpClient client in mClients) client.Close();
        }
    }

    public void SetReply(short code, string source)
    {
        lock (mReplies)
        {
            if (source == null) mReplies.Remove(code);
            else mReplies[code] = source;
        }
    }

    public void SetSnapshot(string name, string source)
    {
        lock (mSnapshots)
        {
            if (source == null) mSnapshots.Remove(name);
            else mSnapshots[name] = source;
        }
    }

    void Accept()
    {
        while (true)
        {
            TcpClient client;
            try { client = mListener.AcceptTcpClient(); }
            catch (Exception) { return; }
            lock (mClients) mClients.Add(client);
            Thread thread = new Thread(() => Serve(client));
            thread.IsBackground = true;
            thread.Start();
        }
    }

    void Serve(TcpClient client)
    {
        ServerAccount account = null;
        bool bannerDue = false;
        try
        {
            NetworkStream stream = client.GetStream();
            BinaryReader reader = new BinaryReader(stream);
            while (true)
            {
                int length = reader.ReadInt32();
                byte channel = reader.ReadByte();
                short code = reader.ReadInt16();
                BinaryReader body = new BinaryReader(new MemoryStream(reader.ReadBytes(length - 3)));
                Console.WriteLine("game <- " + channel + "/" + code);
                if (channel != 0) continue;
                switch (code)
                {
                    case 1: // VerifyToken (reconnect): {bool IsSuccess, UTF Token}
                        string token = ReadUTF(body);
                        account = mLogin.GetAccountByToken(token);
                        MemoryStream verify = new MemoryStream();
                        BinaryWriter w = new BinaryWriter(verify);
                        w.Write(account != null);
                        WriteUTF(w, token);
                        Send(stream, 0, code, verify.ToArray());
                        break;
                    case 4: // EnterGame {UTF Token} -> {bool NeedCreateRole}
                        account = mLogin.GetAccountByToken(ReadUTF(body));
                        if (account == null) return;
                        Send(stream, 0, code, new byte[] { (byte)(account.RoleName == null ? 1 : 0) });
                        break;
                    case 5: // CreateRole {UTF RoleName} -> {}
                        account.RoleName = ReadUTF(body);
                        Send(stream, 0, code, new byte[0]);
                        break;
                    case 6: // EnterLobby {UTF Token} -> the login snapshots, then {}
                        for (int i = 0; i < LoginSnapshots.Length; i++) SendSnapshot(stream, LoginSnapshots[i], LoginSnapshotCodes[i], account);
                        Send(stream, 0, code, new byte[0]);
                        bannerDue = true;
                        break;
                    default:
                        // the banner goes to a player in the lobby: before the first answer after EnterLobby to a request that is no Ping
                        if (bannerDue && code != 0) SendSnapshot(stream, "Banner", 70, account);
                        bannerDue &= code == 0;
                        Reply(stream, code, body, account);
                        break;
                }
            }
        }
        catch (Exception e)
        {
            if (!(e is EndOfStreamException || e is IOException || e is ObjectDisposedException)) Console.WriteLine("game: " + e.Message);
        }
        finally
        {
            client.Close();
            lock (mClients) mClients.Remove(client);
        }
    }

    void SendSnapshot(NetworkStream stream, string name, short code, ServerAccount account)
    {
        string path = Path.Combine(mRepliesDir, "snap_" + name + ".txt");
        string snapshot;
        lock (mSnapshots) mSnapshots.TryGetValue(name, out snapshot);
        if (snapshot != null) SendSource(stream, snapshot, 1, code, account);
        else if (File.Exists(path)) SendSource(stream, File.ReadAllText(path, Encoding.UTF8), 1, code, account);
        else Console.WriteLine("game: no " + path);
    }

    void Reply(NetworkStream stream, short code, BinaryReader request, ServerAccount account)
    {
        string source;
        lock (mReplies) mReplies.TryGetValue(code, out source);
        string path = Path.Combine(mRepliesDir, "sym_" + code + ".txt");
        if (source == null && File.Exists(path)) source = File.ReadAllText(path, Encoding.UTF8);
        if (source != null)
        {
            SendSource(stream, source, 0, code, account);
            return;
        }
        MemoryStream m = new MemoryStream();
        BinaryWriter w = new BinaryWriter(m);
        if (code == 27) // CreatePayOrder: an order is made {byte Channel, UTF OrderIdx, UTF OrderInfo}
        {
            w.Write(request.ReadByte());
            WriteUTF(w, "order" + Interlocked.Increment(ref mOrderSeq));
            WriteUTF(w, string.Empty);
        }
        else if (code == 28) // VerifyPayOrder: unpaid {UTF ProductId, bool IsSuccess}
        {
            WriteUTF(w, ReadUTF(request));
            w.Write(false);
        }
        Send(stream, 0, code, m.ToArray());
    }

    void SendSource(NetworkStream stream, string source, byte channel, short code, ServerAccount account)
    {
        source = source.Replace("{Now}", DateTimeOffset.UtcNow.ToUnixTimeMilliseconds().ToString())
            .Replace("{PlayerIdx}", account != null ? account.Idx.ToString() : "0")
            .Replace("{RoleName}", account != null ? account.RoleName ?? account.Name : string.Empty);
        StringBuilder part = new StringBuilder();
        bool framed = false;
        foreach (string line in source.Replace("\r", "").Split('\n'))
        {
            if (!line.StartsWith("#frame ")) { part.Append(line).Append('\n'); continue; }
            if (framed) Send(stream, channel, code, DataWriter.Write(part.ToString(), false));
            string[] head = line.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
            channel = byte.Parse(head[1]);
            code = short.Parse(head[2]);
            framed = true;
            part.Clear();
        }
        Send(stream, channel, code, DataWriter.Write(part.ToString(), false));
    }

    static void Send(NetworkStream stream, byte channel, short code, byte[] body)
    {
        MemoryStream m = new MemoryStream();
        BinaryWriter w = new BinaryWriter(m);
        w.Write(3 + body.Length);
        w.Write(channel);
        w.Write(code);
        w.Write(body);
        stream.Write(m.ToArray(), 0, (int)m.Length);
    }

    static string ReadUTF(BinaryReader r)
    {
        return Encoding.UTF8.GetString(r.ReadBytes(r.ReadUInt16()));
    }

    static void WriteUTF(BinaryWriter w, string s)
    {
        byte[] bytes = Encoding.UTF8.GetBytes(s);
        w.Write((ushort)bytes.Length);
        w.Write(bytes);
    }
}
