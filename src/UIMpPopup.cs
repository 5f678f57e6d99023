/*
 * Runs a popup in one of two modes, chosen by PopupType before SetMpPage runs: mode 0 grows a
 * plain popup, and mode 1 shows a pulsing reward box. In mode 1, Update counts down three seconds
 * and then opens the connect UI. Once bBoxOpen is set, Update plays the opening effects for one
 * second, and OpenBox then shows a message built from strStuff and nValueTest. GetStuff rolls the
 * reward, credits it to the shared client and weapon data, and fills those two fields, so it must
 * run before the box finishes opening. SetMpPage caches the scene objects that Update's box
 * branches use.
 */
using UnityEngine;
public class UIMpPopup : MonoBehaviour {
	GameGUIManager GUIManagerScript;
	ClientUserDataScript ClientDataScript;
	
	WeaponItemDataScript WeaponDataScript;
	
	GameObject MPPopupObject;
	GameObject MPBoxPopupObject;
	GameObject MPBoxParticleObject;
	
	UISprite MPOpenBoxSprite;
	UISprite MPBoxShineSprite;
	UISprite MPBoxShineSprite2;

	/// <summary>
	/// Name of the last rolled reward, written by GetStuff and read by OpenBox.
	/// </summary>
	string strStuff = string.Empty;

	/// <summary>
	/// Indexed 0 to 2 by GetStuff; each tier's Stuff array needs at least seven entries because the
	/// item index runs 0 to 6.
	/// </summary>
	public MPReward[] MPRewardList;

	public int PopupType;
	
	/// <summary>
	/// Seconds until the connect UI opens; SetMpPage sets 3 for mode 1.
	/// </summary>
	float fBoxOpenTime;
	
	/// <summary>
	/// Seconds of opening animation left before the result message appears.
	/// </summary>
	float fBoxDestroyTime;
	
	public bool bBoxOpen;
	
	int nValueTest;

	public int[] ProbRandomBoxArray;
	// Use this for initialization
	void Start () {
		GameObject BWDGUIObject = GameObject.Find("BWDGUIManager");
		GUIManagerScript = BWDGUIObject.GetComponent<GameGUIManager>();
		
		GameObject HeroWeaponDataObject = GameObject.Find("HeroWeaponDataSettings");
		WeaponDataScript = HeroWeaponDataObject.GetComponent<WeaponItemDataScript>();
		
		GameObject ClientUserDataObject = GameObject.Find ("ClientUserData");
		ClientDataScript = ClientUserDataObject.GetComponent<ClientUserDataScript>();
	}
	
	// Update is called once per frame
	void Update () {
		if(fBoxOpenTime > 0.0f)
		{
			// The connect call fires only on the frame where the timer crosses zero, because the
			// outer check fails afterwards.
			fBoxOpenTime -= Time.smoothDeltaTime;
			if(fBoxOpenTime <= 0.0f) //연결
			{
				GUIManagerScript.OpenConnectUI(UIConnect.ConnectFlag.MPBox);
			}
		}
		
		if(bBoxOpen)
		{
			// Runs once each time bBoxOpen is set. It stops the pulse tween, swaps to the open
			// sprite, and fades in both shine sprites, the second one in ping-pong. It then starts
			// the one-second timer and clears the flag.
			MPBoxParticleObject.SetActive(true);
			MPOpenBoxSprite.GetComponent<TweenScale>().enabled = false;
			MPOpenBoxSprite.spriteName = "box_open_01";
			MPBoxShineSprite.enabled = true;
			TweenAlpha.Begin(MPBoxShineSprite.gameObject, 0.15f, 1.0f);
			
			
			MPBoxShineSprite2.enabled = true;
			TweenAlpha alpha = TweenAlpha.Begin(MPBoxShineSprite2.gameObject, 0.3f, 1.0f);
			alpha.style = UITweener.Style.PingPong;
			
			fBoxDestroyTime = 1.0f;
			bBoxOpen = false;
		}
		if(fBoxDestroyTime > 0.0f)
		{
			fBoxDestroyTime -= Time.smoothDeltaTime;
			if(fBoxDestroyTime <= 0.0f)
			{				
				MPBoxParticleObject.SetActive(false);
				
				OpenBox();
			}
		}
	}
	
	UISprite GetSpriteObjectComponent(string ObjectName)
	{
		GameObject TargetObject = GameObject.Find(ObjectName);
		
		// Returns null instead of failing when no active object has this name.
		if(TargetObject == null)
			return null;
		
		return TargetObject.GetComponent<UISprite>();
	}
	
	public void DestroyMPPopupPage()
	{
		
	}
	
	public void OnPopupClose()
	{
		GameObject SoundObject = GameObject.Find("GUISound");
		GUISound GUISoundScript = SoundObject.GetComponent<GUISound>();
		GUISoundScript.PlayMainSceneGUIClickSound();
		
		
		
		// Only mode 0 closes here. The popup shrinks to zero over 0.15 s, and the tween then calls
		// OnCloseMPPopup on this object by name.
		if(PopupType == 0)
		{
			GameObject MPPopupTargetObject = GameObject.Find("MPPopupObject");
			TweenScale scale = TweenScale.Begin(MPPopupTargetObject, 0.15f, new Vector3(0.0f, 0.0f, 1.0f));
			scale.eventReceiver = gameObject;
			scale.callWhenFinished = "OnCloseMPPopup";
		}
	}
	
	public void OnCloseMPPopup()
	{
		GUIManagerScript.OnDestroyMpPopup();
	}
	
	void OpenBox()
	{
		
		string strText = string.Empty;
		strText =  string.Format("{0} {1}개를 얻었습니다.",strStuff, nValueTest);
		GUIManagerScript.OpenMessagePopup(UIMessagePopup.PopupType.MP_BOX, UIMessagePopup.PopupStyle.POPUP_OK, strText);
	}
	
	public void GetStuff()
	{
		// The integer Random.Range excludes its upper bound, so RandomBox is 0 to 99 and
		// RandomStuff is 0 to 6. Values 0 to 9 use tier 2 (10%), 10 to 39 use tier 1 (30%), and 40
		// to 99 use tier 0 (60%).
		int RandomBox = Random.Range(0, 100);
		int RandomStuff = Random.Range(0, 7);
		int StuffValue = 0;
		
		if(RandomBox >= 0 && RandomBox < 10)
		{
			StuffValue = MPRewardList[2].Stuff[RandomStuff].stuffValue;
		}
		if(RandomBox >= 10 && RandomBox < 40)
		{
			StuffValue = MPRewardList[1].Stuff[RandomStuff].stuffValue;
		}
		if(RandomBox >= 40 && RandomBox < 100)
		{
			// Tier 0 never gives items 1 or 6. For example, a roll of 55 with item 6 pays
			// MPRewardList[0].Stuff[5] as item 5.
			if(RandomStuff == 1 || RandomStuff == 6)
				RandomStuff--;
			StuffValue = MPRewardList[0].Stuff[RandomStuff].stuffValue;
		}
		
		nValueTest = StuffValue;
		
		// Cases 0 and 1 add to a total and a collected counter in client data. Case 2 adds to its
		// total only. Cases 3 to 6 add to Count and CollectCount of the material whose ID sits at
		// positions 0 to 3 of EditorWeaponMaterialDataList.
		switch(RandomStuff)
		{
		case 0:
			strStuff = "골드";
			ClientDataScript.TotalGold = ClientDataScript.TotalGold + StuffValue;
			
			ClientDataScript.CollectGold += StuffValue;
			break;
		case 1:
			strStuff = "크리스탈";
			ClientDataScript.TotalCash = ClientDataScript.TotalCash + StuffValue;

			ClientDataScript.CollectCash += StuffValue;
			break;
		case 2:
			strStuff = "영웅의 심장";
			ClientDataScript.TotalStartCoin = ClientDataScript.TotalStartCoin + StuffValue;
			break;
		case 3:
			strStuff = "철광석";
			int ironId =  WeaponDataScript.EditorWeaponMaterialDataList[0].MaterialID;
				WeaponDataScript.DicMaterialDataList[ironId].Count += StuffValue;
			WeaponDataScript.DicMaterialDataList[ironId].CollectCount += StuffValue;
			break;
		case 4:
			strStuff = "수정석";
			int crystalId =  WeaponDataScript.EditorWeaponMaterialDataList[1].MaterialID;
				WeaponDataScript.DicMaterialDataList[crystalId].Count += StuffValue;
			WeaponDataScript.DicMaterialDataList[crystalId].CollectCount += StuffValue;
			break;
		case 5:
			strStuff = "화염석";
			int fireId =  WeaponDataScript.EditorWeaponMaterialDataList[2].MaterialID;
				WeaponDataScript.DicMaterialDataList[fireId].Count += StuffValue;
			
			WeaponDataScript.DicMaterialDataList[fireId].CollectCount += StuffValue;
			break;
		case 6:
			strStuff = "영혼석";
			int soulId =  WeaponDataScript.EditorWeaponMaterialDataList[3].MaterialID;
				WeaponDataScript.DicMaterialDataList[soulId].Count += StuffValue;
			WeaponDataScript.DicMaterialDataList[soulId].CollectCount += StuffValue;
			break;
		}
		
	}
	
	public void SetMpPage()
	{
		MPPopupObject = GameObject.Find("MPPopupObject");
		MPBoxPopupObject = GameObject.Find("MPBoxPopupObject");
		
		MPBoxParticleObject = GameObject.Find("MPBoxParticleObject");
		// GameObject.Find skips inactive objects, so Update relies on this cached reference to
		// reactivate the particles.
		MPBoxParticleObject.SetActive(false);
		
		MPOpenBoxSprite = GetSpriteObjectComponent("MPOpenBoxSprite");
		MPBoxShineSprite = GetSpriteObjectComponent("MPBoxShineSprite");
		MPBoxShineSprite2 = GetSpriteObjectComponent("MPBoxShineSprite2");
		// Mode 0 hides the box and grows the popup to full size. Mode 1 hides the popup, pulses
		// the box up to 1.05 scale, keeps the shine hidden until opening, and starts the connect
		// countdown.
		if( PopupType == 0 )
		{
			MPBoxPopupObject.SetActive(false);
			TweenScale.Begin(MPPopupObject, 0.15f, new Vector3(1.0f,1.0f,1.0f)).method = UITweener.Method.EaseOut;
		}
		else if( PopupType == 1 )
		{
			MPPopupObject.SetActive(false);
			
			TweenScale.Begin(MPOpenBoxSprite.gameObject, 0.15f, new Vector3(1.05f,1.05f,1)).style = UITweener.Style.PingPong;
			
			MPBoxShineSprite.enabled = false;
			MPBoxShineSprite2.enabled = false;
			
			fBoxOpenTime = 3.0f;
		}
	}
}
