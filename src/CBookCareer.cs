/*
 * Holds a career book record. Serialize fills species, career sort, display flags and picture
 * strings from a binary stream. GetKey composes the lookup number for a species and career sort
 * pair. GetPicTopPos returns a vertical picture offset from a constant table chosen by model
 * position.
 */
using System.IO;
using UnityEngine;

public class CBookCareer : DescObject
{
    private static ICBookCareerFetcher mFetcher;
    public CBookCareer()
    {
    }

    public static ICBookCareerFetcher Fetcher
    {
        get
        {
            return mFetcher;
        }
        set
        {
            mFetcher = value;
        }
    }
    /// <summary>
    /// 种族
    /// </summary>
    public int Species
    {
        get;
        private set;
    }
    /// <summary>
    /// 职业分类
    /// </summary>
    public int CareerSort
    {
        get;
        private set;
    }
    /// <summary>
    /// 图片
    /// </summary>
    public string Pic
    {
        get;
        private set;
    }
    /// <summary>
    /// 头像
    /// </summary>
    public string Head
    {
        get;
        private set;
    }
    /// <summary>
    /// 是否显示
    /// </summary>
    public bool IsDisplay
    {
        get;
        private set;
    }
	/// <summary>
	/// 需求的物种等级
	/// </summary>
	public int SpellLevel
	{
		get;
		private set;
	}
    /// <summary>
    /// 图的大小
    /// </summary>
    public int PicSize
    {
        get;
        private set;
    }
    /// <summary>
    /// 头像外框
    /// </summary>
    public string HeadFrame
    {
        get;
        private set;
    }
    /// <summary>
    /// 物种颜色
    /// </summary>
    public string SpeciesColor
    {
        get;
        private set;
    } 

    /// <summary>
    /// Stream order: Species and SpellLevel as bytes, IsDisplay as a boolean, CareerSort and
    /// PicSize as Int16, then four UTF strings.
    /// </summary>
    public override void Serialize(BinaryReader ios)
    {
        base.Serialize(ios);
        Species = ios.ReadByte();
		SpellLevel = ios.ReadByte();
        IsDisplay = ios.ReadBoolean();
        CareerSort = ios.ReadInt16();
        PicSize = ios.ReadInt16();
        Pic = NetUtils.ReadUTF(ios);
        Head = NetUtils.ReadUTF(ios);
        HeadFrame = NetUtils.ReadUTF(ios);
        SpeciesColor = NetUtils.ReadUTF(ios);
    }

    /// <summary>
    /// 通过物种和职业分类得到Key
    /// </summary>
    /// <returns></returns>
    public static int GetKey(int species, int careerSort)
    {
        // Example: species 2 and career sort 15 give 2015. Keys stay distinct only while
        // careerSort is between 0 and 999.
        return species * 1000 + careerSort;
    }

    /// <summary>
    /// 返回图片上部的位置
    /// </summary>
    public int GetPicTopPos(SpellEffect.ModelPosEnum posEnum)
    {
        // hasCandyWeizengjia is set to 0 and never changed here, so the element read is index 0.
        int hasCandyWeizengjia = 0;
        
        int[] array = null;
        // Middle and top select their own tables; every other position falls through to the bottom
        // table.
        if (posEnum == SpellEffect.ModelPosEnum.Middle)
        {
            array = GameConstUtils.array_pic_middle;
        }
        else if (posEnum == SpellEffect.ModelPosEnum.top)
        {
            array = GameConstUtils.array_pic_top;
        }
        else
        {
            array = GameConstUtils.array_pic_bottom;
        }
        if (array.Length > hasCandyWeizengjia)
        {
            return array[hasCandyWeizengjia];

        }
        else
        {
            return array[0];
        }
    }
}
