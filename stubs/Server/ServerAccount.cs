// Stand-in server: one passport account, kept in memory while the server runs.
public class ServerAccount
{
    public string Name;
    public string Password;
    // the player's number, given in order of registration (1, 2, ...)
    public int Idx;
    // null until the account's role is created (EnterGame then asks for CreateRole)
    public string RoleName;
    // the token of the last /Login, null before it
    public string Token;
    // the phone bound by /BindPassport, null when none
    public string Phone;
}
