/*
 * Result codes for attach and breakpoint-binding replies in the debugger protocol.
 */
namespace ILRuntime.Runtime.Debugger.Protocol
{
    public enum AttachResults
    {
        OK,
        AlreadyAttached
    }

    public enum BindBreakpointResults
    {
        OK,
        TypeNotFound,
        CodeNotFound
    }
}
