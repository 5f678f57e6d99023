// Stand-in for NGUI: EventDelegate.
using System.Collections.Generic;

public class EventDelegate
{
	public delegate void Callback();

	Callback mCallback;

	public EventDelegate(Callback call)
	{
		mCallback = call;
	}

	public void Execute()
	{
		mCallback();
	}

	public static EventDelegate Add(List<EventDelegate> list, Callback callback)
	{
		EventDelegate del = new EventDelegate(callback);
		list.Add(del);
		return del;
	}

	public static void Execute(List<EventDelegate> list)
	{
		// By index, so a callback may add to the list while it runs.
		for (int i = 0; i < list.Count; ++i)
		{
			list[i].Execute();
		}
	}
}
