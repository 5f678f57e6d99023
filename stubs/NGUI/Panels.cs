// Stand-in for NGUI: UIRoot, UIPanel and UIScrollView.
using System.Collections.Generic;
using UnityEngine;

public class UIRoot : MonoBehaviour
{
	public static List<UIRoot> list = new List<UIRoot>();

	void OnEnable()
	{
		list.Add(this);
	}

	void OnDisable()
	{
		list.Remove(this);
	}
}

public class UIPanel : MonoBehaviour
{
}

public class UIScrollView : MonoBehaviour
{
	public delegate void OnDragNotification();

	// Called when a drag ends; nothing drags a panel here, so it is never called.
	public OnDragNotification onDragFinished;

	// Nothing drags a panel here, so it is always at its start position.
	public void ResetPosition()
	{
	}
}
