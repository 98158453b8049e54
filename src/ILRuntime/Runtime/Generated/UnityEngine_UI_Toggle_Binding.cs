/*
 * Gives interpreted code native access to Toggle in two ways. The isOn setter goes through a
 * stack-based redirection, and the onValueChanged field goes through a getter and setter delegate
 * pair registered on the AppDomain.
 */
using System;
using System.Reflection;

using ILRuntime.CLR.Utils;
using ILRuntime.Runtime.Stack;

namespace ILRuntime.Runtime.Generated
{
    unsafe partial class UnityEngine_UI_Toggle_Binding
    {
        public static void Register(ILRuntime.Runtime.Enviorment.AppDomain app)
        {
            BindingFlags flag = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static | BindingFlags.DeclaredOnly;
            MethodBase method;
            FieldInfo field;
            Type[] args;
            Type type = typeof(UnityEngine.UI.Toggle);
            args = new Type[]{typeof(System.Boolean)};
            method = type.GetMethod("set_isOn", flag, null, args, null);
            app.RegisterCLRMethodRedirection(method, set_isOn_0);

            // GetField with the same flags finds onValueChanged only if Toggle declares it itself.
            // The same FieldInfo keys both the getter and the setter.
            field = type.GetField("onValueChanged", flag);
            app.RegisterCLRFieldGetter(field, get_onValueChanged_0);
            app.RegisterCLRFieldSetter(field, set_onValueChanged_0);
        }



        /// <summary>
        /// The object is cast to Toggle, so a null or non-Toggle instance throws instead of
        /// returning a value.
        /// </summary>
        static object get_onValueChanged_0(ref object o)
        {
            return ((UnityEngine.UI.Toggle)o).onValueChanged;
        }

        /// <summary>
        /// v must be a ToggleEvent or null, because any other type makes the cast throw.
        /// </summary>
        static void set_onValueChanged_0(ref object o, object v)
        {
            ((UnityEngine.UI.Toggle)o).onValueChanged = (UnityEngine.UI.Toggle.ToggleEvent)v;
        }


        static StackObject* set_isOn_0(ILRuntime.Runtime.Intepreter.ILIntepreter __intp, StackObject* __esp, System.Collections.Generic.IList<object> __mStack, ILRuntime.CLR.Method.CLRMethod __method, bool isNewObj)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            StackObject* ptr_of_this_method;
            StackObject* __ret = ILRuntime.Runtime.Intepreter.ILIntepreter.Minus(__esp, 2);

            ptr_of_this_method = ILRuntime.Runtime.Intepreter.ILIntepreter.Minus(__esp, 1);
            // Booleans arrive inline, and only a Value of exactly 1 counts as true, so 0 or any
            // other number gives false. This slot is not freed.
            System.Boolean @value = ptr_of_this_method->Value == 1;

            ptr_of_this_method = ILRuntime.Runtime.Intepreter.ILIntepreter.Minus(__esp, 2);
            UnityEngine.UI.Toggle instance_of_this_method = (UnityEngine.UI.Toggle)typeof(UnityEngine.UI.Toggle).CheckCLRTypes(ILRuntime.Runtime.Stack.StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            __intp.Free(ptr_of_this_method);

            instance_of_this_method.isOn = @value;

            return __ret;
        }

    }
}
