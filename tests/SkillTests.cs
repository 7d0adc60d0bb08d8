/*
 * Checks the active skills, the rage item and build mode on live stages, earning energy with
 * GameTest's Fight. The skill test uses its skills one after another in a single survival session.
 * Each step therefore depends on the energy, cooldowns and counters left by the step before.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class SkillTests : GameTest
{
	void FightUntilEnergy(int energy)
	{
		// Fights one second at a time, for at most 60 seconds, until the energy reaches the
		// amount. The assert fails if it never does.
		for (int i = 0; i < 60 && StatsController.Energy < energy; i++)
			Fight(1);
		Assert.True(StatsController.Energy >= energy);
	}

	static int PlayerMissiles()
	{
		return Object.FindObjectsOfType(typeof(Missile)).Cast<Missile>().Count(m => m.TypeOfMissile == MissileType.player);
	}

	[Fact]
	public void SkillsCostEnergyAndWaitForTheirDelay()
	{
		StartWith("progress i 4");
		Do("click SurvivalButton", "wait 4");
		FightUntilEnergy(StatsController.MissileCost);
		int energy = StatsController.Energy;
		Do("button Button1");
		Assert.Equal(energy - StatsController.MissileCost, StatsController.Energy);
		Assert.Equal(1, PlayerMissiles());
		// An immediate second press must be refused and leave the energy untouched.
		Do("button Button1");
		Assert.Equal(energy - StatsController.MissileCost, StatsController.Energy);

		StatsController.AttackEarth(40);
		float hurt = StatsController.EarthHP;
		// This first heal press must change nothing, and the next one comes after fighting up to
		// HealCost.
		Do("button Button4");
		Assert.Equal(hurt, StatsController.EarthHP);
		FightUntilEnergy(Interface.Instance.HealCost);
		hurt = StatsController.EarthHP;
		Do("button Button4");
		Assert.True(StatsController.EarthHP > hurt);

		FightUntilEnergy(StatsController.SlowMoCost);
		Do("button Button3");
		Assert.Equal(0.5f, Time.timeScale);
		Assert.True(GameController.Instance.slowMotion);
		// Eleven seconds of fighting must outlast slow motion and bring the time scale back to 1.
		Fight(11);
		Assert.False(GameController.Instance.slowMotion);
		Assert.Equal(1f, Time.timeScale);

		FightUntilEnergy(StatsController.ShieldCost);
		Do("button Button2");
		Assert.True(PlayerController.Instance.ShieldEnabled && StatsController.isShield);
		energy = StatsController.Energy;
		Do("wait 2");
		// The raised shield must drain twice ShieldCost over two seconds.
		Assert.Equal(energy - 2 * StatsController.ShieldCost, StatsController.Energy);
		Do("wait 6");
		Assert.False(PlayerController.Instance.ShieldEnabled || StatsController.isShield);
		// Missile, heal, slow motion and shield each succeeded once, so the counters add up to 4.
		Assert.Equal(4, Interface.missile_count + Interface.shiled_count + Interface.heal_count + Interface.slow_mo_count);
		NoErrors();
	}

	/// <summary>A shield raised while the ship's two-second start shield is up lasts its own time.</summary>
	[Fact]
	public void TheShieldOutlastsTheStartShield()
	{
		StartWith("progress i 1;tutorial i 1");
		// The shield is raised 0.5 s in, inside the 2 s start shield, and must still be up 3 s
		// later.
		Do("click Level1-2", "wait 0.5", "button Button2", "wait 3");
		Assert.True(StatsController.isShield);
		Assert.True(PlayerController.Instance.ShieldEnabled);
	}

	[Fact]
	public void TheRageItemStartsRageForItsTime()
	{
		FirstStage();
		// The item is placed on the ship so that it is picked up at once.
		Object.Instantiate(ObjectStorage.Instance.GetObject("Item_rage"), PlayerController.Instance.transform.position, Quaternion.identity);
		Do("wait 0.2");
		Assert.True(StatsController.RageMode);
		Assert.True(Find("RageSky(Clone)").activeSelf);
		// During rage the hexagons' _TintColor is RageColor, and afterwards it returns to the
		// matrix colour.
		Assert.Equal(StatsController.Instance.RageColor, Generator.Instance.Hexagons[0].renderer.material.GetColor("_TintColor"));
		Do("wait 1", "button Fire1");
		Assert.True(Host.Live().Any(g => g.name == "SnowBullet(Clone)"));
		Do("wait 4");
		Assert.False(StatsController.RageMode);
		Assert.False(Find("RageSky(Clone)").activeSelf);
		Assert.Equal(Generator.Instance.GetMatrixColor(), Generator.Instance.Hexagons[0].renderer.material.GetColor("_TintColor"));
		NoErrors();
	}

	[Fact]
	public void BuildModeInstallsUpgradesAndSellsTurretsThatFire()
	{
		FirstStage();
		Do("wait 1");
		Assert.Equal(Color.green, Find("BuildSprite").GetComponent<UISprite>().color);
		Do("wait 5", "button Button5");
		Assert.True(Interface.BuildMode);
		Assert.Contains("BuildInterface", Do("look"));
		// In build mode no enemy spawns and no ship moves over 3 s, and the planet stays at full
		// health.
		int made = GameController.EnemyCount;
		var ships = GameObject.FindGameObjectsWithTag("ship").Select(g => g.transform.position).ToList();
		Assert.NotEmpty(ships);
		Do("wait 3");
		Assert.Equal(made, GameController.EnemyCount);
		Assert.Equal(ships, GameObject.FindGameObjectsWithTag("ship").Select(g => g.transform.position));
		Assert.Equal(StatsController.getPlanetMaxHP(), StatsController.EarthHP);
		Do("click TurrelPlace1");
		Assert.NotNull(Find("BuildEnergy(Clone)"));
		Assert.False(Find("BuildFire(Clone)").activeSelf);
		// Building the energy turret takes every green crystal, and its upgrade tag then shows
		// 500.
		Do("click BuildEnergy(Clone)");
		Assert.Equal(0, StatsController.GreenCrystals);
		Assert.Equal(1, GameController.TurretCount);
		Assert.Equal("500", Find("PriceTag(Clone)").GetComponent<UpgradeButton>().Price.text);
		Do("wait 1.1");
		Assert.Equal(Color.white, Find("BuildSprite").GetComponent<UISprite>().color);
		StatsController.addGreenCrystals(500);
		Do("click PriceTag(Clone)");
		Assert.Equal(0, StatsController.GreenCrystals);
		Assert.Equal(2, StatsController.getTurretLevel(0));
		Do("button Button5", "wait 5");
		Assert.True(Host.Live().Any(g => g.tag == "turrel"));
		// Selling the level-2 turret returns 150 green crystals and leaves no Turrel alive.
		Do("button Button5", "click TurrelPlace1", "click SellTag(Clone)");
		Assert.Equal(150, StatsController.GreenCrystals);
		Assert.Empty(Object.FindObjectsOfType(typeof(Turrel)));
		NoErrors();
	}
}
