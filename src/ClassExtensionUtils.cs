/*
 * Stateless extension helpers: scaled integer-to-float conversions, parsing strings into ints and
 * colours, a stable in-place sort, bit tests, and conversions between Unity transform spaces. Each
 * method stands alone and keeps nothing between calls.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 基础类型和引擎类型的扩展方法
/// </summary>
public static class ClassExtensionUtils
{
    /// <summary>
    /// 万分比转小数:2500 -> 0.25
    /// </summary>
    public static float ToFloat_10000(this int v)
    {
        return v / 10000f;
    }

    /// <summary>
    /// 百分比转小数:25 -> 0.25
    /// </summary>
    public static float ToFloat_100(this int v)
    {
        return v / 100f;
    }

    /// <summary>
    /// 毫秒转秒
    /// </summary>
    public static int ToInt_1000(this long ms)
    {
        // Integer division truncates toward zero: 1999 ms gives 1, and -1500 ms gives -1.
        return (int)(ms / 1000);
    }

    /// <summary>
    /// 比例转百分数文本:0.256 按 "f1" -> "25.6"
    /// </summary>
    public static string ToString_100(this float v, string format)
    {
        return (v * 100).ToString(format);
    }

    /// <summary>
    /// 不是整数时为0
    /// </summary>
    public static int ToInt(string s)
    {
        int v;
        // When parsing fails, TryParse leaves v at 0, so "12a", "" and null all return 0.
        int.TryParse(s, out v);
        return v;
    }

    public static int LastValue(this int[] array)
    {
        // An empty array throws IndexOutOfRangeException.
        return array[array.Length - 1];
    }

    /// <summary>
    /// "2|3" -> {2,3};空段跳过,空串得到空数组
    /// </summary>
    public static int[] SplitToIntArray(this string s, char separator)
    {
        // RemoveEmptyEntries turns "2||3|" into {2,3}; int.Parse still throws FormatException on a
        // part such as "a".
        string[] parts = s.Split(new char[] { separator }, StringSplitOptions.RemoveEmptyEntries);
        int[] a = new int[parts.Length];
        for (int i = 0; i < parts.Length; i++)
        {
            a[i] = int.Parse(parts[i]);
        }
        return a;
    }

    /// <summary>
    /// 十六进制 RRGGBB 或 RRGGBBAA(可带#)转颜色
    /// </summary>
    public static Color Switch16ToColor(this string hex)
    {
        hex = hex.TrimStart('#');
        // Alpha is read only when at least 8 hex digits remain after trimming '#': "FF8000" gives
        // alpha 1, and "FF800080" gives 128/255, about 0.5.
        float a = hex.Length >= 8 ? Convert.ToInt32(hex.Substring(6, 2), 16) / 255f : 1f;
        return new Color(Convert.ToInt32(hex.Substring(0, 2), 16) / 255f, Convert.ToInt32(hex.Substring(2, 2), 16) / 255f,
            Convert.ToInt32(hex.Substring(4, 2), 16) / 255f, a);
    }

    /// <summary>
    /// 稳定排序(插入排序),相等的元素保持原顺序
    /// </summary>
    public static void SortStable<T>(this List<T> list, Comparison<T> comparison)
    {
        for (int i = 1; i < list.Count; i++)
        {
            T cur = list[i];
            int j = i - 1;
            // The strict > never moves an item past an equal one, which keeps the sort stable; the
            // worst case takes O(n²) comparisons.
            while (j >= 0 && comparison(list[j], cur) > 0)
            {
                list[j + 1] = list[j];
                j--;
            }
            list[j + 1] = cur;
        }
    }

    /// <summary>
    /// 第 layer 位是否为1
    /// </summary>
    public static bool IsTrueInLayer(this long v, int layer)
    {
        // Layer 0 is the lowest bit: for v = 5 (binary 101), layers 0 and 2 are true and layer 1
        // is false. C# takes a long shift count modulo 64.
        return ((v >> layer) & 1L) == 1L;
    }

    public static bool IsTrueInLayer(this TBigInteger v, int layer)
    {
        return v.IsTrueInLayer(layer);
    }

    /// <summary>
    /// self 的位置换算到 other 的父节点坐标下
    /// </summary>
    public static Vector2 SwitchToSameFatherTransPos(this RectTransform self, RectTransform other)
    {
        // Only x and y survive the implicit Vector3-to-Vector2 conversion. If other has no parent,
        // this throws NullReferenceException.
        return other.parent.InverseTransformPoint(self.position);
    }

    /// <summary>
    /// from 的位置换算到 target 的父节点坐标下,赋给 target.localPosition 即与 from 重合
    /// </summary>
    public static Vector3 GetRelativeLocalPos(this Transform from, Transform target)
    {
        return target.parent.InverseTransformPoint(from.position);
    }

    /// <summary>
    /// 在2D平面内把节点的x轴转向 dir
    /// </summary>
    public static void RotIn2D(this Transform trans, Vector3 dir)
    {
        // Atan2(y, x) gives radians in (-π, π] from the +x axis, so (0,1) gives 90 degrees and
        // (-1,0) gives 180. Any x or y rotation is reset to 0.
        float angle = (float)(Math.Atan2(dir.y, dir.x) * 180 / Math.PI);
        trans.localEulerAngles = new Vector3(0, 0, angle);
    }

    public static void SetVisible(this Image image, bool visible)
    {
        image.enabled = visible;
    }

    /// <summary>
    /// 按图片原始尺寸设置大小;resetScale 时缩放复位为1
    /// </summary>
    public static void SetNativeAutoSize(this Image image, bool resetScale = true)
    {
        image.SetNativeSize();
        if (resetScale)
        {
            // SetNativeSize changes only the size, so a scale left from earlier would otherwise
            // multiply the native size.
            image.transform.localScale = Vector3.one;
        }
    }

    /// <summary>
    /// 直接停在移动动画的终点
    /// </summary>
    public static void SetToMoveEndValue(this DOTweenAnimation animation)
    {
        // Uses endValueV3 as a local position whatever the tween's type, and does not stop or
        // complete the tween.
        animation.transform.localPosition = animation.endValueV3;
    }
}
