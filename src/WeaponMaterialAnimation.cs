/*
 * Controls a dropped material pickup that destroys itself after DestroyDealyTime seconds unless it
 * is collected first. MagnetPlay starts a one-second delay, after which the pickup slides
 * horizontally toward the player at 20 units per second. Once it is within 8 units of the world
 * origin, HitPlay plays a sound, credits one unit of its material type and destroys it. A Start or
 * Success main-game event also destroys it. The bDestroy flag stops the pickup from being
 * collected or destroyed twice.
 */
using UnityEngine;
//-----------------------------------------------------
using System;
using System.Security.Cryptography;
//-----------------------------------------------------
public class WeaponMaterialAnimation : MonoBehaviour
{
	private MainRoot MainRootScript;
	private ClientUserDataScript ClientDataScript;
	private	WeaponItemDataScript	WeaponDataScript;
	private GameObject PlayerObject;
	private bool bDestroy;
	private	float MangetDelayTime;
	/// <summary>
	/// Lifetime in seconds, counted down in Update whether or not the magnet is active.
	/// </summary>
	public float DestroyDealyTime = 8.0f;
	private bool	bMagnet = false;
	private int nMaterialType;
	
	public int WeaponMaterialType;
	// Use this for initialization
	void Start() {
		GameObject RootObject = GameObject.Find("MainRoot");
		MainRootScript = (MainRoot)RootObject.GetComponent(typeof(MainRoot));
		
		GameObject WeaponItemDataObject 	= GameObject.Find("HeroWeaponDataSettings");
		WeaponDataScript = (WeaponItemDataScript)WeaponItemDataObject.GetComponent(typeof(WeaponItemDataScript));

		GameObject ClientUserData = GameObject.Find("ClientUserData");
		ClientDataScript = (ClientUserDataScript)ClientUserData.GetComponent(typeof(ClientUserDataScript));
		
		// The MaterialType setter reads MainRootScript.KeyCode, so MainRootScript must already be
		// assigned, as it is just above.
		SetMaterialType(WeaponMaterialType);
		
		MainRootScript.ActiveMainGameEventChanged +=new MainRoot.MainGameEventHandler(Instance_ActiveMainGameEventChanged);
	}
	//-----------------------------------------------------
	public void ReleaseEvent() {
		MainRootScript.ActiveMainGameEventChanged -=new MainRoot.MainGameEventHandler(Instance_ActiveMainGameEventChanged);
	}
	//-----------------------------------------------------
	private void Instance_ActiveMainGameEventChanged(object sender, MainRoot.MainGameEventChangeReason reason) {
		if(reason == MainRoot.MainGameEventChangeReason.Start || reason == MainRoot.MainGameEventChangeReason.Success) {
			if(gameObject != null) {
				bDestroy = true;
				ReleaseEvent();
				UnityEngine.Object.Destroy(gameObject);
			}
		}
	}
	//-----------------------------------------------------
	public void SetMaterialType(int nType) {
		MaterialType = nType;
		PlayerObject = GameObject.Find("Player");
	}
	//-----------------------------------------------------
	// Update is called once per frame
	void Update() {
		if(MainRoot.MainSceneEventReason != MainRoot.SceneEventChangeReason.MainGameScene) {return;}
		if(bMagnet) {
			if(MangetDelayTime > 0) {
				MangetDelayTime -= Time.smoothDeltaTime;
			} 
			
			// Movement begins only after the one-second magnet delay has run out.
			if(MangetDelayTime <= 0) {
				MangetDelayTime = 0;
				Vector3 vTempEndPos = PlayerObject.transform.position;
				vTempEndPos.y = transform.position.y;
				
				// The target is flattened to the pickup's height. The away-from-player vector is
				// subtracted, so each frame moves 20 × deltaTime units toward the player.
				Vector3 vTempToward = transform.position - vTempEndPos;
				vTempToward.Normalize();
				
				float fTempSpeed = 20;
				float IntervalMove = fTempSpeed* Time.smoothDeltaTime;
				this.transform.position -= vTempToward * IntervalMove;

				// Collection is tested against the world origin rather than the player's position.
				float fDist = (transform.position - Vector3.zero).magnitude;
		
				if( fDist <= 8.0f ) 
				{
					HitPlay();	
				}	
			}
		}
			
		if(!bDestroy) {
			DestroyDealyTime -= Time.smoothDeltaTime;
			if(DestroyDealyTime <= 0 && gameObject != null) {
				bDestroy = true;
				ReleaseEvent();
				UnityEngine.Object.Destroy(gameObject);	
			}
		}
	}
	//-----------------------------------------------------
	public void HitPlay() {
		// The bDestroy guard prevents a second credit if HitPlay is reached again in the same
		// frame as destruction.
		if(bDestroy) {return;}
		GameObject GuiSoundObject = GameObject.Find("GUISound");
		GUISound GuiSoundScript = (GUISound)GuiSoundObject.GetComponent(typeof(GUISound));
		GuiSoundScript.ItemGetSound();
		
		// The getter recovers the plain type before it is passed on.
		ClientDataScript.AddEarnMaterial(MaterialType,1);
		bDestroy = true;
		ReleaseEvent();
		UnityEngine.Object.Destroy(gameObject);
	}
	//-----------------------------------------------------
	public void MagnetPlay() {
		bMagnet = true;
		// Restarts the one-second delay on every call.
		MangetDelayTime = 1.0f;
	}
	//-----------------------------------------------------
	public int MaterialType
	{
		// The value is stored XORed with MainRootScript.KeyCode and XORed again on read, which
		// restores it. With a key of 5, type 3 is stored as 6 and read back as 3.
		get {
			int iMaterialType = nMaterialType;
			iMaterialType ^= MainRootScript.KeyCode;
			
			return iMaterialType;
		}
		set {
			nMaterialType = value;
			nMaterialType ^= MainRootScript.KeyCode;
		}
	}	
}
