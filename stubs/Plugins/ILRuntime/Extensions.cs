// Plain stand-in of ILRuntime's CLR type helpers for the .NET build: CheckCLRTypes turns a value read
// from a stack slot into the parameter type the bound member takes (an int slot into bool, an enum, ...).
using System;

namespace ILRuntime.CLR.Utils
{
    public static class Extensions
    {
        public static object CheckCLRTypes(this Type pt, object obj)
        {
            if (obj == null) return null;
            if (pt.IsEnum) return Enum.ToObject(pt, obj);
            if (pt.IsPrimitive && obj.GetType() != pt) return Convert.ChangeType(obj, pt);
            return obj;
        }
    }
}
