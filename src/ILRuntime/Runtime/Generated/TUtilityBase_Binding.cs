/*
 * Lets interpreted code call the static TUtilityBase.TryGetValueStr as a native call. Register
 * finds the exact four-parameter overload by reflection and gives TryGetValueStr_0 to the app
 * domain. The domain then calls that stub with the interpreter's evaluation stack instead of
 * invoking the method by reflection. Register must run against the domain before script code calls
 * the method.
 */
using System;
using System.Reflection;

namespace ILRuntime.Runtime.Generated
{
    unsafe partial class TUtilityBase_Binding
    {
        static ILRuntime.Runtime.Enviorment.CLRRedirectionDelegate tryGetValueStrRedirection;


        public static void Register(ILRuntime.Runtime.Enviorment.AppDomain app)
        {
            BindingFlags flag = BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static | BindingFlags.DeclaredOnly;
            MethodBase method;
            Type[] args;
            Type type = typeof(TUtilityBase);
            args = new Type[]{typeof(System.Collections.Hashtable), typeof(System.String), typeof(System.String), typeof(System.Boolean)};
            // The parameter type array must match the declaration exactly (Hashtable, string,
            // string, bool). DeclaredOnly limits the search to members declared on TUtilityBase
            // itself.
            method = type.GetMethod("TryGetValueStr", flag, null, args, null);
            app.RegisterCLRMethodRedirection(method, TryGetValueStr_0);


        }
        static ILRuntime.Runtime.Stack.StackObject* TryGetValueStr_0(ILRuntime.Runtime.Intepreter.ILIntepreter __intp, ILRuntime.Runtime.Stack.StackObject* __esp, System.Collections.Generic.IList<object> __mStack, ILRuntime.CLR.Method.CLRMethod __method, bool isNewObj)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            ILRuntime.Runtime.Stack.StackObject* ptr_of_this_method;
            // Arguments sit on the stack in declaration order, so with four arguments the table is
            // at __esp - 4 and isLog is at __esp - 1. The result is later written over the table's
            // slot.
            ILRuntime.Runtime.Stack.StackObject* __ret = ILRuntime.Runtime.Intepreter.ILIntepreter.Minus(__esp, 4);

            ptr_of_this_method = ILRuntime.Runtime.Intepreter.ILIntepreter.Minus(__esp, 1);
            // Booleans are held unboxed in the slot's Value, so nothing is freed here. Only a
            // stored 1 reads as true.
            System.Boolean @isLog = ptr_of_this_method->Value == 1;

            ptr_of_this_method = ILRuntime.Runtime.Intepreter.ILIntepreter.Minus(__esp, 2);
            System.String @defaultValue = (System.String)ILRuntime.CLR.Utils.Extensions.CheckCLRTypes(typeof(System.String), ILRuntime.Runtime.Stack.StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            // Free releases the slot's reference into __mStack once the managed value has been
            // read out.
            __intp.Free(ptr_of_this_method);

            ptr_of_this_method = ILRuntime.Runtime.Intepreter.ILIntepreter.Minus(__esp, 3);
            System.String @key = (System.String)ILRuntime.CLR.Utils.Extensions.CheckCLRTypes(typeof(System.String), ILRuntime.Runtime.Stack.StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            __intp.Free(ptr_of_this_method);

            ptr_of_this_method = ILRuntime.Runtime.Intepreter.ILIntepreter.Minus(__esp, 4);
            System.Collections.Hashtable @table = (System.Collections.Hashtable)ILRuntime.CLR.Utils.Extensions.CheckCLRTypes(typeof(System.Collections.Hashtable), ILRuntime.Runtime.Stack.StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            __intp.Free(ptr_of_this_method);


            var result_of_this_method = TUtilityBase.TryGetValueStr(@table, @key, @defaultValue, @isLog);

            // All four slots were read and freed first because the result overwrites the first
            // one. The returned pointer sits just above it, so four slots are popped and one is
            // pushed.
            return ILRuntime.Runtime.Intepreter.ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }

    }
}
