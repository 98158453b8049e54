// Plain stand-ins of ILRuntime's script-side types for the .NET build, named by the bindings and by
// src/ILRuntime/Runtime/Enviorment/EnviormentTypes.cs: no script type or instance exists here, so they are empty.
namespace ILRuntime.CLR.Method
{
    public class CLRMethod
    {
    }
}

namespace ILRuntime.CLR.TypeSystem
{
    public class ILType
    {
    }
}

namespace ILRuntime.Runtime.Intepreter
{
    public class ILTypeInstance
    {
    }
}
