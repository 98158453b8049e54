/// <summary>
/// Channel SDK callbacks. The native side names them in the "function" field, so the member names
/// must stay as they are.
/// </summary>
public enum SDKEventType
{
    EVENT_LOGIN_RESULT = 0,
    EVENT_PAY_RESULT,
    EVENT_LOGOUT,
    EVENT_CANCEL_EXIT_GAME,
}
