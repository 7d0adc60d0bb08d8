/*
 * Runs four separate checks on a fresh game. A tweened comet must reach its end position, and
 * repeated PlayMusic calls must reach every track in MusicList. Finishing boss 4 must cancel its
 * repeating SpawnShip invoke, and a recipe bought with too few blue crystals must show the blue
 * hint and the amount missing.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Faults once seen to give a wrong result, each checked where it showed.</summary>
public class FaultTests : GameTest
{
	[Fact]
	public void TweenScriptMovesItsObjectToTheTarget()
	{
		StartGame();
		var comet = Find("Comet").transform;
		Do("wait 4.2");
		Assert.Equal(new Vector3(80, 45, 10), comet.position);
	}

	[Fact]
	public void EveryMusicTrackCanPlayTheLastToo()
	{
		StartGame();
		var played = new HashSet<string>();
		var player = SoundController.Instance.MusicPlayer;
		// With the fixed seed 7 that GameTest passes, forty picks must together cover the whole
		// music list, including its last track.
		for (int i = 0; i < 40; i++)
		{
			Do("press SoundController PlayMusic");
			played.Add(player.clip.name);
		}
		Assert.Equal(SoundController.Instance.MusicList.Select(c => c.name).OrderBy(n => n), played.OrderBy(n => n));
	}

	[Fact]
	public void ClearingTheScreenStopsTheBossInPlay()
	{
		StartGame();
		Do("press LevelMenu Boss 4", "wait 1");
		var boss = Object.FindObjectsOfType(typeof(Boss)).Cast<Boss>().Single();
		// SpawnShip must be scheduled while the boss is alive, so the later check shows that
		// ending the stage cancels it.
		Assert.True(boss.GetComponent<Boss4Behaviour>().IsInvoking("SpawnShip"));
		FightBoss(boss);
		Assert.True(GameController.end_level);
		Assert.False(boss.GetComponent<Boss4Behaviour>().IsInvoking("SpawnShip"));
	}

	[Fact]
	public void RecipeShortfallIsShownInTheCrystalsItIsPaidIn()
	{
		StartWith("BlueCrystals i 3000");
		Do("hide LevelsScreen", "show BarScreen", "press BarController Load", "click Recipe(Clone)", "press Recipe(Clone) Buy");
		// The purchase is refused, so all 3000 crystals stay and NeedBlue reports the 2000 still
		// needed.
		Assert.Equal(3000, StatsController.BlueCrystals);
		Assert.True(Find("CrystalsHintB").activeSelf);
		Assert.False(Find("CrystalsHintR").activeSelf);
		Assert.Equal("2000", Find("NeedBlue").GetComponent<UILabel>().text);
	}
}
