/*
 * Exposes TextureButton to interpreted code. SetEnable(bool) is redirected to a native stub, and
 * four public fields (three UI Text and one Image) get getter and setter delegates so scripts read
 * and write them without reflection. Register wires every delegate into the app domain and must
 * run before script code touches these members.
 */
using System;
using System.Reflection;

namespace ILRuntime.Runtime.Generated
{
    unsafe partial class TextureButton_Binding
    {
        static ILRuntime.Runtime.Enviorment.CLRRedirectionDelegate setEnableRedirection;

        static ILRuntime.Runtime.Enviorment.CLRFieldGetterDelegate textDisableGetter;
        static ILRuntime.Runtime.Enviorment.CLRFieldSetterDelegate textDisableSetter;
        static ILRuntime.Runtime.Enviorment.CLRFieldGetterDelegate textEnableGetter;
        static ILRuntime.Runtime.Enviorment.CLRFieldSetterDelegate textEnableSetter;
        static ILRuntime.Runtime.Enviorment.CLRFieldGetterDelegate enableGetter;
        static ILRuntime.Runtime.Enviorment.CLRFieldSetterDelegate enableSetter;
        static ILRuntime.Runtime.Enviorment.CLRFieldGetterDelegate textGetter;
        static ILRuntime.Runtime.Enviorment.CLRFieldSetterDelegate textSetter;


        public static void Register(ILRuntime.Runtime.Enviorment.AppDomain app)
        {
            BindingFlags flag = BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static | BindingFlags.DeclaredOnly;
            MethodBase method;
            FieldInfo field;
            Type[] args;
            Type type = typeof(TextureButton);
            args = new Type[]{typeof(System.Boolean)};
            method = type.GetMethod("SetEnable", flag, null, args, null);
            app.RegisterCLRMethodRedirection(method, SetEnable_0);

            // GetField uses the same flags, so each of the four fields must be public and declared
            // on TextureButton itself rather than inherited.
            field = type.GetField("TextDisable", flag);
            app.RegisterCLRFieldGetter(field, get_TextDisable_0);
            app.RegisterCLRFieldSetter(field, set_TextDisable_0);
            field = type.GetField("TextEnable", flag);
            app.RegisterCLRFieldGetter(field, get_TextEnable_1);
            app.RegisterCLRFieldSetter(field, set_TextEnable_1);
            field = type.GetField("Enable", flag);
            app.RegisterCLRFieldGetter(field, get_Enable_2);
            app.RegisterCLRFieldSetter(field, set_Enable_2);
            field = type.GetField("Text", flag);
            app.RegisterCLRFieldGetter(field, get_Text_3);
            app.RegisterCLRFieldSetter(field, set_Text_3);


        }



        /// <summary>
        /// Field getters receive the instance boxed as object and return the field value as object.
        /// A null o fails with NullReferenceException when the field is read.
        /// </summary>
        static object get_TextDisable_0(ref object o)
        {
            return ((TextureButton)o).TextDisable;
        }
        /// <summary>
        /// Setters cast v to the field's declared type, so a value of any other type throws
        /// InvalidCastException, while null clears the field.
        /// </summary>
        static void set_TextDisable_0(ref object o, object v)
        {
            ((TextureButton)o).TextDisable = (UnityEngine.UI.Text)v;
        }

        static object get_TextEnable_1(ref object o)
        {
            return ((TextureButton)o).TextEnable;
        }
        static void set_TextEnable_1(ref object o, object v)
        {
            ((TextureButton)o).TextEnable = (UnityEngine.UI.Text)v;
        }

        static object get_Enable_2(ref object o)
        {
            return ((TextureButton)o).Enable;
        }
        /// <summary>
        /// Enable is the one Image field; the other three hold Text, so this setter's cast differs
        /// from theirs.
        /// </summary>
        static void set_Enable_2(ref object o, object v)
        {
            ((TextureButton)o).Enable = (UnityEngine.UI.Image)v;
        }

        static object get_Text_3(ref object o)
        {
            return ((TextureButton)o).Text;
        }
        static void set_Text_3(ref object o, object v)
        {
            ((TextureButton)o).Text = (UnityEngine.UI.Text)v;
        }


        static ILRuntime.Runtime.Stack.StackObject* SetEnable_0(ILRuntime.Runtime.Intepreter.ILIntepreter __intp, ILRuntime.Runtime.Stack.StackObject* __esp, System.Collections.Generic.IList<object> __mStack, ILRuntime.CLR.Method.CLRMethod __method, bool isNewObj)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            ILRuntime.Runtime.Stack.StackObject* ptr_of_this_method;
            // For an instance method the instance is pushed before its argument. The button is at
            // __esp - 2 and the bool at __esp - 1, and the return pointer starts at the instance
            // slot.
            ILRuntime.Runtime.Stack.StackObject* __ret = ILRuntime.Runtime.Intepreter.ILIntepreter.Minus(__esp, 2);

            ptr_of_this_method = ILRuntime.Runtime.Intepreter.ILIntepreter.Minus(__esp, 1);
            // The bool lives unboxed in Value, so no Free is needed for it. Only a stored 1 reads
            // as true.
            System.Boolean @enable = ptr_of_this_method->Value == 1;

            ptr_of_this_method = ILRuntime.Runtime.Intepreter.ILIntepreter.Minus(__esp, 2);
            TextureButton instance_of_this_method = (TextureButton)ILRuntime.CLR.Utils.Extensions.CheckCLRTypes(typeof(TextureButton), ILRuntime.Runtime.Stack.StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            __intp.Free(ptr_of_this_method);

            instance_of_this_method.SetEnable(@enable);

            // SetEnable returns void, so returning __ret pops both the argument slot and the
            // instance slot.
            return __ret;
        }

    }
}
