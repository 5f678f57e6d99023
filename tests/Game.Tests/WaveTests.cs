using System.Linq;
using UnityEngine;
using Xunit;

// Later waves as a designer tries them: the wave set in the game before the patterns move on, then played as FightTests plays.
public class WaveTests
{
	// Wave 9 (level 8) brings the dragon (pattern 6) or Vayne (pattern 7) with the monsters they call;
	// the boss's HP is lowered and the hero's raised for a new hero. The boss's death clears the pattern and the wave goes on.
	[Theory]
	[InlineData(6)]
	[InlineData(7)]
	public void BossComesTakesShotsDiesAndTheWaveGoesOn(int nPattern)
	{
		FightTests Game = new FightTests();
		Game.NewUserInLobby();
		Game.StartGame(false);
		PatternDesign Boss = GameObject.Find("GameDataManager").GetComponent<GameDataManager>().PatternDesign[nPattern];
		if (Boss.DragonBoss)
		{
			Boss.DragonPattern.MaxDragonHP = 50;
		}
		else
		{
			Boss.VaynePattern.MaxVayneHP = 300;
		}
		PlayerAnimation Hero = EngineLoop.AllObjects.Select(Object => Object.GetComponent<PlayerAnimation>()).First(Script => Script != null);
		Hero.DefaultCharacterHP = Hero.CurrentCharacterHP = 5000;
		Game.User.CurrentLevel = 7;
		Game.Root.CurrentPatternCount = 2;
		Game.Root.LevelDesign[8].LevelPatternList = new int[] { nPattern };

		FightTests.Fight(() => BossShown() != null);
		GameObject Shown = BossShown();
		Assert.Equal(Boss.DragonBoss ? "MobDragon" : "MobBoss", Shown.tag);
		Assert.Equal(8, Game.User.CurrentLevel);
		FightTests.Fight(() => Shown == null);

		FightTests.Fight(() => Game.User.CurrentLevel == 9);
		int nDead = Game.User.MonsterDeadCount;
		FightTests.Fight(() => Game.User.MonsterDeadCount > nDead);
		Assert.Equal(9, Game.User.CurrentLevel);
		Assert.Equal(MainRoot.SceneEventChangeReason.MainGameScene, MainRoot.MainSceneEventReason);
	}

	static GameObject BossShown()
	{
		return EngineLoop.AllObjects.FirstOrDefault(Object => Object.activeInHierarchy && (Object.tag == "MobDragon" || Object.tag == "MobBoss"));
	}
}
