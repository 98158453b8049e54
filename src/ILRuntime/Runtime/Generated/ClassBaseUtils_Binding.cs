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
        /// Exposes the HasValue check and the NullVector3 field to interpreted scripts; the
        /// HasValue redirect method lives in another part of this partial class.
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
            // Only a getter is registered, so scripts can read NullVector3 but cannot assign it
            // through this binding.
            field = type.GetField("NullVector3", flag);
            app.RegisterCLRFieldGetter(field, get_NullVector3_0);
        }
        /// <summary>
        /// The field is static, so the instance argument is ignored.
        /// </summary>
        static object get_NullVector3_0(ref object o)
        {
            return ClassBaseUtils.NullVector3;
        }
    }
}
