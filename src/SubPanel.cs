/*
 * Base for child panels whose network handlers, snapshot handlers and asset loaders are gathered
 * while in use and released on close. The register methods record each handler in a local map and
 * forward it to GameClient or PlayerPrefsBridge, and GetAsset tracks loaders by Url. OpenPanel
 * activates the GameObject and refreshes constant text after a language change. ClosePanel
 * deactivates it and calls BeforeDestroy, which releases the loaders and unregisters every
 * recorded handler.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 通用子面板基类
/// </summary>
public class SubPanel : MonoBehaviour
{

	/// <summary>
	/// 协议处理回调函数Map
	///  需要统一管理处理回调函数：注册、删除
	/// </summary>
	private Dictionary<SymmetricEnum, ServPacketHander> mServPackHanderDic;

	/// <summary>
	/// 其他处理回调函数
	/// </summary>
	private Dictionary<PrefsSnapShotEventType, Action> mSnapshotHanderDic;

    /// <summary>
    /// 管理本地化文本
    /// </summary>
    private LanguageType mLanguageType;

	/// <summary>
	/// 注册网络协议处理回调函数
	/// </summary>
	/// <param name="netcode"></param>
	public void RegisterNetCodeHandlerSym(SymmetricEnum netcode, ServPacketHander hander)
	{
		// The map is created lazily, and BeforeDestroy sets it back to null, so registration works
		// again after a close.
		if (mServPackHanderDic == null){
			mServPackHanderDic = new Dictionary<SymmetricEnum, ServPacketHander>();
		}
		// Whether the handler is new or replaces one, it is forwarded to GameClient; the map keeps
		// only the latest handler per code so BeforeDestroy can clear each code by passing null.
		if (!mServPackHanderDic.ContainsKey(netcode)){
			mServPackHanderDic.Add(netcode, hander);
			GameClient.Instance.RegisterNetCodeHandlerSym(netcode, hander);
		}else {
			mServPackHanderDic[netcode] = hander;
			GameClient.Instance.RegisterNetCodeHandlerSym(netcode, hander);
		}                                                                                                                                                                                                                                                              
	}

	/// <summary>
	/// 注册SnapShot处理回调函数
	/// </summary>
	/// <param name="ty"></param>
	/// <param name="handler"></param>
	public void RegisterSnapShotHandler(PrefsSnapShotEventType ty,  Action handler)
	{
		if (mSnapshotHanderDic == null)
		{
			mSnapshotHanderDic = new Dictionary<PrefsSnapShotEventType, Action>();
		}
		if (mSnapshotHanderDic.ContainsKey(ty))
		{
			mSnapshotHanderDic[ty] = handler;
		}
		else
		{
			mSnapshotHanderDic.Add(ty, handler);
		}
		// The bridge receives the handler in both cases; the stored value is what BeforeDestroy
		// later passes to RemoveSnapShotHandler.
		PlayerPrefsBridge.Instance.RegisterSnapShotHandler(ty, handler);
	}

	/// <summary>
	/// 加载TLoader
	/// </summary>
	protected List<TLoader> mAssetLoaderList = new List<TLoader>();

	/// <summary>
	/// 加载TLoader资源
	/// </summary>
	public T GetAsset<T>(TLoader loader) where T : UnityEngine.Object
	{
		if (loader == null)
		{
			return null;
		}

		// A loader whose Url matches one already tracked is released instead of added, so the list
		// holds one loader per Url; the result is still read from the loader passed in.
		bool addFlag = true;
		for (int i = 0; i < mAssetLoaderList.Count; i++)
		{
			if (mAssetLoaderList[i] == null)
			{
				continue;
			}
			if (mAssetLoaderList[i].Url == loader.Url)
			{
				addFlag = false;
				loader.Release();
			}
		}

		if (addFlag)
			mAssetLoaderList.Add(loader);

		return loader.ResultObjTo<T>();
	}

	/// <summary>
	/// 打开面板
	/// </summary>
	protected void OpenPanel()
	{
		if (!mIsOpen)
		{
			mIsOpen = true;
			gameObject.SetActive(true);
		}
        // mLanguageType only changes in FreshConstText, so an override that skips
        // base.FreshConstText makes this refresh run on every open.
        if (mLanguageType != LangMgr.LangType)
        {
            FreshConstText();
        }      
	}

    /// <summary>
    /// 刷新常量文本
    /// </summary>
    public virtual void FreshConstText()
    {
        mLanguageType = LangMgr.LangType;                 
    }

    /// <summary>
    /// 刷新红点信息
    /// </summary>
    public virtual void FreshBadge()
    {
    }

	/// <summary>
	/// 关闭面板
	/// </summary>
	public virtual void ClosePanel()
	{
        // The Unity bool checks are false for a destroyed component or object, and mIsOpen makes a
        // second close do nothing.
        if (mIsOpen && this && gameObject)
        {
            this.gameObject.SetActive(false);            
            this.BeforeDestroy();
            mIsOpen = false;
        }
	}

	private bool mIsOpen = false;

	public bool IsOpen
	{
		get { return mIsOpen; }
	}

	/// <summary>
	/// 打开面板（同 OpenPanel，供自带 public OpenPanel 的面板调用）
	/// </summary>
	protected void Open()
	{
		OpenPanel();
	}

	/// <summary>
	/// 在 parent 下复制一份面板模板作为子面板
	/// </summary>
	protected T AddSubPanel<T>(GameObject prefab, Transform parent) where T : SubPanel
	{
		return Instantiate(prefab, parent).CheckAddComponent<T>();
	}

	/// <summary>
	/// 释放资源并重置数据
	/// </summary>
	public void BeforeDestroy()
	{
		for (int i = 0; i < mAssetLoaderList.Count; i++)
		{
			if (mAssetLoaderList[i] == null)
			{
				continue;
			}
			mAssetLoaderList[i].Release();
		}
		mAssetLoaderList.Clear();
		// Passing null to GameClient clears each network code this panel registered.
		if (mServPackHanderDic != null){
			foreach (var it in mServPackHanderDic){
				GameClient.Instance.RegisterNetCodeHandlerSym(it.Key, null);
            }
            mServPackHanderDic = null;
		}
		if (mSnapshotHanderDic != null)
		{
			foreach (var it in mSnapshotHanderDic)
			{
				PlayerPrefsBridge.Instance.RemoveSnapShotHandler(it.Key, it.Value);
			}
			mSnapshotHanderDic = null;
		}
	}
}
