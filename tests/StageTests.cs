using System.IO;
using UnityEngine;
using Xunit;

public class StageTests : GameTest
{
	[Fact]
	public void J2_LevelMapIsDrawnFromTheSave()
	{
		StartWith("progress i 5;BlueCrystals i 700");
		Assert.Equal(700, StatsController.BlueCrystals);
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
	public void J3_PlayingTheFirstStageToItsResult()
	{
		FirstStage();
		Assert.Contains("wave 1 !", Do("wait 3", "look"));
		Fight(40);
		string screen = Do("look");
		Assert.Contains("ResultScreen", screen);
		Assert.Equal(1, PlayerPrefs.GetInt("progress"));
		Assert.Equal(StatsController.TotalReward, PlayerPrefs.GetInt("BestScore"));
		Assert.Equal(StatsController.TotalReward, StatsController.BlueCrystals);
		Assert.Contains("TotalReward: " + StatsController.TotalReward, screen);
		Do("press Interface ToLevels");
		Assert.Equal(2, Find("Level1-2").GetComponent<LevelButton>().status);
		Assert.Contains("planet 1 level 1 ", Do("click Level1-1", "wait 1", "look"));
		NoErrors();
	}
}
