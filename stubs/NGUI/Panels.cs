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

	// Called when a drag ends (Press(false)).
	public OnDragNotification onDragFinished;

	private Vector3 m_Dragged;

	// A finger's drag moves the view's content with it: the view's local position by the same amount.
	public void MoveRelative(Vector3 relative)
	{
		m_Dragged += relative;
		transform.localPosition += relative;
	}

	// The finger down (true) or lifted (false) on the view; lifting it ends the drag.
	public void Press(bool pressed)
	{
		if (!pressed && onDragFinished != null)
		{
			onDragFinished();
		}
	}

	// Back to the start position, before any drag.
	public void ResetPosition()
	{
		transform.localPosition -= m_Dragged;
		m_Dragged = Vector3.zero;
	}
}
