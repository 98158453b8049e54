/*
 * Lets interpreted ILRuntime script code call UIScrollerLine's Init and GetNewObj methods and read
 * or write five of its fields through host-side delegates rather than through reflection. Register
 * looks up each CLR member by name, and by parameter types for methods, then attaches a static
 * stub to it. The method stubs pop their arguments off the interpreter stack from the top down and
 * free each object slot. They then call the real method and place any result in the slot that held
 * the instance. The field accessors only cast the boxed instance and value, so Register must run
 * on the AppDomain before scripts touch these members.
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
    unsafe partial class UIScrollerLine_Binding
    {
        public static unsafe void Register(ILRuntime.Runtime.Enviorment.AppDomain app)
        {
            // DeclaredOnly excludes inherited members, so if Init, GetNewObj or any listed field
            // moves to a base class, the lookups below find nothing.
            var flag = BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static | BindingFlags.DeclaredOnly;

            MethodBase method;
			FieldInfo field;
			Type[] args;
			Type type = typeof(UIScrollerLine);
            // The parameter types must match the declared signature in order (Action<int>, then
            // int), or GetMethod matches nothing.
            args = new Type[]{typeof(System.Action<System.Int32>), typeof(System.Int32)};
			method = type.GetMethod("Init", flag, null, args, null);
			app.RegisterCLRMethodRedirection(method, Init_0);
            args = new Type[]{typeof(UnityEngine.Transform), typeof(UnityEngine.GameObject)};
			method = type.GetMethod("GetNewObj", flag, null, args, null);
			app.RegisterCLRMethodRedirection(method, GetNewObj_1);


			// Fields are found by string name with only the Public flag, so _unUsedQueue and
			// _content must stay public, and renaming any field in UIScrollerLine breaks its
			// lookup here.
			field = type.GetField("_unUsedQueue", flag);
			app.RegisterCLRFieldGetter(field, get__unUsedQueue_0);
			app.RegisterCLRFieldSetter(field, set__unUsedQueue_0);
			field = type.GetField("_content", flag);
			app.RegisterCLRFieldGetter(field, get__content_1);
			app.RegisterCLRFieldSetter(field, set__content_1);
			field = type.GetField("_itemList", flag);
			app.RegisterCLRFieldGetter(field, get__itemList_2);
			app.RegisterCLRFieldSetter(field, set__itemList_2);
			field = type.GetField("maxPerLine", flag);
			app.RegisterCLRFieldGetter(field, get_maxPerLine_3);
			app.RegisterCLRFieldSetter(field, set_maxPerLine_3);
			field = type.GetField("viewCount", flag);
			app.RegisterCLRFieldGetter(field, get_viewCount_4);
			app.RegisterCLRFieldSetter(field, set_viewCount_4);

        }

		/// <summary>
		/// GetNewObj consumes three stack slots (instance, parent, prefab) and leaves one result.
		/// </summary>
		static StackObject* GetNewObj_1(ILIntepreter __intp, StackObject* __esp, IList<object> __mStack, CLRMethod __method, bool isNewObj)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            StackObject* ptr_of_this_method;
            // The result is written three slots below the top, over the instance, so after the
            // call the stack has shrunk by two.
            StackObject* __ret = ILIntepreter.Minus(__esp, 3);

            // Arguments come off in reverse order: esp-1 holds the last parameter (prefab), esp-2
            // holds parent, and esp-3 holds the instance.
            ptr_of_this_method = ILIntepreter.Minus(__esp, 1);
            UnityEngine.GameObject prefab = (UnityEngine.GameObject)typeof(UnityEngine.GameObject).CheckCLRTypes(ILRuntime.Runtime.Stack.StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            __intp.Free(ptr_of_this_method);
            ptr_of_this_method = ILIntepreter.Minus(__esp, 2);
            UnityEngine.Transform parent = (UnityEngine.Transform)typeof(UnityEngine.Transform).CheckCLRTypes(ILRuntime.Runtime.Stack.StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            __intp.Free(ptr_of_this_method);
            ptr_of_this_method = ILIntepreter.Minus(__esp, 3);
            UIScrollerLine instance_of_this_method = (UIScrollerLine)typeof(UIScrollerLine).CheckCLRTypes(ILRuntime.Runtime.Stack.StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            __intp.Free(ptr_of_this_method);

            var result_of_this_method = instance_of_this_method.GetNewObj(parent, prefab);

            object obj_result_of_this_method = result_of_this_method;
            // When the returned object is an adaptor around a script-defined object, the wrapped
            // interpreted instance is pushed, so script code sees its own type instead of the
            // adaptor.
            if(obj_result_of_this_method is CrossBindingAdaptorType)
            {    
                return ILIntepreter.PushObject(__ret, __mStack, ((CrossBindingAdaptorType)obj_result_of_this_method).ILInstance);
            }
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }


        static object get__unUsedQueue_0(ref object o)
        {
            return ((UIScrollerLine)o)._unUsedQueue;
        }

		/// <summary>
		/// Each setter casts v directly, so a value of the wrong type throws InvalidCastException,
		/// and a null v unboxed for an int field throws NullReferenceException.
		/// </summary>
		static void set__unUsedQueue_0(ref object o, object v)
        {
            ((UIScrollerLine)o)._unUsedQueue = (System.Collections.Generic.Queue<ItemIndexLine>)v;
        }

		static object get__content_1(ref object o)
        {
            return ((UIScrollerLine)o)._content;
        }

		static void set__content_1(ref object o, object v)
        {
            ((UIScrollerLine)o)._content = (UnityEngine.RectTransform)v;
        }

		static object get__itemList_2(ref object o)
        {
            return ((UIScrollerLine)o)._itemList;
        }

		static void set__itemList_2(ref object o, object v)
        {
            ((UIScrollerLine)o)._itemList = (System.Collections.Generic.List<ItemIndexLine>)v;
        }

		static object get_maxPerLine_3(ref object o)
        {
            return ((UIScrollerLine)o).maxPerLine;
        }

		static void set_maxPerLine_3(ref object o, object v)
        {
            ((UIScrollerLine)o).maxPerLine = (System.Int32)v;
        }

		static object get_viewCount_4(ref object o)
        {
            return ((UIScrollerLine)o).viewCount;
        }

		static void set_viewCount_4(ref object o, object v)
        {
            ((UIScrollerLine)o).viewCount = (System.Int32)v;
        }

		static StackObject* Init_0(ILIntepreter __intp, StackObject* __esp, IList<object> __mStack, CLRMethod __method, bool isNewObj)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            StackObject* ptr_of_this_method;
            StackObject* __ret = ILIntepreter.Minus(__esp, 3);

            ptr_of_this_method = ILIntepreter.Minus(__esp, 1);
            // count is an int held in the slot's Value itself, so it is read without ToObject and
            // is not freed, unlike the object arguments.
            System.Int32 count = ptr_of_this_method->Value;
            ptr_of_this_method = ILIntepreter.Minus(__esp, 2);
            System.Action<System.Int32> freshItem = (System.Action<System.Int32>)typeof(System.Action<System.Int32>).CheckCLRTypes(ILRuntime.Runtime.Stack.StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            __intp.Free(ptr_of_this_method);
            ptr_of_this_method = ILIntepreter.Minus(__esp, 3);
            UIScrollerLine instance_of_this_method = (UIScrollerLine)typeof(UIScrollerLine).CheckCLRTypes(ILRuntime.Runtime.Stack.StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            __intp.Free(ptr_of_this_method);

            instance_of_this_method.Init(freshItem, count);

            // Init returns void, so nothing is pushed, and returning __ret drops all three inputs
            // from the stack.
            return __ret;
        }

    }
}
