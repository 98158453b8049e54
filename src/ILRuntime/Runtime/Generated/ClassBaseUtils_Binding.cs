/*
 * Gives interpreted scripts native access to ClassBaseUtils.HasValue for a Vector3 and to the
 * static NullVector3 field. HasValue_0 pops the vector from the interpreter stack, calls the
 * static method and writes the bool back as an integer, while the field getter returns the static
 * value.
 */
using System;
using System.Reflection;
using UnityEngine;
namespace ILRuntime.Runtime.Generated
{
    unsafe partial class ClassBaseUtils_Binding
    {
        public ClassBaseUtils_Binding()
        {
        }
        /// <summary>
        /// Exposes the HasValue check and the NullVector3 field to interpreted scripts.
        /// </summary>
        public static void Register(ILRuntime.Runtime.Enviorment.AppDomain app)
        {
            BindingFlags flag = BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static | BindingFlags.DeclaredOnly;
            MethodBase method;
            FieldInfo field;
            Type[] args;
            Type type = typeof(ClassBaseUtils);
            args = new Type[] { typeof(Vector3) };
            method = type.GetMethod("HasValue", flag, null, args, null);
            app.RegisterCLRMethodRedirection(method, HasValue_0);
            field = type.GetField("NullVector3", flag);
            app.RegisterCLRFieldGetter(field, get_NullVector3_0);
        }
        /// <summary>
        /// NullVector3 is static, so the ref object instance is ignored and the Vector3 is returned
        /// boxed.
        /// </summary>
        static object get_NullVector3_0(ref object o)
        {
            return ClassBaseUtils.NullVector3;
        }
        static Runtime.Stack.StackObject* HasValue_0(Runtime.Intepreter.ILIntepreter __intp, Runtime.Stack.StackObject* __esp, System.Collections.Generic.IList<object> __mStack, ILRuntime.CLR.Method.CLRMethod __method, bool isNewObj)
        {
            Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            Runtime.Stack.StackObject* ptr_of_this_method;
            // HasValue is static, so the only slot is the Vector3 argument, and the return
            // position replaces it.
            Runtime.Stack.StackObject* __ret = ILRuntime.Runtime.Intepreter.ILIntepreter.Minus(__esp, 1);
            ptr_of_this_method = ILRuntime.Runtime.Intepreter.ILIntepreter.Minus(__esp, 1);
            Vector3 @v = (Vector3)ILRuntime.CLR.Utils.Extensions.CheckCLRTypes(typeof(Vector3), ILRuntime.Runtime.Stack.StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            __intp.Free(ptr_of_this_method);
            var result_of_this_method = ClassBaseUtils.HasValue(@v);
            // Booleans travel on the interpreter stack as Integer slots, with true as Value 1 and
            // false as 0; returning __ret + 1 marks one result pushed in place of the argument.
            __ret->ObjectType = ILRuntime.Runtime.Stack.ObjectTypes.Integer;
            __ret->Value = result_of_this_method ? 1 : 0;
            return __ret + 1;
        }
    }
}
