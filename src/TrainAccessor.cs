/*
 * Holds the player's training and work state and parses its binary form. ReadFromWork fills the
 * total work time, the unlock mask per work sort and the active works. For each work, the caller
 * reads the index before PlayerWorkElem reads the rest. The query methods then combine this state
 * with the CTrain and CWork config fetchers and, through PlayerPrefsBridge.Instance, the hero
 * inventory.
 */
using System;
using System.IO;
using System.Collections.Generic;

public class PlayerTrainElem
{
	public CTrain CTrain;
	public int CurExp;
	public bool IsUnlock;

	public PlayerTrainElem(CTrain train,int exp)
	{
		this.CTrain = train;
		this.CurExp = exp;
	}

	public PlayerTrainElem()
	{
	}

	public void ReadFrom(BinaryReader ios)
	{
		// Reads the training kind and level as bytes and resolves them to one CTrain config, then
		// reads the experience as Int16. IsUnlock is not touched.
		CTrain.TrainEnum type = (CTrain.TrainEnum)ios.ReadByte();
		int level = ios.ReadByte();
        CTrain = CTrain.Fetcher.GetCTrainNoCopy(type, level);
        this.CurExp = ios.ReadInt16();
	}
}

/// <summary>
/// 玩家工作单个条目
/// </summary>
public class PlayerWorkElem
{
    /// <summary>
    /// The work idx.工作Idx
    /// </summary>
    public int WorkIdx;
    /// <summary>
    /// 开始时间(只能大量使用toLong 不然过程中有次为0);
    /// </summary>
    public long StartTime;
    /// <summary>
    /// 英雄列表
    /// </summary>
    public List<int> HeroList = new List<int>();



    public PlayerWorkElem()
    {

    }



    /// <summary>
    /// The caller has already read workIdx from the stream; this reads StartTime as Int64, then a
    /// byte-counted list of Int32 hero entries.
    /// </summary>
    public void ReadFrom(int workIdx, BinaryReader ios)
    {
       this.WorkIdx = workIdx;
       this.StartTime = ios.ReadInt64();
       this.HeroList = NetUtils.ReadListSizeByte(ios, IntSizeEnum.Int32);
    }

    /// <summary>
    /// 用于显示工作英雄需求
    /// </summary>
    /// <returns></returns>
    public Dictionary<int, int> GetCareerNumMap()
    {
        Dictionary<int, int> careerNumMap = new Dictionary<int, int>();
        for (int i = 0, iMax = this.HeroList.Count; i < iMax; i++)
        {
            // HeroList values are used as inventory positions; positions with no hero are skipped.
            HeroItem hero = PlayerPrefsBridge.Instance.GetHeroByPosInInventoryNoCopy(this.HeroList[i]);
            if (hero == null)
            {
                continue;
            }
            int currentCareer = hero.GetCurCareerType();
            int num = 0;
            // Counts heroes per current career. Example: careers 3, 3 and 5 give {3: 2, 5: 1}.
            if (careerNumMap.TryGetValue(currentCareer, out num))
            {
                careerNumMap[currentCareer] = num + 1;
            }
            else
            {
                careerNumMap[currentCareer] = 1;
            }
        }
        return careerNumMap;
    }
}

public class TrainAccessor
{

	public bool IsWorkInited = false;

    //累计工作时间
    public long TotalWorkTime = 0;

    public bool IsTrainInit = false;
	//巫术记录初始化
	public bool isSpellBookRecoverInit = false;


	/// <summary>
	/// 当前已经解锁的子项
	/// </summary>
	public Dictionary<int, long> WorkUnlock = new Dictionary<int, long>();

	/// <summary>
	/// 工作列表
	/// </summary>
	public Dictionary<int, PlayerWorkElem> WorkMap = new Dictionary<int, PlayerWorkElem>();

	/// <summary>
	/// 修炼列表
	/// </summary>
	public Dictionary<CTrain.TrainEnum, PlayerTrainElem> TrainLevelMap = new Dictionary<CTrain.TrainEnum, PlayerTrainElem>();

	//巫术恢复列表
	public SpellBookRecover SpellBookRecover = new SpellBookRecover();


    public List<PlayerTrainElem> GetTrainLevelMap()
    {
        // Yields one result per CTrain config entry. The player's element is used when
        // TrainLevelMap has that training kind; otherwise a new element with 0 experience is
        // created and is not stored in the map.
        List<CTrain> cTrainList = new List<CTrain>(CTrain.Fetcher.GetCTrainAllNoCopy().Values);
        List<PlayerTrainElem> resultList = new List<PlayerTrainElem>();
        PlayerTrainElem tPlayerTrainElem = null;
        for (int i = 0; i < cTrainList.Count; i++)
        {
            if (this.TrainLevelMap.ContainsKey(cTrainList[i].Type))
            {
                resultList.Add(TrainLevelMap[cTrainList[i].Type]);
            }
            else
            {
                tPlayerTrainElem = new PlayerTrainElem(cTrainList[i],0);
                resultList.Add(tPlayerTrainElem);
            }
        }
        return resultList;
    }


    public bool IsHaveWorkFinish()
    {
        foreach (var item in this.WorkMap)
        {
            CWork tCWork = CWork.Fetcher.GetCWorkNoCopy(item.Value.WorkIdx);
            if (tCWork != null)
            {
                // A work counts as finished once the current millisecond timestamp passes
                // StartTime + Time. Example: StartTime 1000 and Time 500 finish after 1500. Works
                // with no config are skipped, and an empty WorkMap returns false.
                if (AppTimer.CurTimeStampMsSecond > (item.Value.StartTime + tCWork.Time))
                {
                    return true;
                }
            }
        }
        return false;
    }

	/// <summary>
	/// 判断当前层是否已解锁
	/// </summary>
    /// <param name="workSort">Work.sort.</param>
    /// <param name="groupSort">Group.sort.</param>
    /// <returns></returns>
	public bool IsWorkGroupUnLock(int workSort, int groupSort)
	{
		long unLockLayer = 0;
        // A work sort with no unlock entry counts as locked.
        if (!this.WorkUnlock.TryGetValue(workSort, out unLockLayer))
        {
            return false;
        }
        // The stored long is wrapped in TBigInteger so that groupSort can be checked as a layer of
        // the mask.
        TBigInteger num = new TBigInteger(unLockLayer);
        return num.IsTrueInLayer(groupSort);
	}


	public void ReadFromWork(BinaryReader ios)
	{
		this.TotalWorkTime = ios.ReadInt64();
		
		// Rebuilt from a byte count of pairs. C# evaluates arguments left to right, so the byte
		// key is read before the Int64 mask, matching the stream. A repeated key throws
		// ArgumentException.
		WorkUnlock = new Dictionary<int, long>();
		{
			int count = ios.ReadByte();
			for (int i = 0; i < count; i++)
			{
				WorkUnlock.Add(ios.ReadByte(), ios.ReadInt64());
			}
		}
		
		WorkMap = new Dictionary<int, PlayerWorkElem>();
        {
            int count = ios.ReadByte();
            for (int i = 0; i < count; i++)
            {
                PlayerWorkElem tPlayerWorkElem = new PlayerWorkElem();
                // The work index is read before the element's own fields and also serves as the
                // map key.
                int workIdx = ios.ReadInt32();
                tPlayerWorkElem.ReadFrom(workIdx, ios);
                WorkMap.Add(workIdx, tPlayerWorkElem);
            }
        }
	}
	
}
