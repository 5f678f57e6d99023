using UnityEngine;

/// <summary>
/// The door HUD (one door per house: open or shut, a blinking bomb with its time gauge, a pulsing
/// fire) and the next friend's score to beat.
/// </summary>
public partial class UIMainGame : MonoBehaviour
{
	// The two pictures a bomb on the door HUD blinks between.
	string[] DoorBombTextureName = new string[] { "door_bomb", "door_bomb_on" };

	/// <summary>
	/// The door widgets are children of MainGameTopLeftObject, named with the house number
	/// (DoorSprite1 to DoorSprite6, and so on). They are found through the transform, because the
	/// tutorial may hide the whole door HUD before the first look-up.
	/// </summary>
	void SetHouseImage()
	{
		Transform DoorTransform = MainGameTopLeftObject.transform;
		for ( int i = 0; i < 6; i++ )
		{
			string strNumber = (i + 1).ToString();
			DoorSprite[i] = DoorTransform.FindChild("DoorSprite" + strNumber).GetComponent<UISprite>();
			DoorBombGaugeSprite[i] = DoorTransform.FindChild("DoorBombGaugeSprite" + strNumber).GetComponent<UISprite>();
			DoorBombSprite[i] = DoorTransform.FindChild("DoorBombSprite" + strNumber).GetComponent<UISprite>();
			DoorFireSprite[i] = DoorTransform.FindChild("DoorFireSprite" + strNumber).GetComponent<UISprite>();
			DoorLabel[i] = DoorTransform.FindChild("DoorLabel" + strNumber).GetComponent<UILabel>();

			DoorBombGaugeSprite[i].fillAmount = 0.0f;
			DoorBombGaugeSprite[i].enabled = false;
			DoorBombSprite[i].enabled = false;
			DoorFireSprite[i].alpha = 0.0f;
			DoorFireSprite[i].enabled = false;
			fDynamiteDelayTime[i] = 0.0f;
			nDynamiteDrawTexture[i] = 0;
		}
		MainDoorTargetSprite = DoorTransform.FindChild("MainDoorTargetSprite").GetComponent<UISprite>();
		MainDoorTargetSprite.enabled = false;

		SetDoor();
	}

	/// <summary>
	/// A door shows open while its house has a queued monster. A house entry marked for a bomb
	/// (bUICreatedDynamite) hides the door number and blinks a bomb, with the gauge showing the
	/// bomb's time left once it is placed; DisableDynamite undoes it. A house entry marked for a
	/// fire thrower (bUICreatedMissile) pulses the fire sprite until DisableFire.
	/// </summary>
	void UpdateHouseImage()
	{
		if ( DoorSprite[0] == null )
		{
			SetHouseImage();
		}

		for ( int i = 0; i < 6; i++ )
		{
			if ( HouseMainScript.HasMonster(i + 1) )
				DoorSprite[i].spriteName = MainGameTextureNameList.door_open.ToString();
			else
				DoorSprite[i].spriteName = MainGameTextureNameList.door.ToString();
		}

		foreach ( OpenHouseData ohdata in HouseMainScript.OpenHouseDataList )
		{
			int n = ohdata.OpenHouseNumber - 1;

			if ( ohdata.bUICreatedDynamite )
			{
				if ( ohdata.bStartMessageDynamite == false )
				{
					ohdata.bStartMessageDynamite = true;
					DoorLabel[n].enabled = false;
					DoorBombSprite[n].enabled = true;
					fDynamiteDelayTime[n] = 0.0f;
					nDynamiteDrawTexture[n] = 0;
				}

				fDynamiteDelayTime[n] += Time.smoothDeltaTime;
				if ( fDynamiteDelayTime[n] >= 0.5f )
				{
					fDynamiteDelayTime[n] = 0.0f;
					nDynamiteDrawTexture[n] = 1 - nDynamiteDrawTexture[n];
				}
				DoorBombSprite[n].spriteName = DoorBombTextureName[nDynamiteDrawTexture[n]];

				// HouseDynamiteLeftSec stays 0 until the bomb is on the door.
				if ( HouseDynamiteLeftSec[n] > 0.0f && MaxDynamiteTime > 0.0f )
				{
					DoorBombGaugeSprite[n].fillAmount = HouseDynamiteLeftSec[n] / MaxDynamiteTime;
					DoorBombGaugeSprite[n].enabled = true;
				}
			}

			if ( ohdata.bUICreatedMissile && ohdata.bStartMessageMissile == false )
			{
				ohdata.bStartMessageMissile = true;
				DoorFireSprite[n].alpha = 0.0f;
				DoorFireSprite[n].enabled = true;
				TweenAlpha ta = TweenAlpha.Begin(DoorFireSprite[n].gameObject, 0.3f, 1.0f);
				ta.style = UITweener.Style.PingPong;
			}
		}
	}

	/// <summary>
	/// Picks the next friend to pass: TargetRankObjectList runs from the lowest weekly score up, so
	/// it is the first friend (not the player's own entry) whose score is still at or above the
	/// player's score with the bonus. The panel is hidden once every friend is passed.
	/// </summary>
	public void MainTargetChange()
	{
		if ( MainTargetObject == null )
		{
			MainTargetObject = GameObject.Find("MainTargetObject");
			// The tutorial hides the top right panel, the target with it.
			if ( MainTargetObject == null )
			{
				return;
			}
			MainTargetSprite = GetSpriteObjectComponent("MainTargetSprite");
			MainTargetHeroSprite = GetSpriteObjectComponent("MainTargetHeroSprite");
			MainTargetNameLabel = GetLabelObjectComponent("MainTargetNameLabel");
			MainTargetScoreLabel = GetLabelObjectComponent("MainTargetScoreLabel");
		}

		float fCurrentScore = ClientDataScript.CurrentScore;
		fCurrentScore += fCurrentScore * ClientDataScript.GetScoreBonus();

		bTargetStart = false;
		foreach ( TargetObjectData TargetData in TargetRankObjectList )
		{
			if ( TargetData.UserTable.localUser == false && TargetData.UserTable.WeekHighScore+1 > (int)fCurrentScore )
			{
				bTargetStart = true;
				nNextTargetScore = TargetData.UserTable.WeekHighScore+1;

				// The panel is only redrawn when the target changes.
				if ( PrevDrawNextTargetScore != nNextTargetScore )
				{
					PrevDrawNextTargetScore = nNextTargetScore;

					MainTargetNameLabel.text = TargetData.UserTable.nickname;
					MainTargetScoreLabel.text = TargetData.UserTable.WeekHighScore.ToString();
					MainTargetHeroSprite.spriteName = "hero" + TargetData.UserTable.userSelectedCharacter.ToString();

					// The top three wear their rank medal, as in the ranking list.
					if ( TargetData.RankOrder >= 1 && TargetData.RankOrder <= 3 )
					{
						MainTargetSprite.spriteName = TargetData.RankOrder.ToString() + "rank";
						MainTargetSprite.enabled = true;
					}
					else
					{
						MainTargetSprite.enabled = false;
					}
				}
				break;
			}
		}

		MainTargetObject.SetActive(bTargetStart);
	}
}
