/// <summary>
/// State of the message box; LoginWait while it shows the login queue.
/// </summary>
public enum MessageStatus
{
    Normal = 0,
    LoginWait,
}
