/*
 * Drives a popup whose confirm button works only while both of its checkboxes are ticked. Start
 * finds the MainRoot and GUI manager scripts. SetConditionPage binds the sprites by object name.
 * The toggle handlers flip flags and restyle the button. OnConditionOk plays a click sound,
 * records acceptance and asks the GUI manager to close the popup.
 */
using UnityEngine;
using System;

public class UICondition : MonoBehaviour {
	// Not Destroy Object
	private MainRoot			    MainRootScript = null;
	private GameGUIManager			GUIManagerScript = null;
	
	private bool		bCheck0 = false;
	private bool		bCheck1 = false;
	
	private bool		bCondition = false;

	////////////////////////////////////////////////////
	// Destroy Object
	private UISprite	ConditionCheckSprite0 = null;
	private UISprite	ConditionCheckSprite1 = null;
	private UISprite	ConditionButtonSprite = null;
	
	private void Start () {
		GameObject MainRootObj = GameObject.Find ("MainRoot");
		MainRootScript = (MainRoot)MainRootObj.GetComponent ("MainRoot");
		
		GameObject GUIManager = GameObject.Find ("BWDGUIManager");
		GUIManagerScript = (GameGUIManager)GUIManager.GetComponent ("GameGUIManager");
	}
	
	private void Update () {
	}
	
	private UISprite GetSpriteObjectComponent (string ObjectName) {
		GameObject GameObj = GameObject.Find (ObjectName);
		return (UISprite)GameObj.GetComponent ("UISprite");
	}
	
	public void DestroyConditionPage () {
		ConditionCheckSprite0 = null;
		ConditionCheckSprite1 = null;
		ConditionButtonSprite = null;
		bCheck0 = false;
		bCheck1 = false;
	}
	
	/// <summary>
	/// Example: after SetConditionPage both flags are true, so one tap clears bCheck0, hides its
	/// tick, grays the button and disables its collider so it cannot be clicked; a second tap
	/// restores all of it.
	/// </summary>
	public void OnConditionCheck0 () {
		bCheck0 = !bCheck0; 
		ConditionCheckSprite0.enabled = bCheck0;
		
		if (bCheck0 && bCheck1) {
			ConditionButtonSprite.color = Color.white;
			ConditionButtonSprite.collider.enabled = true;
		} else {
			ConditionButtonSprite.color = Color.gray;
			ConditionButtonSprite.collider.enabled = false;
		}
	}
	
	public void OnConditionCheck1 () {
		bCheck1 = !bCheck1; 
		ConditionCheckSprite1.enabled = bCheck1;
		
		if (bCheck0 && bCheck1) {
			ConditionButtonSprite.color = Color.white;
			ConditionButtonSprite.collider.enabled = true;
		} else {
			ConditionButtonSprite.color = Color.gray;
			ConditionButtonSprite.collider.enabled = false;
		}
	}

	public void OnConditionOk () {
		GameObject objSoundMgr = GameObject.Find ("GUISound");	
		GUISound script = (GUISound)objSoundMgr.GetComponent ("GUISound");
		script.PlayMainSceneGUIRockClickSound ();	
		
		MainRootScript.bConditionPage = true;		
		MainRootScript.ModifyXml ("/root/GameOption", "Condition", 1);
		GUIManagerScript.OnDestroyConditionPopup ();
	}
	
	public void SetConditionPage () {
		ConditionCheckSprite0 = GetSpriteObjectComponent ("ConditionCheckSprite0");
		ConditionCheckSprite1 = GetSpriteObjectComponent ("ConditionCheckSprite1");
		ConditionButtonSprite = GetSpriteObjectComponent ("ConditionButtonSprite");	

		// Only the flags are set here; sprites and button keep their current look until a toggle
		// handler runs.
		bCheck0 = true;
		bCheck1 = true;
	}
}
