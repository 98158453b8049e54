/*
 * Names the three kinds of exception handler clause: catch, finally and fault.
 */
namespace ILRuntime.CLR.Method
{
    enum ExceptionHandlerType
    {
        Catch,
        Finally,
        Fault
    }
}
