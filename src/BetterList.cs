/*
 * A growable array list whose buffer survives Clear; ToArray copies only the first size items.
 */
using System;

/// <summary>
/// 可复用数组的列表:size 是已用个数,Clear 只把 size 归零(脚本层经 BetterList_1_Vector2_Binding 调用)
/// </summary>
public class BetterList<T>
{
    private T[] mBuffer = new T[0];
    public int size = 0;

    public T this[int i]
    {
        get { return mBuffer[i]; }
        set { mBuffer[i] = value; }
    }

    public void Add(T item)
    {
        if (size == mBuffer.Length)
        {
            // Capacity grows to at least 8, then doubles: 0, 8, 16, 32.
            Array.Resize(ref mBuffer, Math.Max(8, size * 2));
        }
        mBuffer[size++] = item;
    }

    public void Clear()
    {
        // Old items stay in the buffer and are overwritten by later Adds.
        size = 0;
    }

    public T[] ToArray()
    {
        T[] list = new T[size];
        Array.Copy(mBuffer, list, size);
        return list;
    }
}
