/*
 * Exposes TriggerButton members to interpreted code through native stubs. Property accessors are
 * redirected by their compiler-generated get_ and set_ method names, and four public fields get
 * direct getter and setter delegates. Each redirection reads its arguments off the interpreter
 * stack from the top down and frees the slots. It then calls the real member and either pushes the
 * result or, for setters, returns the lowered stack pointer. Register must run against the app
 * domain before script code uses these members.
 */
using System;
using System.Collections.Generic;
using System.Reflection;

using ILRuntime.CLR.Method;
using ILRuntime.CLR.Utils;
using ILRuntime.Runtime.Enviorment;
using ILRuntime.Runtime.Intepreter;
using ILRuntime.Runtime.Stack;

namespace ILRuntime.Runtime.Generated
{
    unsafe partial class TriggerButton_Binding
    {
        static ILRuntime.Runtime.Enviorment.CLRRedirectionDelegate getBtnImageRedirection;
        static ILRuntime.Runtime.Enviorment.CLRRedirectionDelegate setEnabledRedirection;
        static ILRuntime.Runtime.Enviorment.CLRRedirectionDelegate getOnOnceClickRedirection;
        static ILRuntime.Runtime.Enviorment.CLRRedirectionDelegate getOnDoubleClickRedirection;
        static ILRuntime.Runtime.Enviorment.CLRRedirectionDelegate getOnLongPressRedirection;
        static ILRuntime.Runtime.Enviorment.CLRRedirectionDelegate getOnLongPressEndRedirection;
        static ILRuntime.Runtime.Enviorment.CLRRedirectionDelegate setOnBeginDragDelRedirection;
        static ILRuntime.Runtime.Enviorment.CLRRedirectionDelegate setOnDropDelRedirection;

        static ILRuntime.Runtime.Enviorment.CLRFieldGetterDelegate canDropGetter;
        static ILRuntime.Runtime.Enviorment.CLRFieldSetterDelegate canDropSetter;
        static ILRuntime.Runtime.Enviorment.CLRFieldGetterDelegate onEndDragDelGetter;
        static ILRuntime.Runtime.Enviorment.CLRFieldSetterDelegate onEndDragDelSetter;
        static ILRuntime.Runtime.Enviorment.CLRFieldGetterDelegate onDropItemIndexGetter;
        static ILRuntime.Runtime.Enviorment.CLRFieldSetterDelegate onDropItemIndexSetter;
        static ILRuntime.Runtime.Enviorment.CLRFieldGetterDelegate onDragAttachGetter;
        static ILRuntime.Runtime.Enviorment.CLRFieldSetterDelegate onDragAttachSetter;


        public static void Register(ILRuntime.Runtime.Enviorment.AppDomain app)
        {
            BindingFlags flag = BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static | BindingFlags.DeclaredOnly;
            MethodBase method;
            FieldInfo field;
            Type[] args;
            Type type = typeof(TriggerButton);
            // An empty type array selects a parameterless accessor. Property getters take no
            // arguments, while setters take one argument of the property type.
            args = new Type[]{};
            // Property accessors compile to methods named get_X and set_X, so redirecting
            // get_BtnImage covers script reads of the BtnImage property.
            method = type.GetMethod("get_BtnImage", flag, null, args, null);
            app.RegisterCLRMethodRedirection(method, get_BtnImage_0);
            args = new Type[]{typeof(System.Boolean)};
            method = type.GetMethod("set_Enabled", flag, null, args, null);
            app.RegisterCLRMethodRedirection(method, set_Enabled_1);
            args = new Type[]{};
            method = type.GetMethod("get_OnOnceClick", flag, null, args, null);
            app.RegisterCLRMethodRedirection(method, get_OnOnceClick_2);
            args = new Type[]{};
            method = type.GetMethod("get_OnDoubleClick", flag, null, args, null);
            app.RegisterCLRMethodRedirection(method, get_OnDoubleClick_3);
            args = new Type[]{};
            method = type.GetMethod("get_OnLongPress", flag, null, args, null);
            app.RegisterCLRMethodRedirection(method, get_OnLongPress_4);
            args = new Type[]{};
            method = type.GetMethod("get_OnLongPressEnd", flag, null, args, null);
            app.RegisterCLRMethodRedirection(method, get_OnLongPressEnd_5);
            // set_OnBeginDragDel takes a parameterless UnityAction, and set_OnDropDel below takes
            // a UnityAction<GameObject, int>. These types must match the property types exactly
            // for GetMethod to find the accessors.
            args = new Type[]{typeof(UnityEngine.Events.UnityAction)};
            method = type.GetMethod("set_OnBeginDragDel", flag, null, args, null);
            app.RegisterCLRMethodRedirection(method, set_OnBeginDragDel_6);
            args = new Type[]{typeof(UnityEngine.Events.UnityAction<UnityEngine.GameObject, System.Int32>)};
            method = type.GetMethod("set_OnDropDel", flag, null, args, null);
            app.RegisterCLRMethodRedirection(method, set_OnDropDel_7);

            // Fields are matched by name with the same flags, so each must be public and declared
            // on TriggerButton itself.
            field = type.GetField("CanDrop", flag);
            app.RegisterCLRFieldGetter(field, get_CanDrop_0);
            app.RegisterCLRFieldSetter(field, set_CanDrop_0);
            field = type.GetField("OnEndDragDel", flag);
            app.RegisterCLRFieldGetter(field, get_OnEndDragDel_1);
            app.RegisterCLRFieldSetter(field, set_OnEndDragDel_1);
            field = type.GetField("OnDropItemIndex", flag);
            app.RegisterCLRFieldGetter(field, get_OnDropItemIndex_2);
            app.RegisterCLRFieldSetter(field, set_OnDropItemIndex_2);
            field = type.GetField("OnDragAttach", flag);
            app.RegisterCLRFieldGetter(field, get_OnDragAttach_3);
            app.RegisterCLRFieldSetter(field, set_OnDragAttach_3);


        }


        static StackObject* get_BtnImage_0(ILIntepreter __intp, StackObject* __esp, IList<object> __mStack, CLRMethod __method, bool isNewObj)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            StackObject* ptr_of_this_method;
            // The button is the only stack entry, at __esp - 1. Its slot is reused for the
            // returned value, so the stack depth stays the same.
            StackObject* __ret = ILIntepreter.Minus(__esp, 1);
            ptr_of_this_method = ILIntepreter.Minus(__esp, 1);
            TriggerButton instance_of_this_method = (TriggerButton)typeof(TriggerButton).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            __intp.Free(ptr_of_this_method);

            var result_of_this_method = instance_of_this_method.BtnImage;
            object obj_result_of_this_method = result_of_this_method;
            // A cross-binding adaptor is a native wrapper around an interpreted object. In that
            // case its ILInstance is pushed instead, so script code gets back its own interpreted
            // object rather than the wrapper.
            if(obj_result_of_this_method is CrossBindingAdaptorType)
            {
                return ILIntepreter.PushObject(__ret, __mStack, ((CrossBindingAdaptorType)obj_result_of_this_method).ILInstance);
            }
            else
            {
                // Any other value, including null, is pushed as the native object.
                return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
            }
        }

        static StackObject* get_OnOnceClick_2(ILIntepreter __intp, StackObject* __esp, IList<object> __mStack, CLRMethod __method, bool isNewObj)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            StackObject* ptr_of_this_method;
            StackObject* __ret = ILIntepreter.Minus(__esp, 1);
            ptr_of_this_method = ILIntepreter.Minus(__esp, 1);
            TriggerButton instance_of_this_method = (TriggerButton)typeof(TriggerButton).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            __intp.Free(ptr_of_this_method);

            // No adaptor check is made here; the property value is pushed as is into the
            // instance's slot.
            var result_of_this_method = instance_of_this_method.OnOnceClick;
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }

        static StackObject* get_OnDoubleClick_3(ILIntepreter __intp, StackObject* __esp, IList<object> __mStack, CLRMethod __method, bool isNewObj)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            StackObject* ptr_of_this_method;
            StackObject* __ret = ILIntepreter.Minus(__esp, 1);
            ptr_of_this_method = ILIntepreter.Minus(__esp, 1);
            TriggerButton instance_of_this_method = (TriggerButton)typeof(TriggerButton).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            __intp.Free(ptr_of_this_method);

            // Same layout as get_OnOnceClick_2: one instance slot in, one result out in that same
            // slot.
            var result_of_this_method = instance_of_this_method.OnDoubleClick;
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }

        static StackObject* get_OnLongPress_4(ILIntepreter __intp, StackObject* __esp, IList<object> __mStack, CLRMethod __method, bool isNewObj)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            StackObject* ptr_of_this_method;
            StackObject* __ret = ILIntepreter.Minus(__esp, 1);
            ptr_of_this_method = ILIntepreter.Minus(__esp, 1);
            TriggerButton instance_of_this_method = (TriggerButton)typeof(TriggerButton).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            __intp.Free(ptr_of_this_method);

            // The instance is freed before the property is read, which is fine because the managed
            // reference is already held in a local.
            var result_of_this_method = instance_of_this_method.OnLongPress;
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }

        static StackObject* get_OnLongPressEnd_5(ILIntepreter __intp, StackObject* __esp, IList<object> __mStack, CLRMethod __method, bool isNewObj)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            StackObject* ptr_of_this_method;
            StackObject* __ret = ILIntepreter.Minus(__esp, 1);
            ptr_of_this_method = ILIntepreter.Minus(__esp, 1);
            TriggerButton instance_of_this_method = (TriggerButton)typeof(TriggerButton).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            __intp.Free(ptr_of_this_method);

            // As with the other click getters, the pushed value is not unwrapped from an adaptor.
            var result_of_this_method = instance_of_this_method.OnLongPressEnd;
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }

        static StackObject* set_OnBeginDragDel_6(ILIntepreter __intp, StackObject* __esp, IList<object> __mStack, CLRMethod __method, bool isNewObj)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            StackObject* ptr_of_this_method;
            // A setter has two stack entries: the instance at __esp - 2 and the new value at __esp
            // - 1. Returning __ret pops both, since the setter yields nothing.
            StackObject* __ret = ILIntepreter.Minus(__esp, 2);

            ptr_of_this_method = ILIntepreter.Minus(__esp, 1);
            // A null delegate passes the cast unchanged and is stored as null.
            UnityEngine.Events.UnityAction @value = (UnityEngine.Events.UnityAction)typeof(UnityEngine.Events.UnityAction).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            __intp.Free(ptr_of_this_method);

            ptr_of_this_method = ILIntepreter.Minus(__esp, 2);
            TriggerButton instance_of_this_method = (TriggerButton)typeof(TriggerButton).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            __intp.Free(ptr_of_this_method);

            // A null instance throws NullReferenceException here, after both slots have already
            // been freed.
            instance_of_this_method.OnBeginDragDel = value;

            return __ret;
        }

        static StackObject* set_OnDropDel_7(ILIntepreter __intp, StackObject* __esp, IList<object> __mStack, CLRMethod __method, bool isNewObj)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            StackObject* ptr_of_this_method;
            StackObject* __ret = ILIntepreter.Minus(__esp, 2);

            ptr_of_this_method = ILIntepreter.Minus(__esp, 1);
            // After CheckCLRTypes the value must be exactly a UnityAction<GameObject, int>; a
            // delegate of another type throws on this cast.
            UnityEngine.Events.UnityAction<UnityEngine.GameObject, System.Int32> @value = (UnityEngine.Events.UnityAction<UnityEngine.GameObject, System.Int32>)typeof(UnityEngine.Events.UnityAction<UnityEngine.GameObject, System.Int32>).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            __intp.Free(ptr_of_this_method);

            ptr_of_this_method = ILIntepreter.Minus(__esp, 2);
            TriggerButton instance_of_this_method = (TriggerButton)typeof(TriggerButton).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            __intp.Free(ptr_of_this_method);

            instance_of_this_method.OnDropDel = value;

            return __ret;
        }



        /// <summary>
        /// Getter delegates receive the instance boxed as object; CanDrop comes back boxed as a
        /// bool.
        /// </summary>
        static object get_CanDrop_0(ref object o)
        {
            return ((TriggerButton)o).CanDrop;
        }
        /// <summary>
        /// The setter unboxes v straight to bool. A null v throws NullReferenceException, and any
        /// other boxed type throws InvalidCastException.
        /// </summary>
        static void set_CanDrop_0(ref object o, object v)
        {
            ((TriggerButton)o).CanDrop = (System.Boolean)v;
        }

        static object get_OnEndDragDel_1(ref object o)
        {
            return ((TriggerButton)o).OnEndDragDel;
        }
        /// <summary>
        /// Delegate-typed setters accept null, which clears the field.
        /// </summary>
        static void set_OnEndDragDel_1(ref object o, object v)
        {
            ((TriggerButton)o).OnEndDragDel = (UnityEngine.Events.UnityAction)v;
        }

        static object get_OnDropItemIndex_2(ref object o)
        {
            return ((TriggerButton)o).OnDropItemIndex;
        }
        /// <summary>
        /// The same unboxing rule as CanDrop applies: v must be a boxed int. A boxed long or short,
        /// for example, throws InvalidCastException rather than converting.
        /// </summary>
        static void set_OnDropItemIndex_2(ref object o, object v)
        {
            ((TriggerButton)o).OnDropItemIndex = (System.Int32)v;
        }

        static object get_OnDragAttach_3(ref object o)
        {
            return ((TriggerButton)o).OnDragAttach;
        }
        /// <summary>
        /// OnDragAttach has the same delegate type as the OnDropDel property,
        /// UnityAction&lt;GameObject, int&gt;.
        /// </summary>
        static void set_OnDragAttach_3(ref object o, object v)
        {
            ((TriggerButton)o).OnDragAttach = (UnityEngine.Events.UnityAction<UnityEngine.GameObject, System.Int32>)v;
        }


        static StackObject* set_Enabled_1(ILIntepreter __intp, StackObject* __esp, IList<object> __mStack, CLRMethod __method, bool isNewObj)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            StackObject* ptr_of_this_method;
            // Enabled's setter uses the setter layout: instance at __esp - 2, bool at __esp - 1.
            StackObject* __ret = ILIntepreter.Minus(__esp, 2);

            ptr_of_this_method = ILIntepreter.Minus(__esp, 1);
            // Only a stored 1 reads as true. The bool is held unboxed in Value, so its slot is not
            // freed.
            System.Boolean @value = ptr_of_this_method->Value == 1;

            ptr_of_this_method = ILIntepreter.Minus(__esp, 2);
            TriggerButton instance_of_this_method = (TriggerButton)typeof(TriggerButton).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            __intp.Free(ptr_of_this_method);

            instance_of_this_method.Enabled = value;

            // Returning __ret drops both slots, leaving nothing on the stack for this void setter.
            return __ret;
        }

    }
}
