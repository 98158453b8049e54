/*
 * Binds the static TUtils.MDEncode(string) to a native redirection so interpreted code calls it
 * directly. Register must be called with the app domain before scripts use it.
 */
using System;
using System.Collections.Generic;
using System.Reflection;

using ILRuntime.CLR.Method;
using ILRuntime.CLR.Utils;
using ILRuntime.Runtime.Intepreter;
using ILRuntime.Runtime.Stack;

namespace ILRuntime.Runtime.Generated
{
    unsafe class TUtils_Binding
    {
        static ILRuntime.Runtime.Enviorment.CLRRedirectionDelegate mdEncodeRedirection;


        public static void Register(ILRuntime.Runtime.Enviorment.AppDomain app)
        {
            BindingFlags flag = BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static | BindingFlags.DeclaredOnly;
            MethodBase method;
            Type[] args;
            Type type = typeof(TUtils);
            args = new Type[]{typeof(System.String)};
            method = type.GetMethod("MDEncode", flag, null, args, null);
            app.RegisterCLRMethodRedirection(method, MDEncode_0);


        }



        static StackObject* MDEncode_0(ILIntepreter __intp, StackObject* __esp, IList<object> __mStack, CLRMethod __method, bool isNewObj)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            StackObject* ptr_of_this_method;
            // With a single static argument, the return slot and the argument slot are the same,
            // __esp - 1. The string is read and freed before the result is pushed in its place, so
            // the stack depth is unchanged.
            StackObject* __ret = ILIntepreter.Minus(__esp, 1);

            ptr_of_this_method = ILIntepreter.Minus(__esp, 1);
            // CheckCLRTypes coerces the stack value to the declared string parameter type before
            // the cast.
            System.String @text = (System.String)typeof(System.String).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            __intp.Free(ptr_of_this_method);


            var result_of_this_method = TUtils.MDEncode(@text);

            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }


    }
}
