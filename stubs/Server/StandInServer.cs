// Stand-in for the game's servers: the login server (HTTP) and the game server (TCP) on loopback.
// Start it as a process (Program) or compile these files into a test and run it in-process.
public class StandInServer
{
    private LoginServer mLogin;
    private GameServer mGame;

    public StandInServer(int httpPort, int gamePort, string repliesDir)
    {
        mLogin = new LoginServer(httpPort, gamePort);
        mGame = new GameServer(gamePort, repliesDir, mLogin);
    }

    public void Start()
    {
        mLogin.Start();
        mGame.Start();
    }

    public void Stop()
    {
        mGame.Stop();
        mLogin.Stop();
    }

    /// <summary>
    /// Replaces the reply file of a symmetric request code with this source (DataWriter format,
    /// as in a sym_code.txt); null goes back to the file.
    /// </summary>
    public void SetReply(short code, string source)
    {
        mGame.SetReply(code, source);
    }

    /// <summary>
    /// Replaces the login snapshot file snap_name.txt with this source; null goes back to the file.
    /// </summary>
    public void SetSnapshot(string name, string source)
    {
        mGame.SetSnapshot(name, source);
    }
}
