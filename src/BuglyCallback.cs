/*
 * Base class for handlers of Unity log messages with stack traces.
 */
using UnityEngine;

public abstract class BuglyCallback
{
    public abstract void OnApplicationLogCallbackHandler(string condition, string stackTrace, LogType type);
}
