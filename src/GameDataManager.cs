using UnityEngine;

/// <summary>
/// The game's level patterns and the state of one game on "GameDataManager". PatternDesign and
/// TutorialPatternDesign are designer data; MainRoot.LevelDesign picks patterns by index. The
/// flags are 1 when on: StartRushEnabled, ShieldEnabled and LeadGameEnabled are set by UIConnect
/// from the items taken into the game, and ShowTime while the show time (berserk) runs.
/// </summary>
public class GameDataManager : MonoBehaviour
{
	public PatternDesign[]	PatternDesign = new PatternDesign[0];
	public PatternDesign	TutorialPatternDesign;

	/// <summary>
	/// The show-time gauge's target for the first show time of a game, the second, and so on; the
	/// last entry holds for every later one.
	/// </summary>
	public int[]	ShowTimeScoreList = new int[] { 500 };

	/// <summary>
	/// The tutorial's kill stages end at these dead counts: two zombies, then six more (UITutorial
	/// puts the count back to 0 and 2 when a stage is retried).
	/// </summary>
	public int		TutorialMonsterKillCount = 2;
	public int		TutorialManyMonsterKillCount = 8;

	[HideInInspector]
	public int		StartRushEnabled;
	[HideInInspector]
	public int		ShieldEnabled;
	[HideInInspector]
	public int		LeadGameEnabled;
	[HideInInspector]
	public int		ShowTime;
	[HideInInspector]
	public bool		Tutorial;

	private int		nShowTimeCount;

	private ClientUserDataScript	ClientDataScript;
	private GameItemDataScript		itemDataScript;
	private PlayerManager			PlayerScript;
	private UIMainGame				UIMainGameScript;
	private UITutorial				UITutorialScript;

	void Start()
	{
		GameObject ClientUserData = GameObject.Find("ClientUserData");
		ClientDataScript = ClientUserData.GetComponent<ClientUserDataScript>();

		GameObject ItemDataObject = GameObject.Find("GameItemDataSettings");
		itemDataScript = ItemDataObject.GetComponent<GameItemDataScript>();

		GameObject Player = GameObject.Find("Player");
		PlayerScript = Player.GetComponent<PlayerManager>();

		GameObject MainGameGUI = GameObject.Find("MainGameGUI");
		UIMainGameScript = MainGameGUI.GetComponent<UIMainGame>();

		GameObject TutorialGUI = GameObject.Find("TutorialGUI");
		UITutorialScript = TutorialGUI.GetComponent<UITutorial>();
	}

	/// <summary>
	/// Turns every item off; UIConnect then turns on the ones the player takes into the game.
	/// </summary>
	public void Release()
	{
		StartRushEnabled = 0;
		ShieldEnabled = 0;
		LeadGameEnabled = 0;
	}

	private void StartRelease()
	{
		Release();
		ShowTime = 0;
		nShowTimeCount = 0;
	}

	/// <summary>
	/// A new game. The random box's berserk bonus starts the show-time gauge half full; MainRoot
	/// has already emptied it through ClientUserDataScript.StartGameRelease.
	/// </summary>
	public void SetStartGame()
	{
		StartRelease();

		if (itemDataScript.RandomBoxType == (int)UIItemSelect.RandomBoxType.BerserkMode)
		{
			ClientDataScript.CurrentShowTimeScore = GetCurrentShowTimeScore() / 2;
		}
	}

	public void SetStartGuest()
	{
		StartRelease();
	}

	/// <summary>
	/// A new tutorial run: the tutorial goes back to its first step, which SetNextTutorial enters
	/// when the tutorial's first wait begins.
	/// </summary>
	public void SetStartTutorial()
	{
		StartRelease();
		UITutorialScript.enTutorialEvent = UITutorial.TutorialEvent.TutorialNone;
	}

	public int GetCurrentShowTimeScore()
	{
		int nIndex = System.Math.Min(nShowTimeCount, ShowTimeScoreList.Length - 1);
		return ShowTimeScoreList[nIndex];
	}

	/// <summary>
	/// Starts the show time once the gauge is full: the hero's show time and the gauge's warning.
	/// </summary>
	public void SetShowTime()
	{
		ShowTime = 1;
		PlayerScript.SetShowTime();
		UIMainGameScript.SetShowTimeWarning();
	}

	/// <summary>
	/// Ends a running show time: the gauge starts again from empty towards the next target. Does
	/// nothing when no show time runs, as when the hero dies outside one.
	/// </summary>
	public void DisableShowTime()
	{
		if (ShowTime != 1)
		{
			return;
		}

		ShowTime = 0;
		nShowTimeCount++;
		ClientDataScript.CurrentShowTimeScore = 0;
		PlayerScript.DisableShowTime();
		UIMainGameScript.DisableShowTimeWarning();
	}

	/// <summary>
	/// Moves the tutorial on at the steps nothing else ends: the first wait starts it, and a kill
	/// stage succeeds once the dead count reaches the stage's goal.
	/// </summary>
	public void SetNextTutorial()
	{
		switch (UITutorialScript.enTutorialEvent)
		{
		case UITutorial.TutorialEvent.TutorialNone:
			UITutorialScript.enTutorialEvent = UITutorial.TutorialEvent.TutorialStart;
			break;
		case UITutorial.TutorialEvent.TutorialMonsterKill:
			if (ClientDataScript.TutorialMonsterDeadCount >= TutorialMonsterKillCount)
			{
				UITutorialScript.enTutorialEvent = UITutorial.TutorialEvent.TutorialMonsterKillSuccess;
			}
			break;
		case UITutorial.TutorialEvent.TutorialManyMonsterKill:
			if (ClientDataScript.TutorialMonsterDeadCount >= TutorialManyMonsterKillCount)
			{
				UITutorialScript.enTutorialEvent = UITutorial.TutorialEvent.TutorialManyMonsterKillSuccess;
			}
			break;
		}
	}
}
