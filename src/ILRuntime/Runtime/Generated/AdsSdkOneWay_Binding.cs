/*
 * Routes script calls of AdsSdkOneWay's parameterless instance method Init to a handler registered
 * with the interpreter's app domain, instead of invoking it through reflection. Register must run
 * before scripts call Init; the handler then reads the instance off the interpreter stack and
 * calls it.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
namespace ILRuntime.Runtime.Generated
{
    unsafe class AdsSdkOneWay_Binding
    {
        public AdsSdkOneWay_Binding()
        {
        }
        public static void Register(ILRuntime.Runtime.Enviorment.AppDomain app)
        {
            BindingFlags flag = BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static | BindingFlags.DeclaredOnly;
            MethodBase method;
            Type[] args;
            Type type = typeof(AdsSdkOneWay);
            args = new Type[0];
            method = type.GetMethod("Init", flag, null, args, null);
            app.RegisterCLRMethodRedirection(method, Init_0);
        }
        static Runtime.Stack.StackObject* Init_0(Runtime.Intepreter.ILIntepreter __intp, Runtime.Stack.StackObject* __esp, IList<object> __mStack, ILRuntime.CLR.Method.CLRMethod __method, bool isNewObj)
        {
            Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            Runtime.Stack.StackObject* ptr_of_this_method;
            // With only the instance on the stack, the return position is the instance's own slot;
            // Init returns nothing, so returning that position pops the single operand.
            Runtime.Stack.StackObject* __ret = ILRuntime.Runtime.Intepreter.ILIntepreter.Minus(__esp, 1);
            ptr_of_this_method = ILRuntime.Runtime.Intepreter.ILIntepreter.Minus(__esp, 1);
            AdsSdkOneWay instance_of_this_method = (AdsSdkOneWay)ILRuntime.CLR.Utils.Extensions.CheckCLRTypes(typeof(AdsSdkOneWay), ILRuntime.Runtime.Stack.StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            __intp.Free(ptr_of_this_method);
            instance_of_this_method.Init();
            return __ret;
        }
    }
}
