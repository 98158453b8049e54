/*
 * Binds four Text members for interpreted code: the text setter and getter, and the
 * preferredHeight and preferredWidth getters. Register resolves each accessor by name and
 * parameter types and maps it to a redirected method. Each method pops the Text instance from the
 * interpreter stack, plus the string for the setter, and calls the real member. It leaves either
 * nothing or one result at the instance's former slot. The string and the Text are passed as
 * objects in __mStack, while the two float results are written inline.
 */
using System;
using System.Collections.Generic;
using System.Reflection;

using ILRuntime.CLR.Utils;
using ILRuntime.Runtime.Stack;

namespace ILRuntime.Runtime.Generated
{
    unsafe partial class UnityEngine_UI_Text_Binding
    {
        /// <summary>
        /// Redirects Text's text accessors and preferred-size getters.
        /// </summary>
        public static void Register(ILRuntime.Runtime.Enviorment.AppDomain app)
        {
            // Lookups see only members declared on Text itself, matched by their exact parameter
            // list.
            BindingFlags flag = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static | BindingFlags.DeclaredOnly;
            MethodBase method;
            Type[] args;
            Type type = typeof(UnityEngine.UI.Text);
            args = new Type[]{typeof(System.String)};
            method = type.GetMethod("set_text", flag, null, args, null);
            app.RegisterCLRMethodRedirection(method, set_text_0);
            args = new Type[]{};
            method = type.GetMethod("get_text", flag, null, args, null);
            app.RegisterCLRMethodRedirection(method, get_text_1);
            args = new Type[]{};
            method = type.GetMethod("get_preferredHeight", flag, null, args, null);
            app.RegisterCLRMethodRedirection(method, get_preferredHeight_2);
            args = new Type[]{};
            method = type.GetMethod("get_preferredWidth", flag, null, args, null);
            app.RegisterCLRMethodRedirection(method, get_preferredWidth_3);

        }


        static StackObject* set_text_0(ILRuntime.Runtime.Intepreter.ILIntepreter __intp, StackObject* __esp, IList<object> __mStack, ILRuntime.CLR.Method.CLRMethod __method, bool isNewObj)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            StackObject* ptr_of_this_method;
            // set_text_0 takes two slots, the Text and the string. Returning __ret, the lower of
            // the two, pops both and pushes nothing.
            StackObject* __ret = ILRuntime.Runtime.Intepreter.ILIntepreter.Minus(__esp, 2);

            ptr_of_this_method = ILRuntime.Runtime.Intepreter.ILIntepreter.Minus(__esp, 1);
            // The string sits at the top (__esp - 1), so it is read and freed before the instance
            // below it is touched.
            System.String @value = (System.String)typeof(System.String).CheckCLRTypes(ILRuntime.Runtime.Stack.StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            __intp.Free(ptr_of_this_method);

            ptr_of_this_method = ILRuntime.Runtime.Intepreter.ILIntepreter.Minus(__esp, 2);
            UnityEngine.UI.Text instance_of_this_method = (UnityEngine.UI.Text)typeof(UnityEngine.UI.Text).CheckCLRTypes(ILRuntime.Runtime.Stack.StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            __intp.Free(ptr_of_this_method);

            instance_of_this_method.text = @value;

            return __ret;
        }

        static StackObject* get_text_1(ILRuntime.Runtime.Intepreter.ILIntepreter __intp, StackObject* __esp, IList<object> __mStack, ILRuntime.CLR.Method.CLRMethod __method, bool isNewObj)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            StackObject* ptr_of_this_method;
            // One slot goes in and one comes out: the text result goes into the instance's slot
            // once that slot has been freed.
            StackObject* __ret = ILRuntime.Runtime.Intepreter.ILIntepreter.Minus(__esp, 1);

            ptr_of_this_method = ILRuntime.Runtime.Intepreter.ILIntepreter.Minus(__esp, 1);
            UnityEngine.UI.Text instance_of_this_method = (UnityEngine.UI.Text)typeof(UnityEngine.UI.Text).CheckCLRTypes(ILRuntime.Runtime.Stack.StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            __intp.Free(ptr_of_this_method);

            var result_of_this_method = instance_of_this_method.text;

            // PushObject returns the slot after the stored string, so the caller sees the stack
            // grown by one from __ret.
            return ILRuntime.Runtime.Intepreter.ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }


        static StackObject* get_preferredHeight_2(ILRuntime.Runtime.Intepreter.ILIntepreter __intp, StackObject* __esp, IList<object> __mStack, ILRuntime.CLR.Method.CLRMethod __method, bool isNewObj)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            StackObject* ptr_of_this_method;
            StackObject* __ret = ILRuntime.Runtime.Intepreter.ILIntepreter.Minus(__esp, 1);

            ptr_of_this_method = ILRuntime.Runtime.Intepreter.ILIntepreter.Minus(__esp, 1);
            UnityEngine.UI.Text instance_of_this_method = (UnityEngine.UI.Text)typeof(UnityEngine.UI.Text).CheckCLRTypes(ILRuntime.Runtime.Stack.StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            // Freeing the instance before the result is written is what lets the result reuse its
            // slot.
            __intp.Free(ptr_of_this_method);

            var result_of_this_method = instance_of_this_method.preferredHeight;

            // A float result needs no __mStack entry. The slot's type is set to Float, the value's
            // bits are stored straight into Value, and __ret + 1 marks one pushed value. For
            // example, a preferredHeight of 42.5 ends up as a Float slot whose Value bits encode
            // 42.5.
            __ret->ObjectType = ObjectTypes.Float;
            *(float*)&__ret->Value = result_of_this_method;
            return __ret + 1;
        }

        static StackObject* get_preferredWidth_3(ILRuntime.Runtime.Intepreter.ILIntepreter __intp, StackObject* __esp, IList<object> __mStack, ILRuntime.CLR.Method.CLRMethod __method, bool isNewObj)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            StackObject* ptr_of_this_method;
            StackObject* __ret = ILRuntime.Runtime.Intepreter.ILIntepreter.Minus(__esp, 1);

            ptr_of_this_method = ILRuntime.Runtime.Intepreter.ILIntepreter.Minus(__esp, 1);
            UnityEngine.UI.Text instance_of_this_method = (UnityEngine.UI.Text)typeof(UnityEngine.UI.Text).CheckCLRTypes(ILRuntime.Runtime.Stack.StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            __intp.Free(ptr_of_this_method);

            var result_of_this_method = instance_of_this_method.preferredWidth;

            // This is the same inline float push as in get_preferredHeight_2, here for
            // preferredWidth.
            __ret->ObjectType = ObjectTypes.Float;
            *(float*)&__ret->Value = result_of_this_method;
            return __ret + 1;
        }

    }
}
