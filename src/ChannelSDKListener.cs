/************************************************************
功能:	游戏中跟SDK之间的接口
		（此接口给SDKAdapter子类继承用）
************************************************************/

using System.Collections.Generic;
using UnityEngine;

public class ChannelSDKListener : MonoBehaviour
{
	/// <summary>
	/// Static, so every listener instance shares one table; each event type holds exactly one
	/// handler.
	/// </summary>
	public static Dictionary<SDKEventType, System.Action<SDKTypeEvent>> ListenerDict = new Dictionary<SDKEventType, System.Action<SDKTypeEvent>>();

	protected void SendToListener(SDKTypeEvent data)
	{
		// An event with no registered handler is only logged; a handler's exception propagates to
		// the sender.
		if (ListenerDict.ContainsKey(data.evtType))
		{
			ListenerDict[data.evtType](data);
		}
		else 
		{    
			TDebug.LogFormat("不存在此类型的回调:{0}", data.evtType);
		}
	}
	
	/// <summary>
	/// 注册一个委托，来响应传递过来的消息
	/// </summary>
    public virtual void AddEventDelegate(SDKEventType eventType, System.Action<SDKTypeEvent> deleg)
	{
		if(!ListenerDict.ContainsKey(eventType))
		{
			ListenerDict.Add(eventType,deleg);
		}
		else
		{
			// Re-registering replaces the previous delegate instead of adding to it.
			ListenerDict[eventType] = deleg;
		}
	}
}
