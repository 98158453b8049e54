/*
 * Small base types that give view holders an overridable Init, which stores the wrapped UIViewBase
 * in View.
 */
using UnityEngine.UI;
using UnityEngine;
using DG.Tweening;

public class SmallViewObj
{
	public UIViewBase View;

	public virtual void Init(UIViewBase view)
	{
		View = view;
	}
}

public class ItemIndexObj : ItemIndex
{
	public virtual void Init(UIViewBase view)
	{
		View = view;
	}
}

public class ItemIndexLineObj : ItemIndexLine
{
	public virtual void Init(UIViewBase view)
	{
		View = view;
	}
}
