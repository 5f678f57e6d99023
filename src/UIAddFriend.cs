/*
 * Plays the click sound and asks the shared GUI manager to close the previous popup when the close
 * button fires; Start must run first, since it looks up that manager.
 */
using System;
using UnityEngine;

using Random = UnityEngine.Random;

public class UIAddFriend : MonoBehaviour 
{
	private GameGUIManager GUIManagerScript;
	
	// Use this for initialization
	void Start () 
	{
		GameObject GUIObject = GameObject.Find("BWDGUIManager");
		this.GUIManagerScript = GUIObject.GetComponent<GameGUIManager>(); 
	}
	
	// Update is called once per frame
	void Update () 
	{
	}
	
	public void OnPopupClose() 
	{
		GameObject SoundObject = GameObject.Find("GUISound");
		GUISound SoundScript = SoundObject.GetComponent<GUISound>();
		SoundScript.PlayMainSceneGUIClickSound();
		
		this.GUIManagerScript.ClosePrevPopup(true);
	}
}
