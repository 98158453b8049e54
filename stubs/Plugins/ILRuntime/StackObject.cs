// Plain stand-in of ILRuntime's stack slot for the .NET build: a slot holds null, an int (bool as 1/0),
// a float (its bits in Value), or the index of an object in the call's managed-object list.
using System.Collections.Generic;

namespace ILRuntime.Runtime.Stack
{
    public enum ObjectTypes
    {
        Null,
        Integer,
        Float,
        Object,
    }

    public struct StackObject
    {
        public ObjectTypes ObjectType;
        public int Value;

        public static unsafe object ToObject(StackObject* esp, ILRuntime.Runtime.Enviorment.AppDomain domain, IList<object> mStack)
        {
            switch (esp->ObjectType)
            {
                case ObjectTypes.Integer:
                    return esp->Value;
                case ObjectTypes.Float:
                    return *(float*)&esp->Value;
                case ObjectTypes.Object:
                    return mStack[esp->Value];
                default:
                    return null;
            }
        }
    }
}
