/*
 * Base for windows with child windows: fields for the opened and current child, an empty
 * overridable switch hook, and a close that forwards to the base.
 */
using System.Collections.Generic;

public class BigWindowBase : WindowBase
{
	protected List<WindowBase> m_openedChildWin; //拥有的子界面列表
	protected WindowBase m_curChildWin; //当前的子界面

	/// <summary>
	/// 切换子窗口（在OpenWindow时调用，从而打开子窗口）
	/// </summary>
	/// <param name="childWinIndex">子窗口索引</param>
	public virtual void SwitchChildWindow(int childWinIndex)
	{
	}

	public override void CloseWindow(CloseActionType actionType = CloseActionType.None)
	{
		base.CloseWindow(actionType);
	}

}
