/*
 * Debugger enumerations for step modes, value kinds and variable node kinds. VariableTypes mixes
 * real kinds with the Error, NotFound and Timeout outcomes.
 */
namespace ILRuntime.Runtime.Debugger
{
    public enum StepTypes
    {
        None,
        Into,
        Over,
        Out
    }

    public enum ValueTypes
    {
        Object,
        Null,
        Integer,
        Boolean,
        String
    }

    public enum VariableTypes
    {
        Normal,
        FieldReference,
        PropertyReference,
        TypeReference,
        IndexAccess,
        Invocation,
        Integer,
        Boolean,
        String,
        Null,
        Error,
        NotFound,
        Timeout
    }
}
