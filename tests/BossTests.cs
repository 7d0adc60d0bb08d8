/*
 * Plays each of the six boss stages, opened from the level menu. On each stage the test checks the
 * boss's own attack while it runs, then uses FightBoss until GameController.end_level is set. It
 * then compares the saved records and the crystal payout. A second test lines the ship up with the
 * first boss, fires once and checks that the health bar's drop matches the damage number shown.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class BossTests : GameTest
{
	/// <summary>
	/// Counts live components of type T that pass the filter, so z =&gt; true counts every one.
	/// </summary>
	static int Count<T>(System.Func<T, bool> which) where T : Component
	{
		return Object.FindObjectsOfType(typeof(T)).Cast<T>().Count(which);
	}

	/// <summary>Each boss shows its own attack, breaks apart as it is shot and pays 500 x its id when it dies.</summary>
	[Fact]
	public void EveryBossAttacksInItsOwnWayBreaksAndPays()
	{
		for (int id = 1; id <= 6; id++)
		{
			StartGame();
			Do("press LevelMenu Boss " + id, "wait 8");
			var boss = Object.FindObjectsOfType(typeof(Boss)).Cast<Boss>().Single();
			Assert.Equal(id, boss.BossID);
			Assert.True(Find("BossHP").activeInHierarchy);
			switch (id)
			{
				case 1:
					Assert.True(Count<Missile>(m => m.TypeOfMissile == MissileType.boss) > 0);
					Assert.True(StatsController.UniversalHP < 3);
					break;
				case 2:
					// The boss's last child is taken as the laser, and its z rotation must change
					// within two seconds.
					var laser = boss.transform.GetChild(boss.transform.childCount - 1).GetComponent<Boss2Behaviour>().transform;
					var turn = laser.rotation;
					Do("wait 2");
					Assert.NotEqual(turn.eulerAngles.z, laser.rotation.eulerAngles.z);
					break;
				case 3:
					Assert.Equal(7, Count<IceZone>(z => true));
					Do("wait 3.5");
					Assert.True(Count<Missile>(m => m.TypeOfMissile == MissileType.mine) > 0);
					break;
				case 4: Assert.True(Count<Enemy>(e => e.ID == 4) > 0); break;
				case 5:
					Assert.True(Count<Missile>(m => m.name.StartsWith("EnergyOrb")) > 0);
					Assert.True(StatsController.UniversalHP < 3);
					break;
				case 6: Assert.True(Count<Bullet>(b => b.name.StartsWith("Lazer")) > 0); break;
			}
			int blue = StatsController.BlueCrystals;
			FightBoss(boss);
			Assert.False(boss.GetComponent<Boss>().CrashParts[0].activeSelf);
			Assert.Equal(1, PlayerPrefs.GetInt("boss" + id));
			Assert.Equal(4 * id, PlayerPrefs.GetInt("progress"));
			// The payout is the crystals held before the fight, plus 500 per boss id, plus the
			// stage's TotalReward. For boss 3 that is 1500 on top of TotalReward.
			Assert.Equal(blue + 500 * id + StatsController.TotalReward, StatsController.BlueCrystals);
			Assert.Contains("ResultScreen", Do("look"));
			NoErrors();
		}
	}

	/// <summary>A double shot's two hits land together: the boss loses what its damage number shows.</summary>
	[Fact]
	public void EveryHitOnTheBossCounts()
	{
		StartWith("Damage i 2");
		Do("press LevelMenu Boss 1", "wait 8");
		var boss = Object.FindObjectsOfType(typeof(Boss)).Cast<Boss>().Single();
		// Nudges the ship in 0.1 s key presses, at most 30 of them, until it is within 3 units of
		// the boss's height so the shot can land.
		for (int i = 0; i < 30 && Mathf.Abs(boss.transform.position.y - PlayerController.Instance.transform.position.y) > 3; i++)
			Do(boss.transform.position.y > PlayerController.Instance.transform.position.y ? "key W 0.1" : "key S 0.1");
		var bar = Find("BossHPBar").GetComponent<UISprite>();
		float before = bar.fillAmount;
		Do("button Fire1", "wait 1.5");
		int shown = int.Parse(Find("DamageText(Clone)").GetComponent<GUIText>().text);
		// The lost fraction of the bar times MaxHealth must match the shown number to one decimal.
		// For example, a drop from 1.0 to 0.9 on a 200-health boss must show 20.
		Assert.Equal(shown, (before - bar.fillAmount) * boss.MaxHealth, 1);
	}
}
