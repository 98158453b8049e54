/*
 * Checks the generated ILRuntime binding classes against a fresh AppDomain: it finds them in the
 * game assembly by namespace and name suffix, calls each one's static Register on the same domain,
 * then invokes bound methods through the domain and compares the results with the expected values.
 */
using System;
using System.Linq;
using System.Reflection;
using Xunit;

// J37: the generated bindings register their redirections into an AppDomain (a lookup that finds nothing
// throws), and a call goes through one.
public class ILRuntimeBindingTests
{
    [Fact]
    public void EveryBindingRegistersAndARedirectionCallsTheBoundMember()
    {
        ILRuntime.Runtime.Enviorment.AppDomain app = new ILRuntime.Runtime.Enviorment.AppDomain();
        Type[] bindings = typeof(TUtils).Assembly.GetTypes()
            .Where(t => t.Namespace == "ILRuntime.Runtime.Generated" && t.Name.EndsWith("_Binding")).ToArray();
        // The count pins the set the filter finds; adding or removing a binding class changes it.
        Assert.Equal(15, bindings.Length);
        foreach (Type binding in bindings)
            binding.GetMethod("Register", BindingFlags.Public | BindingFlags.Static).Invoke(null, new object[] { app });

        Assert.Equal(TUtils.MDEncode("abc"), app.Invoke(typeof(TUtils).GetMethod("MDEncode"), null, "abc"));

        UnityEngine.Vector3 unset = ClassBaseUtils.NullVector3;
        MethodInfo hasValue = typeof(ClassBaseUtils).GetMethod("HasValue");
        // NullVector3 marks an unset vector, so HasValue is false for it but true for
        // Vector3.zero.
        Assert.Equal(false, app.Invoke(hasValue, null, unset));
        Assert.Equal(true, app.Invoke(hasValue, null, UnityEngine.Vector3.zero));
    }
}
