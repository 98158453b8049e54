/*
 * Serializable records for purchase, work and train state, plus thin AQPreferences subclasses that
 * expose the stored mData as typed objects. PlayerWorkElem and PlayerTrainElem are built from
 * config by Fetch, which returns null for an unknown id, and DeepCopy copies their fields from
 * source to target. Each Prefs class sets mData to null in ReleaseData, and four of them offer a
 * static Instance set by CreateInstance.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// The money record is keyed by currency unit and stays null until assigned.
/// </summary>
[Serializable]
public class PlayerPurchasePrefs
{
    public Dictionary<CPurchase.MoneyUnit, long> MoneyRecord
    {
        get;
        set;
    }
}

[Serializable]
public class PlayerWorkElem
{
    /// <summary>
    /// Returns null when workId is not in the config; otherwise the start time is the current
    /// AppTimer.CurTimeStamp.
    /// </summary>
    public static PlayerWorkElem Fetch(int workId)
    {
		CWork cWork = CWork.Fetcher.GetCWorkByNoCopy(workId);
        if (cWork != null)
        {
            PlayerWorkElem newElem = new PlayerWorkElem();
            newElem.cWork = cWork;
            newElem.StartTime = AppTimer.CurTimeStamp;
            return newElem;
        }
        return null;
    }

    /// <summary>
    /// Copies both fields from source onto an existing target.
    /// </summary>
    public static void DeepCopy(PlayerWorkElem target, PlayerWorkElem source)
    {
        target.cWork = source.cWork;
        target.StartTime = source.StartTime;
    }

    public CWork cWork
    {
        get;
        set;
    }

    //开始工作的时间戳
    public long StartTime
    {
        get;
        set;
    }
}

[Serializable]
public class PlayerTrainElem
{
    //获取3条事件
    public static List<CTrain> FetchEventList(int level , ref List<CTrain> vocationArr , ref List<CTrain> nobelArr , ref List<CTrain> legionArr)
    {
        List<CTrain> retList = new List<CTrain>();
        // Takes one entry from each of the three lists at the same index, min(level, Train_Level -
        // 1), so levels past the end reuse the last one. For example, with Train_Level 5, level 7
        // reads index 4.
        retList.Add(vocationArr[Mathf.Min(level,GameConstUtils.Train_Level - 1)]);
        retList.Add(nobelArr[Mathf.Min(level,GameConstUtils.Train_Level - 1)]);
        retList.Add(legionArr[Mathf.Min(level,GameConstUtils.Train_Level - 1)]);
        return retList;
    }

    /// <summary>
    /// Same null-on-unknown rule as PlayerWorkElem.Fetch.
    /// </summary>
    public static PlayerTrainElem Fetch(int idx)
    {
		CTrain cTrain = CTrain.Fetcher.GetCTrainByNoCopy(idx);
        if (cTrain != null)
        {
            PlayerTrainElem newElem = new PlayerTrainElem();
            newElem.CTrain = cTrain;
            return newElem;
        }
        return null;
    }

    public static void DeepCopy(PlayerTrainElem target, PlayerTrainElem source)
    {
        target.CTrain = source.CTrain;
    }
	public CTrain CTrain{
		get;
		set;
	}
}

#region 交融相关
/// <summary>
/// CreateInstance replaces the static instance on each call.
/// </summary>
public class PrefsMixAccessor : AQPreferences {
	private static PrefsMixAccessor mInstance;
	public static PrefsMixAccessor Instance {
		get{
			return mInstance;
		}
	}

	public MixAccessor MyMixAccessor {
		get {
			// A direct cast, so mData of another type throws, while the purchase, work and train
			// wrappers use as and yield null.
			return (MixAccessor)mData;
		}
	}

	public static void CreateInstance() {
		mInstance = new PrefsMixAccessor();
	}

	protected override void InitData() {
		if (mData == null) {
		}
	}

	protected override void ReleaseData() {
		// Drops the reference so the wrapper no longer holds the data.
		mData = null;
	}
}
#endregion

public class PrefsPurchaseRecord : AQPreferences
{
    public static PrefsPurchaseRecord Instance
    {
        get;
        private set;
    }

    public static void CreateInstance()
    {
        Instance = new PrefsPurchaseRecord();
    }

    public PlayerPurchasePrefs PurchaseRecord
    {
        get
        {
            return mData as PlayerPurchasePrefs;
        }
    }

    protected override void InitData()
    {
        if (mData == null)
        {
        }
    }

    protected override void ReleaseData()
    {
        mData = null;
    }
}

/// <summary>
/// Unlike the mix, purchase, achievement and race history wrappers, this one has no static
/// instance.
/// </summary>
public class PrefsPlayerWorkElem : AQPreferences
{
    public PlayerWorkElem MyWorkElem
    {
        get
        {
            return mData as PlayerWorkElem;
        }
    }

    protected override void InitData()
    {
        if (mData == null)
        {
        }
    }

    protected override void ReleaseData()
    {
        mData = null;
    }
}

public class PrefsPlayerTrainElem : AQPreferences
{
    public PlayerTrainElem MyTrainElem
    {
        get
        {
            return mData as PlayerTrainElem;
        }
    }

    protected override void InitData()
    {
        if (mData == null)
        {
        }
    }

    protected override void ReleaseData()
    {
        mData = null;
    }
}

#region 赛事成就
public class PrefsAchievement : AQPreferences {
	public static PrefsAchievement Instance {
		get;
		private set;
	}
	public static void CreateInstance() {
		Instance = new PrefsAchievement();
	}
	
	public AchieveAccessor MyAchieveAccessor {
		get {
			return (AchieveAccessor)mData;
		}
	}
	protected override void InitData() {
		if (mData == null) {
		}
	}
	
	protected override void ReleaseData() {
		mData = null;
	}
}
#endregion

#region 赛事集锦
public class PrefsRaceHistory : AQPreferences {
	public static PrefsRaceHistory Instance {
		get;
		private set;
	}
	public static void CreateInstance() {
		Instance = new PrefsRaceHistory();
	}
	
	public RaceHistoryAccessor MyRaceHistoryAccessor {
		get {
			return (RaceHistoryAccessor)mData;
		}
	}
	protected override void InitData() {
		if (mData == null) {
		}
	}
	
	protected override void ReleaseData() {
		mData = null;
	}
}
#endregion
