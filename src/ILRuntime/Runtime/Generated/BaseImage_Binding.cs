/*
 * Redirects script writes to BaseImage's sprite property to a native handler registered on the app
 * domain. The handler pops the new Sprite and then the target BaseImage from the interpreter
 * stack, and assigns the property directly.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
namespace ILRuntime.Runtime.Generated
{
    unsafe class BaseImage_Binding
    {
        public BaseImage_Binding()
        {
        }
        public static void Register(ILRuntime.Runtime.Enviorment.AppDomain app)
        {
            BindingFlags flag = BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static | BindingFlags.DeclaredOnly;
            MethodBase method;
            Type[] args;
            Type type = typeof(BaseImage);
            // set_sprite is the compiler-generated setter name, so the lookup matches the
            // property's setter that takes exactly one Sprite.
            args = new Type[] { typeof(Sprite) };
            method = type.GetMethod("set_sprite", flag, null, args, null);
            app.RegisterCLRMethodRedirection(method, set_sprite_0);
        }
        static Runtime.Stack.StackObject* set_sprite_0(Runtime.Intepreter.ILIntepreter __intp, Runtime.Stack.StackObject* __esp, IList<object> __mStack, ILRuntime.CLR.Method.CLRMethod __method, bool isNewObj)
        {
            Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            Runtime.Stack.StackObject* ptr_of_this_method;
            // The instance and the value occupy two slots, so the return position is two below the
            // top; the setter returns void, so nothing is pushed.
            Runtime.Stack.StackObject* __ret = ILRuntime.Runtime.Intepreter.ILIntepreter.Minus(__esp, 2);
            ptr_of_this_method = ILRuntime.Runtime.Intepreter.ILIntepreter.Minus(__esp, 1);
            Sprite @value = (Sprite)ILRuntime.CLR.Utils.Extensions.CheckCLRTypes(typeof(Sprite), ILRuntime.Runtime.Stack.StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            __intp.Free(ptr_of_this_method);
            // The instance lies below the value because it was pushed first.
            ptr_of_this_method = ILRuntime.Runtime.Intepreter.ILIntepreter.Minus(__esp, 2);
            BaseImage instance_of_this_method = (BaseImage)ILRuntime.CLR.Utils.Extensions.CheckCLRTypes(typeof(BaseImage), ILRuntime.Runtime.Stack.StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            __intp.Free(ptr_of_this_method);
            instance_of_this_method.sprite = @value;
            return __ret;
        }
    }
}
