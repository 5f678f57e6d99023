using UnityEngine;

/// <summary>
/// The time bomb that a house leaves on its door (MobManager.CreateDynamite). It counts BombDealyTime
/// down while the game runs and shows the time left on the door HUD (UIMainGame.HouseDynamiteLeftSec).
/// Shots (MobManager.HitMob, tag "MobDynamite") take MonsterHP away; at 0 the bomb is defused. If the
/// time runs out first it explodes and hurts the player. Either way the door HUD is cleared and the
/// house entry is removed, so the house can open again.
/// </summary>
public class DynamiteAction : MonoBehaviour
{
	[HideInInspector]
	public int nMonsterID = -1;
	[HideInInspector]
	public int nHouseNumber = 0;

	public float BombDealyTime = 15.0f;
	public int MonsterHP = 30;
	public int BombDamage = 30;
	public int RewardScore = 100;

	public Animation AnimationComponent;
	public AnimationClip BombClip;
	public AnimationClip DieClip;
	public GameObject ExplosionPrefab = null;

	private ProbHouseMain HouseScript;
	private MainRoot MainRootScript;
	private UIMainGame UIMainGameScript;
	private UITutorial UITutorialScript;
	private ClientUserDataScript ClientDataScript;
	private GameObject PlayerObject;

	private float fLeftSec;
	private bool bStop = false;
	private bool bDie = false;
	private bool bRemove = false;

	void Start()
	{
		GameObject tHouse = GameObject.Find("HouseAnimation");
		HouseScript = tHouse.GetComponent<ProbHouseMain>();

		GameObject tMain = GameObject.Find("MainRoot");
		MainRootScript = tMain.GetComponent<MainRoot>();

		GameObject tUIMainGame = GameObject.Find("MainGameGUI");
		UIMainGameScript = tUIMainGame.GetComponent<UIMainGame>();

		GameObject tTutorial = GameObject.Find("TutorialGUI");
		UITutorialScript = tTutorial.GetComponent<UITutorial>();

		GameObject tData = GameObject.Find("ClientUserData");
		ClientDataScript = tData.GetComponent<ClientUserDataScript>();

		PlayerObject = GameObject.Find("Player");

		MainRootScript.ActiveMainGameEventChanged += new MainRoot.MainGameEventHandler(Instance_ActiveMainGameEventChanged);

		// BombDealyTime is read here, not in Awake, because MobManager sets it after the clone is
		// activated. The door gauge is full when the bomb is placed.
		fLeftSec = BombDealyTime;
		UIMainGameScript.MaxDynamiteTime = BombDealyTime;
		UIMainGameScript.HouseDynamiteLeftSec[nHouseNumber-1] = fLeftSec;

		AnimationComponent.Play(BombClip.name);
	}

	public void ReleaseEvent()
	{
		MainRootScript.ActiveMainGameEventChanged -= new MainRoot.MainGameEventHandler(Instance_ActiveMainGameEventChanged);
	}

	void Instance_ActiveMainGameEventChanged(object sender, MainRoot.MainGameEventChangeReason reason)
	{
		if (reason == MainRoot.MainGameEventChangeReason.None
		    || reason == MainRoot.MainGameEventChangeReason.LeadGameWait
		    || reason == MainRoot.MainGameEventChangeReason.Success)
		{
			RemoveDynamite();
		}
	}

	void Update()
	{
		if (MainRoot.MainSceneEventReason != MainRoot.SceneEventChangeReason.MainGameScene
		    && MainRoot.MainSceneEventReason != MainRoot.SceneEventChangeReason.TutorialScene)
		{
			return;
		}

		if (MainRoot.MainSceneEventReason == MainRoot.SceneEventChangeReason.TutorialScene)
		{
			if (UITutorialScript.enTutorialEvent == UITutorial.TutorialEvent.TutorialFailed
			    || UITutorialScript.enTutorialEvent == UITutorial.TutorialEvent.TutorialNPCFailed)
			{
				RemoveDynamite();
				return;
			}
		}

		// A defused bomb stays until its die clip has played.
		if (bDie)
		{
			if (!AnimationComponent.IsPlaying(DieClip.name))
			{
				RemoveDynamite();
			}
			return;
		}

		if (MainRootScript.MainGameEventReason != MainRoot.MainGameEventChangeReason.StartGame
		    && MainRootScript.MainGameEventReason != MainRoot.MainGameEventChangeReason.StartTutorialGame)
		{
			return;
		}

		// In the tutorial the bomb waits on its door until the dynamite step begins.
		if (bStop)
		{
			if (UITutorialScript.enTutorialEvent != UITutorial.TutorialEvent.TutorialDynamite)
			{
				return;
			}
			bStop = false;
		}

		fLeftSec -= Time.smoothDeltaTime;
		if (fLeftSec <= 0.0f)
		{
			fLeftSec = 0.0f;
			ExplodePlay();
			return;
		}

		UIMainGameScript.HouseDynamiteLeftSec[nHouseNumber-1] = fLeftSec;
	}

	/// <summary>
	/// Returns false once the shots have defused the bomb (or it was already defused).
	/// </summary>
	public bool HitPlay(int nDamage)
	{
		if (bDie || bRemove)
		{
			return false;
		}

		MonsterHP -= nDamage;
		if (MonsterHP > 0)
		{
			return true;
		}

		DiePlay();
		return false;
	}

	public void DiePlay()
	{
		if (bDie || bRemove)
		{
			return;
		}

		bDie = true;
		MonsterHP = 0;
		// The collider goes off so later shots pass through the falling bomb.
		collider.enabled = false;
		AnimationComponent.Play(DieClip.name);

		ClientDataScript.CurrentScore += RewardScore;

		if (MainRoot.MainSceneEventReason == MainRoot.SceneEventChangeReason.TutorialScene)
		{
			UITutorialScript.enTutorialEvent = UITutorial.TutorialEvent.TutorialDynamiteSuccess;
		}
	}

	void ExplodePlay()
	{
		if (ExplosionPrefab != null)
		{
			GameObject explosionInstance = (GameObject)Instantiate(ExplosionPrefab, transform.position, transform.rotation);
			Destroy(explosionInstance, 1.0f);
		}

		// Every direct child of the player object tagged Player takes the blast.
		for (int i = 0; i < PlayerObject.transform.childCount; i++)
		{
			Transform pchild = PlayerObject.transform.GetChild(i);

			if (pchild.tag == "Player")
			{
				PlayerAnimation ptempController = pchild.GetComponent<PlayerAnimation>();
				ptempController.UpdateDynamiteDamage(BombDamage);
			}
		}

		RemoveDynamite();
	}

	/// <summary>
	/// Called by MobManager in the tutorial: the bomb is placed but does not count down.
	/// </summary>
	public void StopTutorialAnimation()
	{
		bStop = true;
	}

	/// <summary>
	/// The door HUD is cleared before the house entry goes, since DisableDynamite looks the house up
	/// in that entry.
	/// </summary>
	void RemoveDynamite()
	{
		if (bRemove)
		{
			return;
		}
		bRemove = true;

		UIMainGameScript.DisableDynamite(nHouseNumber);
		UIMainGameScript.HouseDynamiteLeftSec[nHouseNumber-1] = 0.0f;
		HouseScript.DestroyMonster(nMonsterID);

		ReleaseEvent();
		Destroy(gameObject);
	}
}
