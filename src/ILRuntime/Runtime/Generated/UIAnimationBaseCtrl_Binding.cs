/*
 * Lets interpreted code call two parameterless instance methods on UIAnimationBaseCtrl,
 * ResetByOriginData and DoSelfAnimation, through native redirection. Scripts can also read or
 * write its public m_OverCallBack Action field through getter and setter delegates. Register must
 * run against the app domain before scripts use any of these.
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
    /// <summary>
    /// The unsafe modifier is needed because the redirection stubs work on raw StackObject
    /// pointers.
    /// </summary>
    unsafe class UIAnimationBaseCtrl_Binding
    {
        static ILRuntime.Runtime.Enviorment.CLRRedirectionDelegate resetByOriginDataRedirection;
        static ILRuntime.Runtime.Enviorment.CLRRedirectionDelegate doSelfAnimationRedirection;

        static ILRuntime.Runtime.Enviorment.CLRFieldGetterDelegate overCallBackGetter;
        static ILRuntime.Runtime.Enviorment.CLRFieldSetterDelegate overCallBackSetter;


        public static void Register(ILRuntime.Runtime.Enviorment.AppDomain app)
        {
            BindingFlags flag = BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static | BindingFlags.DeclaredOnly;
            MethodBase method;
            FieldInfo field;
            Type[] args;
            Type type = typeof(UIAnimationBaseCtrl);
            args = new Type[]{};
            // The empty type array selects the parameterless overload declared directly on
            // UIAnimationBaseCtrl.
            method = type.GetMethod("ResetByOriginData", flag, null, args, null);
            app.RegisterCLRMethodRedirection(method, ResetByOriginData_0);
            args = new Type[]{};
            method = type.GetMethod("DoSelfAnimation", flag, null, args, null);
            app.RegisterCLRMethodRedirection(method, DoSelfAnimation_1);

            // The field is looked up with DeclaredOnly, so m_OverCallBack must be declared on
            // UIAnimationBaseCtrl itself rather than on a base class.
            field = type.GetField("m_OverCallBack", flag);
            app.RegisterCLRFieldGetter(field, get_m_OverCallBack_0);
            app.RegisterCLRFieldSetter(field, set_m_OverCallBack_0);


        }



        static StackObject* ResetByOriginData_0(ILIntepreter __intp, StackObject* __esp, IList<object> __mStack, CLRMethod __method, bool isNewObj)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            StackObject* ptr_of_this_method;
            // With no arguments, the instance is the sole stack entry at __esp - 1. Returning that
            // same pointer pops it, since the method returns nothing.
            StackObject* __ret = ILIntepreter.Minus(__esp, 1);
            ptr_of_this_method = ILIntepreter.Minus(__esp, 1);
            UIAnimationBaseCtrl instance_of_this_method = (UIAnimationBaseCtrl)typeof(UIAnimationBaseCtrl).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            __intp.Free(ptr_of_this_method);

            // A null instance throws NullReferenceException here, after its slot has been freed.
            instance_of_this_method.ResetByOriginData();

            return __ret;
        }

        static StackObject* DoSelfAnimation_1(ILIntepreter __intp, StackObject* __esp, IList<object> __mStack, CLRMethod __method, bool isNewObj)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            StackObject* ptr_of_this_method;
            // Same layout as ResetByOriginData_0: one instance slot, which is popped on return.
            StackObject* __ret = ILIntepreter.Minus(__esp, 1);
            ptr_of_this_method = ILIntepreter.Minus(__esp, 1);
            UIAnimationBaseCtrl instance_of_this_method = (UIAnimationBaseCtrl)typeof(UIAnimationBaseCtrl).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            __intp.Free(ptr_of_this_method);

            instance_of_this_method.DoSelfAnimation();

            return __ret;
        }



        /// <summary>
        /// The getter returns the stored Action, or null if none was assigned.
        /// </summary>
        static object get_m_OverCallBack_0(ref object o)
        {
            return ((UIAnimationBaseCtrl)o).m_OverCallBack;
        }
        /// <summary>
        /// The setter casts v to System.Action, so null clears the callback. Any other delegate
        /// type, even one with the same signature, throws InvalidCastException.
        /// </summary>
        static void set_m_OverCallBack_0(ref object o, object v)
        {
            ((UIAnimationBaseCtrl)o).m_OverCallBack = (System.Action)v;
        }


    }
}
