/*
 * Exposes SpriteState's three sprite getters to interpreted code and registers a factory for its
 * default value. SpriteState is a struct, so the instance slot may hold a reference to the entry
 * where the value really lives. Each getter resolves that reference and reads the property from a
 * local copy. It then writes the copy back through WriteBackInstance, frees the slot and pushes
 * the sprite where the instance was.
 */
using System;
using System.Collections.Generic;
using System.Reflection;

using ILRuntime.CLR.Utils;
using ILRuntime.Runtime.Stack;

namespace ILRuntime.Runtime.Generated
{
    unsafe partial class UnityEngine_UI_SpriteState_Binding
    {
        public static void Register(ILRuntime.Runtime.Enviorment.AppDomain app)
        {
            BindingFlags flag = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static | BindingFlags.DeclaredOnly;
            MethodBase method;
            Type[] args;
            Type type = typeof(UnityEngine.UI.SpriteState);
            args = new Type[]{};
            method = type.GetMethod("get_highlightedSprite", flag, null, args, null);
            app.RegisterCLRMethodRedirection(method, get_highlightedSprite_0);
            args = new Type[]{};
            method = type.GetMethod("get_pressedSprite", flag, null, args, null);
            app.RegisterCLRMethodRedirection(method, get_pressedSprite_1);
            args = new Type[]{};
            method = type.GetMethod("get_disabledSprite", flag, null, args, null);
            app.RegisterCLRMethodRedirection(method, get_disabledSprite_2);

            // The lambda gives the AppDomain a way to create a default SpriteState whenever it
            // needs one of this value type.
            app.RegisterCLRCreateDefaultInstance(type, () => new UnityEngine.UI.SpriteState());
        }


        static StackObject* get_highlightedSprite_0(ILRuntime.Runtime.Intepreter.ILIntepreter __intp, StackObject* __esp, IList<object> __mStack, ILRuntime.CLR.Method.CLRMethod __method, bool isNewObj)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            StackObject* ptr_of_this_method;
            // The instance is the only stack entry, so __ret is the instance slot and the returned
            // sprite replaces it.
            StackObject* __ret = ILRuntime.Runtime.Intepreter.ILIntepreter.Minus(__esp, 1);

            ptr_of_this_method = ILRuntime.Runtime.Intepreter.ILIntepreter.Minus(__esp, 1);
            // The slot can be a reference to another stack entry. Resolving it follows that
            // reference to the entry holding the struct before it is converted to an object.
            ptr_of_this_method = ILRuntime.Runtime.Intepreter.ILIntepreter.GetObjectAndResolveReference(ptr_of_this_method);
            UnityEngine.UI.SpriteState instance_of_this_method = (UnityEngine.UI.SpriteState)typeof(UnityEngine.UI.SpriteState).CheckCLRTypes(ILRuntime.Runtime.Stack.StackObject.ToObject(ptr_of_this_method, __domain, __mStack));

            var result_of_this_method = instance_of_this_method.highlightedSprite;

            // The pointer is reset to the unresolved slot because WriteBackInstance resolves it on
            // its own, and the original slot is the one passed to Free below.
            ptr_of_this_method = ILRuntime.Runtime.Intepreter.ILIntepreter.Minus(__esp, 1);
            // The getter worked on a local copy of the struct, and writing it back keeps the
            // stored value in step with that copy.
            WriteBackInstance(__domain, ptr_of_this_method, __mStack, ref instance_of_this_method);

            // Freeing comes only after the write-back, because the write-back still reads through
            // this slot.
            __intp.Free(ptr_of_this_method);

            return ILRuntime.Runtime.Intepreter.ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }

        static StackObject* get_pressedSprite_1(ILRuntime.Runtime.Intepreter.ILIntepreter __intp, StackObject* __esp, IList<object> __mStack, ILRuntime.CLR.Method.CLRMethod __method, bool isNewObj)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            StackObject* ptr_of_this_method;
            StackObject* __ret = ILRuntime.Runtime.Intepreter.ILIntepreter.Minus(__esp, 1);

            ptr_of_this_method = ILRuntime.Runtime.Intepreter.ILIntepreter.Minus(__esp, 1);
            ptr_of_this_method = ILRuntime.Runtime.Intepreter.ILIntepreter.GetObjectAndResolveReference(ptr_of_this_method);
            UnityEngine.UI.SpriteState instance_of_this_method = (UnityEngine.UI.SpriteState)typeof(UnityEngine.UI.SpriteState).CheckCLRTypes(ILRuntime.Runtime.Stack.StackObject.ToObject(ptr_of_this_method, __domain, __mStack));

            var result_of_this_method = instance_of_this_method.pressedSprite;

            ptr_of_this_method = ILRuntime.Runtime.Intepreter.ILIntepreter.Minus(__esp, 1);
            WriteBackInstance(__domain, ptr_of_this_method, __mStack, ref instance_of_this_method);

            __intp.Free(ptr_of_this_method);

            return ILRuntime.Runtime.Intepreter.ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }

        static StackObject* get_disabledSprite_2(ILRuntime.Runtime.Intepreter.ILIntepreter __intp, StackObject* __esp, IList<object> __mStack, ILRuntime.CLR.Method.CLRMethod __method, bool isNewObj)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            StackObject* ptr_of_this_method;
            StackObject* __ret = ILRuntime.Runtime.Intepreter.ILIntepreter.Minus(__esp, 1);

            ptr_of_this_method = ILRuntime.Runtime.Intepreter.ILIntepreter.Minus(__esp, 1);
            ptr_of_this_method = ILRuntime.Runtime.Intepreter.ILIntepreter.GetObjectAndResolveReference(ptr_of_this_method);
            UnityEngine.UI.SpriteState instance_of_this_method = (UnityEngine.UI.SpriteState)typeof(UnityEngine.UI.SpriteState).CheckCLRTypes(ILRuntime.Runtime.Stack.StackObject.ToObject(ptr_of_this_method, __domain, __mStack));

            var result_of_this_method = instance_of_this_method.disabledSprite;

            ptr_of_this_method = ILRuntime.Runtime.Intepreter.ILIntepreter.Minus(__esp, 1);
            // The same order holds for disabledSprite: read, write back, free, then push the
            // result into the freed slot.
            WriteBackInstance(__domain, ptr_of_this_method, __mStack, ref instance_of_this_method);

            __intp.Free(ptr_of_this_method);

            return ILRuntime.Runtime.Intepreter.ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }


        /// <summary>
        /// Copies a SpriteState back into __mStack after a getter has used it. Only an entry whose
        /// resolved ObjectType is Object is overwritten, at index Value. For any other ObjectType
        /// nothing is written and the local copy is dropped.
        /// </summary>
        static void WriteBackInstance(ILRuntime.Runtime.Enviorment.AppDomain __domain, StackObject* ptr_of_this_method, IList<object> __mStack, ref UnityEngine.UI.SpriteState instance_of_this_method)
        {
            ptr_of_this_method = ILRuntime.Runtime.Intepreter.ILIntepreter.GetObjectAndResolveReference(ptr_of_this_method);
            if (ptr_of_this_method->ObjectType == ObjectTypes.Object)
            {
                __mStack[ptr_of_this_method->Value] = instance_of_this_method;
            }
        }

    }
}
