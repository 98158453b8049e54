// Plain stand-in of ILRuntime's AppDomain for the .NET build: no scripts are loaded or interpreted here.
// It records what the generated bindings register (method redirections, field getters/setters, default
// instance makers) and can run a recorded redirection on a fresh interpreter stack, as a script call would.
using System;
using System.Collections.Generic;
using System.Reflection;
using ILRuntime.CLR.Method;
using ILRuntime.CLR.Utils;
using ILRuntime.Runtime.Intepreter;
using ILRuntime.Runtime.Stack;

namespace ILRuntime.Runtime.Enviorment
{
    public unsafe delegate StackObject* CLRRedirectionDelegate(ILIntepreter intp, StackObject* esp, IList<object> mStack, CLRMethod method, bool isNewObj);

    public unsafe class AppDomain
    {
        Dictionary<MethodBase, CLRRedirectionDelegate> mRedirectMap = new Dictionary<MethodBase, CLRRedirectionDelegate>();
        Dictionary<FieldInfo, CLRFieldGetterDelegate> mFieldGetterMap = new Dictionary<FieldInfo, CLRFieldGetterDelegate>();
        Dictionary<FieldInfo, CLRFieldSetterDelegate> mFieldSetterMap = new Dictionary<FieldInfo, CLRFieldSetterDelegate>();
        Dictionary<Type, CLRCreateDefaultInstanceDelegate> mCreateDefaultInstanceMap = new Dictionary<Type, CLRCreateDefaultInstanceDelegate>();

        // A binding whose member lookup found nothing passes null: that throws (ArgumentNullException).
        public void RegisterCLRMethodRedirection(MethodBase mi, CLRRedirectionDelegate func)
        {
            mRedirectMap[mi] = func;
        }

        public void RegisterCLRFieldGetter(FieldInfo f, CLRFieldGetterDelegate getter)
        {
            mFieldGetterMap[f] = getter;
        }

        public void RegisterCLRFieldSetter(FieldInfo f, CLRFieldSetterDelegate setter)
        {
            mFieldSetterMap[f] = setter;
        }

        public void RegisterCLRCreateDefaultInstance(Type t, CLRCreateDefaultInstanceDelegate creator)
        {
            mCreateDefaultInstanceMap[t] = creator;
        }

        // Runs the redirection registered for method: pushes instance (not for static methods and
        // constructors) and then p, calls it, and returns what it left on the stack, converted to the
        // method's return type; null when it left nothing. Throws KeyNotFoundException when none is registered.
        public object Invoke(MethodBase method, object instance, params object[] p)
        {
            CLRRedirectionDelegate func = mRedirectMap[method];
            bool isNewObj = method is ConstructorInfo;
            ILIntepreter intp = new ILIntepreter(this);
            IList<object> mStack = intp.ManagedStack;
            StackObject* stack = stackalloc StackObject[p.Length + 2];
            StackObject* esp = stack;
            if (!method.IsStatic && !isNewObj) esp = ILIntepreter.PushObject(esp, mStack, instance);
            for (int i = 0; i < p.Length; i++) esp = ILIntepreter.PushObject(esp, mStack, p[i]);

            StackObject* ret = func(intp, esp, mStack, null, isNewObj);
            if (ret == stack) return null;
            object result = StackObject.ToObject(stack, this, mStack);
            intp.Free(stack);
            MethodInfo mi = method as MethodInfo;
            return mi != null ? mi.ReturnType.CheckCLRTypes(result) : result;
        }

        // The field accessors a script would reach through the registered getter/setter.
        public object GetFieldValue(FieldInfo f, object target)
        {
            return mFieldGetterMap[f](ref target);
        }

        public void SetFieldValue(FieldInfo f, object target, object value)
        {
            mFieldSetterMap[f](ref target, value);
        }

        public object CreateDefaultInstance(Type t)
        {
            return mCreateDefaultInstanceMap[t]();
        }
    }
}
