/*
 * Redirects the parameterless SliderEvent constructor, so interpreted code that creates a
 * SliderEvent gets a native instance pushed onto the interpreter stack.
 */
using System;
using System.Collections.Generic;
using System.Reflection;

using ILRuntime.Runtime.Stack;

namespace ILRuntime.Runtime.Generated
{
    unsafe class UnityEngine_UI_Slider_Binding_SliderEvent_Binding
    {
        public static void Register(ILRuntime.Runtime.Enviorment.AppDomain app)
        {
            BindingFlags flag = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static | BindingFlags.DeclaredOnly;
            MethodBase method;
            Type[] args;
            Type type = typeof(UnityEngine.UI.Slider.SliderEvent);
            args = new Type[]{};
            // GetConstructor with an empty type array picks the parameterless constructor.
            method = type.GetConstructor(flag, null, args, null);
            app.RegisterCLRMethodRedirection(method, Ctor_0);

        }


        static StackObject* Ctor_0(ILRuntime.Runtime.Intepreter.ILIntepreter __intp, StackObject* __esp, IList<object> __mStack, ILRuntime.CLR.Method.CLRMethod __method, bool isNewObj)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            // No arguments precede the call, so Minus(__esp, 0) leaves __ret at the current top.
            // The new object is pushed there, growing the stack by one slot.
            StackObject* __ret = ILRuntime.Runtime.Intepreter.ILIntepreter.Minus(__esp, 0);


            var result_of_this_method = new UnityEngine.UI.Slider.SliderEvent();

            return ILRuntime.Runtime.Intepreter.ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }


    }
}
