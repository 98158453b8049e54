/*
 * Exposes a BetterList of Vector2 to interpreted scripts: Register binds native handlers for
 * Clear, Add, the indexer, ToArray, the size field and the parameterless constructor on the app
 * domain. Each method handler reads its arguments from the interpreter stack from the top down,
 * last argument first and the instance last. It frees the object slots it consumed and calls the
 * list. It then either leaves the stack popped to the return position or pushes the result there.
 * The size field is served by getter and setter delegates that work on the boxed list instead of
 * the stack.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
namespace ILRuntime.Runtime.Generated
{
    unsafe partial class BetterList_1_Vector2_Binding
    {
        public BetterList_1_Vector2_Binding()
        {
        }
        public static void Register(ILRuntime.Runtime.Enviorment.AppDomain app)
        {
            // DeclaredOnly limits every lookup to members BetterList<Vector2> declares itself, so
            // inherited members would not match.
            BindingFlags flag = BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static | BindingFlags.DeclaredOnly;
            MethodBase method;
            FieldInfo field;
            Type[] args;
            Type type = typeof(BetterList<Vector2>);
            args = new Type[0];
            method = type.GetMethod("Clear", flag, null, args, null);
            app.RegisterCLRMethodRedirection(method, Clear_0);
            args = new Type[] { typeof(Vector2) };
            method = type.GetMethod("Add", flag, null, args, null);
            app.RegisterCLRMethodRedirection(method, Add_1);
            // The indexer's get_Item and set_Item are registered like the other methods.
            args = new Type[] { typeof(Int32) };
            method = type.GetMethod("get_Item", flag, null, args, null);
            app.RegisterCLRMethodRedirection(method, get_Item_2);
            args = new Type[] { typeof(Int32), typeof(Vector2) };
            method = type.GetMethod("set_Item", flag, null, args, null);
            app.RegisterCLRMethodRedirection(method, set_Item_3);
            args = new Type[0];
            method = type.GetMethod("ToArray", flag, null, args, null);
            app.RegisterCLRMethodRedirection(method, ToArray_4);
            // size is a public field rather than a property, so it is registered with a getter and
            // setter pair instead of a method redirection.
            field = type.GetField("size", flag);
            app.RegisterCLRFieldGetter(field, get_size_0);
            app.RegisterCLRFieldSetter(field, set_size_0);
            args = new Type[0];
            // The constructor goes through the same method redirection, since a ConstructorInfo is
            // a MethodBase.
            method = type.GetConstructor(flag, null, args, null);
            app.RegisterCLRMethodRedirection(method, Ctor_0);
        }
        static Runtime.Stack.StackObject* Clear_0(Runtime.Intepreter.ILIntepreter __intp, Runtime.Stack.StackObject* __esp, IList<object> __mStack, ILRuntime.CLR.Method.CLRMethod __method, bool isNewObj)
        {
            Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            Runtime.Stack.StackObject* ptr_of_this_method;
            // Clear takes only the instance, so the return position is the instance slot, and
            // returning it pops the one operand.
            Runtime.Stack.StackObject* __ret = ILRuntime.Runtime.Intepreter.ILIntepreter.Minus(__esp, 1);
            ptr_of_this_method = ILRuntime.Runtime.Intepreter.ILIntepreter.Minus(__esp, 1);
            BetterList<Vector2> instance_of_this_method = (BetterList<Vector2>)ILRuntime.CLR.Utils.Extensions.CheckCLRTypes(typeof(BetterList<Vector2>), ILRuntime.Runtime.Stack.StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            __intp.Free(ptr_of_this_method);
            instance_of_this_method.Clear();
            return __ret;
        }
        static Runtime.Stack.StackObject* Add_1(Runtime.Intepreter.ILIntepreter __intp, Runtime.Stack.StackObject* __esp, IList<object> __mStack, ILRuntime.CLR.Method.CLRMethod __method, bool isNewObj)
        {
            Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            Runtime.Stack.StackObject* ptr_of_this_method;
            // Add consumes two slots, the item at the top and the list below it, so the return
            // position is two below the top.
            Runtime.Stack.StackObject* __ret = ILRuntime.Runtime.Intepreter.ILIntepreter.Minus(__esp, 2);
            ptr_of_this_method = ILRuntime.Runtime.Intepreter.ILIntepreter.Minus(__esp, 1);
            // The item is read first because it was pushed last.
            Vector2 @item = (Vector2)ILRuntime.CLR.Utils.Extensions.CheckCLRTypes(typeof(Vector2), ILRuntime.Runtime.Stack.StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            __intp.Free(ptr_of_this_method);
            ptr_of_this_method = ILRuntime.Runtime.Intepreter.ILIntepreter.Minus(__esp, 2);
            BetterList<Vector2> instance_of_this_method = (BetterList<Vector2>)ILRuntime.CLR.Utils.Extensions.CheckCLRTypes(typeof(BetterList<Vector2>), ILRuntime.Runtime.Stack.StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            __intp.Free(ptr_of_this_method);
            instance_of_this_method.Add(@item);
            return __ret;
        }
        static Runtime.Stack.StackObject* ToArray_4(Runtime.Intepreter.ILIntepreter __intp, Runtime.Stack.StackObject* __esp, IList<object> __mStack, ILRuntime.CLR.Method.CLRMethod __method, bool isNewObj)
        {
            Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            Runtime.Stack.StackObject* ptr_of_this_method;
            Runtime.Stack.StackObject* __ret = ILRuntime.Runtime.Intepreter.ILIntepreter.Minus(__esp, 1);
            ptr_of_this_method = ILRuntime.Runtime.Intepreter.ILIntepreter.Minus(__esp, 1);
            BetterList<Vector2> instance_of_this_method = (BetterList<Vector2>)ILRuntime.CLR.Utils.Extensions.CheckCLRTypes(typeof(BetterList<Vector2>), ILRuntime.Runtime.Stack.StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            __intp.Free(ptr_of_this_method);
            Vector2[] result_of_this_method = instance_of_this_method.ToArray();
            // PushObject writes the array into the former instance slot and returns the position
            // just above it, so the caller sees one result in place of the consumed operand.
            return ILRuntime.Runtime.Intepreter.ILIntepreter.PushObject(__ret, __mStack, result_of_this_method, false);
        }
        /// <summary>
        /// Field getter used when scripts read size; the list arrives boxed as object, and the int
        /// result is boxed on return.
        /// </summary>
        static object get_size_0(ref object o)
        {
            return ((BetterList<Vector2>)o).size;
        }
        /// <summary>
        /// Field setter for size; the cast unboxes v, so a value boxed as any type other than Int32
        /// throws InvalidCastException.
        /// </summary>
        static void set_size_0(ref object o, object v)
        {
            ((BetterList<Vector2>)o).size = (Int32)v;
        }
        static Runtime.Stack.StackObject* Ctor_0(Runtime.Intepreter.ILIntepreter __intp, Runtime.Stack.StackObject* __esp, IList<object> __mStack, ILRuntime.CLR.Method.CLRMethod __method, bool isNewObj)
        {
            Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            // With no arguments the return position is the stack top itself, so the new list is
            // pushed as the single result; isNewObj is not consulted.
            Runtime.Stack.StackObject* __ret = ILRuntime.Runtime.Intepreter.ILIntepreter.Minus(__esp, 0);
            BetterList<Vector2> result_of_this_method = new BetterList<Vector2>();
            return ILRuntime.Runtime.Intepreter.ILIntepreter.PushObject(__ret, __mStack, result_of_this_method, false);
        }
        static Runtime.Stack.StackObject* get_Item_2(Runtime.Intepreter.ILIntepreter __intp, Runtime.Stack.StackObject* __esp, IList<object> __mStack, ILRuntime.CLR.Method.CLRMethod __method, bool isNewObj)
        {
            Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            Runtime.Stack.StackObject* ptr_of_this_method;
            Runtime.Stack.StackObject* __ret = ILRuntime.Runtime.Intepreter.ILIntepreter.Minus(__esp, 2);
            ptr_of_this_method = ILRuntime.Runtime.Intepreter.ILIntepreter.Minus(__esp, 1);
            // The index is a primitive int stored inline in the slot's Value, so it is read
            // directly, without a ToObject conversion or a Free.
            Int32 @i = ptr_of_this_method->Value;
            ptr_of_this_method = ILRuntime.Runtime.Intepreter.ILIntepreter.Minus(__esp, 2);
            BetterList<Vector2> instance_of_this_method = (BetterList<Vector2>)ILRuntime.CLR.Utils.Extensions.CheckCLRTypes(typeof(BetterList<Vector2>), ILRuntime.Runtime.Stack.StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            __intp.Free(ptr_of_this_method);
            // For index 0 on a list holding one Vector2, that element is pushed at the return
            // position two below the old top, replacing the list and index operands.
            Vector2 result_of_this_method = instance_of_this_method[@i];
            return ILRuntime.Runtime.Intepreter.ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }
        static Runtime.Stack.StackObject* set_Item_3(Runtime.Intepreter.ILIntepreter __intp, Runtime.Stack.StackObject* __esp, IList<object> __mStack, ILRuntime.CLR.Method.CLRMethod __method, bool isNewObj)
        {
            Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            Runtime.Stack.StackObject* ptr_of_this_method;
            // The setter consumes three slots, value, index and list from the top down, so the
            // return position is three below the top and nothing is pushed.
            Runtime.Stack.StackObject* __ret = ILRuntime.Runtime.Intepreter.ILIntepreter.Minus(__esp, 3);
            ptr_of_this_method = ILRuntime.Runtime.Intepreter.ILIntepreter.Minus(__esp, 1);
            Vector2 @value = (Vector2)ILRuntime.CLR.Utils.Extensions.CheckCLRTypes(typeof(Vector2), ILRuntime.Runtime.Stack.StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            __intp.Free(ptr_of_this_method);
            ptr_of_this_method = ILRuntime.Runtime.Intepreter.ILIntepreter.Minus(__esp, 2);
            // As in get_Item_2, the index is taken inline from the slot's Value without freeing.
            Int32 @i = ptr_of_this_method->Value;
            ptr_of_this_method = ILRuntime.Runtime.Intepreter.ILIntepreter.Minus(__esp, 3);
            BetterList<Vector2> instance_of_this_method = (BetterList<Vector2>)ILRuntime.CLR.Utils.Extensions.CheckCLRTypes(typeof(BetterList<Vector2>), ILRuntime.Runtime.Stack.StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            __intp.Free(ptr_of_this_method);
            instance_of_this_method[@i] = @value;
            return __ret;
        }
    }
}
