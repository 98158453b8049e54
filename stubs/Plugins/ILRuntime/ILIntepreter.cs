// Plain stand-in of ILRuntime's interpreter for the .NET build: no IL is run. It owns the managed-object
// list of one call and gives the generated redirections the stack operations they use (Minus, PushObject,
// Free, GetObjectAndResolveReference). Objects go into the list in push order, so it grows and shrinks
// with the stack.
using System.Collections.Generic;
using ILRuntime.Runtime.Stack;

namespace ILRuntime.Runtime.Intepreter
{
    public unsafe class ILIntepreter
    {
        ILRuntime.Runtime.Enviorment.AppDomain mDomain;
        List<object> mManagedStack = new List<object>();

        public ILIntepreter(ILRuntime.Runtime.Enviorment.AppDomain domain)
        {
            mDomain = domain;
        }

        public ILRuntime.Runtime.Enviorment.AppDomain AppDomain { get { return mDomain; } }

        public IList<object> ManagedStack { get { return mManagedStack; } }

        public static StackObject* Minus(StackObject* a, int b)
        {
            return a - b;
        }

        // Writes obj into the slot at esp and returns the slot above it. int, bool and float go into the
        // slot itself unless isBox; anything else is added to mStack and the slot keeps its index.
        public static StackObject* PushObject(StackObject* esp, IList<object> mStack, object obj, bool isBox = false)
        {
            if (obj == null)
            {
                esp->ObjectType = ObjectTypes.Null;
                esp->Value = 0;
            }
            else if (!isBox && obj is int)
            {
                esp->ObjectType = ObjectTypes.Integer;
                esp->Value = (int)obj;
            }
            else if (!isBox && obj is bool)
            {
                esp->ObjectType = ObjectTypes.Integer;
                esp->Value = (bool)obj ? 1 : 0;
            }
            else if (!isBox && obj is float)
            {
                esp->ObjectType = ObjectTypes.Float;
                *(float*)&esp->Value = (float)obj;
            }
            else
            {
                esp->ObjectType = ObjectTypes.Object;
                esp->Value = mStack.Count;
                mStack.Add(obj);
            }
            return esp + 1;
        }

        // Empties the slot; an object leaves the managed list when it is the topmost, else only its place is cleared.
        public void Free(StackObject* esp)
        {
            if (esp->ObjectType == ObjectTypes.Object)
            {
                if (esp->Value == mManagedStack.Count - 1)
                    mManagedStack.RemoveAt(esp->Value);
                else
                    mManagedStack[esp->Value] = null;
            }
            esp->ObjectType = ObjectTypes.Null;
            esp->Value = 0;
        }

        // Nothing here takes the address of a local or a field, so no slot refers to another one:
        // every slot holds its own value.
        public static StackObject* GetObjectAndResolveReference(StackObject* esp)
        {
            return esp;
        }
    }
}
