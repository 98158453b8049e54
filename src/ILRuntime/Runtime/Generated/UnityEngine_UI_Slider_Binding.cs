/*
 * Lets interpreted script code call three Slider members (the onValueChanged setter, the fillRect
 * getter and the value setter) through native methods that read and write the interpreter stack
 * directly. Register looks each accessor up by name and exact parameter types and hands it to the
 * AppDomain as a redirection. Each redirected method then reads the arguments and instance off the
 * stack, calls the real member and returns the new stack top. Arguments sit with the last one at
 * __esp - 1 and the instance below them, so each method reads from the top down.
 */
using System;
using System.Collections.Generic;
using System.Reflection;

using ILRuntime.CLR.Utils;
using ILRuntime.Runtime.Stack;

namespace ILRuntime.Runtime.Generated
{
    unsafe partial class UnityEngine_UI_Slider_Binding
    {
        public static void Register(ILRuntime.Runtime.Enviorment.AppDomain app)
        {
            // DeclaredOnly limits the lookup to members Slider itself declares, so inherited
            // accessors are not matched.
            BindingFlags flag = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static | BindingFlags.DeclaredOnly;
            MethodBase method;
            Type[] args;
            Type type = typeof(UnityEngine.UI.Slider);
            // The parameter type array selects the exact overload, and an empty array matches a
            // parameterless getter.
            args = new Type[]{typeof(UnityEngine.UI.Slider.SliderEvent)};
            method = type.GetMethod("set_onValueChanged", flag, null, args, null);
            app.RegisterCLRMethodRedirection(method, set_onValueChanged_0);
            args = new Type[]{};
            method = type.GetMethod("get_fillRect", flag, null, args, null);
            app.RegisterCLRMethodRedirection(method, get_fillRect_1);
            args = new Type[]{typeof(System.Single)};
            method = type.GetMethod("set_value", flag, null, args, null);
            app.RegisterCLRMethodRedirection(method, set_value_2);

        }


        static StackObject* set_onValueChanged_0(ILRuntime.Runtime.Intepreter.ILIntepreter __intp, StackObject* __esp, IList<object> __mStack, ILRuntime.CLR.Method.CLRMethod __method, bool isNewObj)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            StackObject* ptr_of_this_method;
            // Two slots are consumed, the instance and the value, and the setter returns nothing.
            // The new stack top is therefore the instance's slot, which pops both entries.
            StackObject* __ret = ILRuntime.Runtime.Intepreter.ILIntepreter.Minus(__esp, 2);

            ptr_of_this_method = ILRuntime.Runtime.Intepreter.ILIntepreter.Minus(__esp, 1);
            UnityEngine.UI.Slider.SliderEvent @value = (UnityEngine.UI.Slider.SliderEvent)typeof(UnityEngine.UI.Slider.SliderEvent).CheckCLRTypes(ILRuntime.Runtime.Stack.StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            // Each slot that refers into __mStack is freed right after its object is read, before
            // the real call is made.
            __intp.Free(ptr_of_this_method);

            ptr_of_this_method = ILRuntime.Runtime.Intepreter.ILIntepreter.Minus(__esp, 2);
            UnityEngine.UI.Slider instance_of_this_method = (UnityEngine.UI.Slider)typeof(UnityEngine.UI.Slider).CheckCLRTypes(ILRuntime.Runtime.Stack.StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            __intp.Free(ptr_of_this_method);

            instance_of_this_method.onValueChanged = @value;

            return __ret;
        }

        static StackObject* get_fillRect_1(ILRuntime.Runtime.Intepreter.ILIntepreter __intp, StackObject* __esp, IList<object> __mStack, ILRuntime.CLR.Method.CLRMethod __method, bool isNewObj)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            StackObject* ptr_of_this_method;
            // With only the instance on the stack, __ret is that same slot, so the fillRect result
            // overwrites it once it has been freed.
            StackObject* __ret = ILRuntime.Runtime.Intepreter.ILIntepreter.Minus(__esp, 1);

            ptr_of_this_method = ILRuntime.Runtime.Intepreter.ILIntepreter.Minus(__esp, 1);
            UnityEngine.UI.Slider instance_of_this_method = (UnityEngine.UI.Slider)typeof(UnityEngine.UI.Slider).CheckCLRTypes(ILRuntime.Runtime.Stack.StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            __intp.Free(ptr_of_this_method);

            var result_of_this_method = instance_of_this_method.fillRect;

            // PushObject stores the result in __mStack through the __ret slot and returns the slot
            // above it, leaving exactly one value on the stack.
            return ILRuntime.Runtime.Intepreter.ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }


        static StackObject* set_value_2(ILRuntime.Runtime.Intepreter.ILIntepreter __intp, StackObject* __esp, System.Collections.Generic.IList<object> __mStack, ILRuntime.CLR.Method.CLRMethod __method, bool isNewObj)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            StackObject* ptr_of_this_method;
            StackObject* __ret = ILRuntime.Runtime.Intepreter.ILIntepreter.Minus(__esp, 2);

            ptr_of_this_method = ILRuntime.Runtime.Intepreter.ILIntepreter.Minus(__esp, 1);
            // A float is held inline in the slot's Value bits, so it is reinterpreted in place
            // rather than fetched from __mStack. Its slot is not passed to Free.
            System.Single @value = *(float*)&ptr_of_this_method->Value;

            ptr_of_this_method = ILRuntime.Runtime.Intepreter.ILIntepreter.Minus(__esp, 2);
            UnityEngine.UI.Slider instance_of_this_method = (UnityEngine.UI.Slider)typeof(UnityEngine.UI.Slider).CheckCLRTypes(ILRuntime.Runtime.Stack.StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            __intp.Free(ptr_of_this_method);

            instance_of_this_method.value = @value;

            return __ret;
        }

    }
}
