/*
 * Shows the last ten messages in an on-screen label, with a static shortcut to the most recently
 * started instance.
 */
using UnityEngine;
using System.Collections.Generic;

public class MyDebug : MonoBehaviour {
	public UILabel I_Label;
	
	private static MyDebug mDebug;

	public List<string> MsgList = new List<string>();

	// Use this for initialization
	void Start () {
		mDebug = this;
	}
	
	public void DebugText(string Msg) {
		MsgList.Add (Msg);

		// An eleventh message drops the oldest one, so ten lines remain.
		if(MsgList.Count > 10) {
			MsgList.RemoveAt(0);
		}

		I_Label.text = string.Empty;
		foreach(string tempMsg in MsgList) {
			I_Label.text += tempMsg + "\n";
		}
	}
	
	public static void _DebugText(string Msg) {
		mDebug.DebugText(Msg);
	}
}
