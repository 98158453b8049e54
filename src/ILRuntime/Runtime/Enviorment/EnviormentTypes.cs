/*
 * Delegate signatures and small types for the runtime environment. They cover array and
 * default-instance factories, field getters and setters, and clone callbacks, all typed on object.
 * An interface exposes the interpreted instance behind an adaptor, and a record holds type sizes.
 */
namespace ILRuntime.Runtime.Enviorment
{
    public delegate object CLRCreateArrayInstanceDelegate(int size);

    public delegate object CLRCreateDefaultInstanceDelegate();

    /// <summary>
    /// Because target is passed by ref, the callee can assign a new object to the caller's
    /// variable, not only read through it.
    /// </summary>
    public delegate object CLRFieldGetterDelegate(ref object target);

    public delegate void CLRFieldSetterDelegate(ref object target, object value);

    public delegate object CLRMemberwiseCloneDelegate(ref object target);

    public interface CrossBindingAdaptorType
    {
        ILRuntime.Runtime.Intepreter.ILTypeInstance ILInstance { get; }
    }

    public struct TypeSizeInfo
    {
        public ILRuntime.CLR.TypeSystem.ILType Type;
        public int StaticFieldSize;
        public int MethodBodySize;
        public int TotalSize;
    }
}
