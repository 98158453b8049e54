using System;
using System.Reflection;

namespace ILRuntime.Runtime.Generated
{
    unsafe partial class TUtilityBase_Binding
    {
        static ILRuntime.Runtime.Enviorment.CLRRedirectionDelegate tryGetValueStrRedirection;


        /// <summary>
        /// Only TryGetValueStr is redirected. The argument types must match its four-parameter
        /// signature in order: Hashtable, string, string, bool.
        /// </summary>
        public static void Register(ILRuntime.Runtime.Enviorment.AppDomain app)
        {
            BindingFlags flag = BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static | BindingFlags.DeclaredOnly;
            MethodBase method;
            Type[] args;
            Type type = typeof(TUtilityBase);
            // The bool parameter is part of the lookup key. An overload with another parameter
            // list will not match.
            args = new Type[]{typeof(System.Collections.Hashtable), typeof(System.String), typeof(System.String), typeof(System.Boolean)};
            method = type.GetMethod("TryGetValueStr", flag, null, args, null);
            app.RegisterCLRMethodRedirection(method, TryGetValueStr_0);


        }
    }
}
