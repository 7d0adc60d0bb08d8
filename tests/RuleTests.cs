/*
 * Checks game rules by setting static counters on GameController and StatsController directly,
 * then calling the methods that read them. The rules covered are rank, end-of-level rewards and
 * records, revive pricing and the final loss, skill delays, turret prices and crafting at the bar.
 * Each test starts its own game, often from a save built by StartWith, so the asserted values
 * depend on that save.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The rules the jobs rest on, checked through the running game.</summary>
public class RuleTests : GameTest
{
	[Fact]
	public void RankFollowsTheShareOfKillsAndOnBossStagesTheTime()
	{
		StartGame();
		Do("click Level1-1", "wait 1");
		var gc = GameController.Instance;
		GameController.EnemyCount = 100;
		// With EnemyCount at 100, each kill count is also a percentage, so 87 kills is 87 % and
		// must give rank 3.
		int[] killed = { 96, 92, 87, 75, 50 };
		int[] rank = { 5, 4, 3, 2, 1 };
		for (int i = 0; i < killed.Length; i++)
		{
			GameController.EnemyKilled = killed[i];
			Assert.Equal(rank[i], gc.getResult());
		}
		GameController.EnemyCount = 0;
		GameController.EnemyKilled = 0;
		Assert.Equal(0, gc.getResult());
		Do("press Interface ToLevels", "press LevelMenu Boss 1", "wait 1");
		// On a boss stage the rank comes from elapsed time instead: 45 s since start_time gives 4,
		// and 80 s gives 1.
		gc.start_time = Time.time - 45;
		Assert.Equal(4, gc.getResult());
		gc.start_time = Time.time - 80;
		Assert.Equal(1, gc.getResult());
	}

	[Fact]
	public void RewardsAddUpAndRecordsAndProgressOnlyRise()
	{
		StartWith("BestScore i 100000;RecordWaves i 9;progress i 6");
		Do("click Level1-1", "wait 1");
		GameController.EnemyCount = 10;
		GameController.EnemyKilled = 10;
		GameController.Instance.wave_count = 2;
		StatsController.turret_upgrades = 3;
		StatsController.EarthHP = StatsController.getPlanetMaxHP() / 2;
		// All 10 kills, 2 waves, 3 turret upgrades and half planet health give 700 + 600 + 500 =
		// 1800. The saved higher BestScore, RecordWaves and progress must not be lowered.
		GameController.Instance.endLevel();
		Assert.Equal(500 + 200, StatsController.InvadersReward);
		Assert.Equal(600, StatsController.TurretReward);
		Assert.Equal(500, StatsController.AlcoholReward);
		Assert.Equal(1800, StatsController.TotalReward);
		Assert.Equal(100000, PlayerPrefs.GetInt("BestScore"));
		Assert.Equal(9, PlayerPrefs.GetInt("RecordWaves"));
		Assert.Equal(6, PlayerPrefs.GetInt("progress"));
		Assert.Contains("TotalReward: 1800", Do("look"));
		// A saved progress of 40 is brought down to 24, both in memory and in the save.
		StartWith("progress i 40");
		Assert.Equal(24, StatsController.progress);
		Assert.Equal(24, PlayerPrefs.GetInt("progress"));
	}

	[Fact]
	public void ReplayResetsTheRevivePriceAndThreeVideosEndRevives()
	{
		FirstStage();
		Do("wait 2");
		StatsController.AttackEarth(1000);
		Do("wait 4", "press GameController TryRevive");
		Assert.Equal(10, GameController.RevivePrice);
		// The paid revive raised the price from 5 to 10, and Replay must put it back to 5.
		Do("press GameController Replay");
		Assert.Equal(5, GameController.RevivePrice);
		// three ads watched and too few crystals: the next fall is final
		for (int i = 0; i < 3; i++)
		{
			StatsController.AttackEarth(1000);
			Do("wait 4", "press GameController TryReviveVideo");
		}
		StatsController.Instance.SpendRedCrystals(StatsController.RedCrystals);
		StatsController.AttackEarth(1000);
		Do("wait 4");
		Assert.False(Find("ReviveMenu").activeInHierarchy);
		Assert.True(GameController.Instance.gameover);
		Assert.Contains("LoseMenu", Do("look"));
	}

	[Fact]
	public void SkillsWaitForTheirDelayEvenWithEnergyLeft()
	{
		FirstStage();
		Do("wait 4");
		StatsController.Energy = (int)StatsController.MaxEnergy;
		// After BombDelay has passed, a second missile press must be accepted and cost exactly
		// MissileCost.
		Do("button Button1", "wait " + StatsController.BombDelay);
		int energy = StatsController.Energy;
		Do("button Button1");
		Assert.Equal(energy - StatsController.MissileCost, StatsController.Energy);
		// Two slow-motion presses 0.1 s apart count once, because the second one comes inside the
		// skill's delay.
		Do("button Button3", "wait 0.1", "button Button3");
		Assert.Equal(2, Interface.missile_count);
		Assert.Equal(1, Interface.slow_mo_count);
	}

	[Fact]
	public void TurretPricesRiseByLevelAndTheIceCocktailHalvesThem()
	{
		// Turret levels 0 to 4 cost 500 up to 2000, and level 9 gives 500 again.
		Assert.Equal(new[] { 500, 800, 1200, 1600, 2000, 500 }, new[] { 0, 1, 2, 3, 4, 9 }.Select(StatsController.getTurretPrice));
		StartWith("IceTurret i 2;PowerUp i 11");
		Do("click Level1-1", "wait 1");
		for (int i = 0; i < 3; i++) Do("press Tutorial(Clone) Next");
		Assert.Equal(0.5f, StatsController.IceTurretDiscount);
		Do("button Button5", "click TurrelPlace1", "click BuildIce(Clone)");
		Assert.Equal(0, StatsController.GreenCrystals);
		Assert.Equal("250", Find("PriceTag(Clone)").GetComponent<UpgradeButton>().Price.text);
	}

	[Fact]
	public void MixingPaysFiveHundredForEachMissingIngredientAndKeepsTheLastShake()
	{
		StartWith("BlueCrystals i 900;Recipe1 i 1");
		// The save holds 900 blue crystals and the craft needs 1000, so crafting is refused with
		// 100 short. Once 100 more are added, it takes all 1000.
		Do("hide LevelsScreen", "show BarScreen", "press BarController Load", "click Recipe(Clone)", "press Recipe(Clone) Craft");
		Assert.Equal(900, StatsController.BlueCrystals);
		Assert.True(Find("CrystalsHintB").activeSelf);
		Assert.Equal("100", Find("NeedBlue").GetComponent<UILabel>().text);
		StatsController.addBlueCrystals(100);
		Do("press Recipe(Clone) Craft");
		Assert.Equal(0, StatsController.BlueCrystals);
		Assert.Equal(1, StatsController.getShake(BarController.RecipeType.BloodMoon));
		Do("wait 1.1", "press BarController Drink");
		Assert.Equal(1, StatsController.getShake(BarController.RecipeType.BloodMoon));
	}
}
