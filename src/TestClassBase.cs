/*
 * Abstract base with one required method and two overridable members: Value returns 0 by default
 * and TestVirtual logs its argument.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

/// <summary>
/// 抽象 类(基类)
/// </summary>
public abstract class TestClassBase
{
    public abstract void TestAbstract(int gg);//这个方法 由子类实现

    public virtual int Value
    {
        get
        {
            return 0;
        }
    }

    public virtual void TestVirtual(string str)
    {
        Debug.Log("!! TestClassBase.TestVirtual, str = " + str);
    }
}
