/*
 * Checks the level map built from saved progress, a full first-stage run that saves its reward,
 * and three timed behaviours during play.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class StageTests : GameTest
{
	[Fact]
	public void LevelMapIsDrawnFromTheSave()
	{
		StartWith("progress i 5;BlueCrystals i 700");
		Assert.Equal(700, StatsController.BlueCrystals);
		// With progress 5, Level2-1 has status 1, Level2-2 status 2 and Level2-3 status 0.
		Assert.Equal(1, Find("Level2-1").GetComponent<LevelButton>().status);
		Assert.Equal(2, Find("Level2-2").GetComponent<LevelButton>().status);
		Assert.Equal(0, Find("Level2-3").GetComponent<LevelButton>().status);
		Assert.True(Find("SurvivalButton").activeSelf);
		Assert.False(Find("LockedSurvival").activeSelf);
		Assert.False(Find("Message").activeSelf);
		Do("click Hidden3");
		Assert.True(Find("Message").activeSelf);
		NoErrors();
	}

	[Fact]
	public void PlayingTheFirstStageToItsResult()
	{
		FirstStage();
		Assert.Contains("wave 1 !", Do("wait 3", "look"));
		Fight(40);
		string screen = Do("look");
		Assert.Contains("ResultScreen", screen);
		Assert.Equal(1, PlayerPrefs.GetInt("progress"));
		// On a fresh save the whole reward becomes both the best score and the blue crystal
		// balance.
		Assert.Equal(StatsController.TotalReward, PlayerPrefs.GetInt("BestScore"));
		Assert.Equal(StatsController.TotalReward, StatsController.BlueCrystals);
		Assert.Contains("TotalReward: " + StatsController.TotalReward, screen);
		Do("press Interface ToLevels");
		// Clearing Level1-1 gives Level1-2 the same status 2 that Level2-2 has in the map test.
		Assert.Equal(2, Find("Level1-2").GetComponent<LevelButton>().status);
		Assert.Contains("planet 1 level 1 ", Do("click Level1-1", "wait 1", "look"));
		NoErrors();
	}

	/// <summary>A ship that gets past drains the planet ten times at most; the planet turns steadily; the idle ship bobs in place.</summary>
	[Fact]
	public void AThiefStealsTenTimesThePlanetTurnsAndTheIdleShipBobs()
	{
		StartGame();
		Do("click Level1-1", "wait 3");
		// a slow ship past the planet line
		var thief = (GameObject)Object.Instantiate(GameController.Instance.EnemyStorage[0], new Vector3(-25, 0, 0), Quaternion.identity);
		thief.GetComponent<Enemy>().Speed = 0.1f;
		Do("wait 6");
		Assert.Equal(StatsController.getPlanetMaxHP() - 20, StatsController.EarthHP);
		for (int i = 0; i < 3; i++) Do("press Tutorial(Clone) Next");
		var planet = EarthController.Instance.transform;
		float turned = planet.rotation.eulerAngles.z;
		Do("wait 1");
		// Differences are taken modulo 360 so a wrap still reads right: 350 to 15 gives (15 - 350
		// + 360) % 360 = 25, compared to one decimal place.
		Assert.Equal(25, (planet.rotation.eulerAngles.z - turned + 360) % 360, 1);
		float x = PlayerController.Instance.transform.position.x;
		for (int i = 0; i < 40; i++)
		{
			Do("wait 0.05");
			Assert.InRange(PlayerController.Instance.transform.position.x, x - 0.5f, x + 0.5f);
		}
	}
}
