/*
 * Drives the first stages and survival mode through scripted input and waits, then checks static
 * counters in StatsController and GameController and what the screen shows. Most tests reach or
 * lose the first stage through FirstStage or LoseFirstStage, then issue Do commands in order and
 * assert after each step. The revive test depends on the price and the menu carrying over from one
 * fall to the next. Most end with NoErrors.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class StageFlowTests : GameTest
{
	/// <summary>Lets the enemies through until the planet falls and the revive menu shows.</summary>
	void LoseFirstStage()
	{
		FirstStage();
		// Waits at most 90 one-second steps and stops as soon as the revive menu is active; the
		// assert below fails the test if the planet never fell within that bound.
		for (int i = 0; i < 90 && !Find("ReviveMenu").activeInHierarchy; i++) Do("wait 1");
		Assert.True(Find("ReviveMenu").activeInHierarchy);
	}

	[Fact]
	public void LootIsPickedUpAndAutoLootPullsItIn()
	{
		StartGame("--prefs", Save("PowerUp i 2"));
		Do("click Level1-1", "wait 1");
		var ship = PlayerController.Instance.transform.position;
		// Loot is placed relative to the ship: two drops a few units away, which are expected to
		// be collected within the three-second wait, and one 120 units off to the right.
		Object.Instantiate(ObjectStorage.Instance.GetObject("GreenCrystal"), ship + new Vector3(30, 20, 0), Quaternion.identity);
		Object.Instantiate(ObjectStorage.Instance.GetObject("Item_hp"), ship + new Vector3(40, -10, 0), Quaternion.identity);
		var far = (GameObject)Object.Instantiate(ObjectStorage.Instance.GetObject("Item_energy"), ship + new Vector3(120, 0, 0), Quaternion.identity);
		int green = StatsController.GreenCrystals;
		Do("wait 3");
		// The crystal adds exactly CrystalPrice green crystals to the count read before the wait.
		Assert.Equal(green + StatsController.CrystalPrice, StatsController.GreenCrystals);
		Assert.Equal(4, StatsController.UniversalHP);
		// far != null uses Unity's destroyed-object check, so the distant energy item must still
		// exist and must not have been pulled in.
		Assert.True(far != null && !far.GetComponent<Item>().magnited);
		NoErrors();
	}

	[Fact]
	public void AsteroidsCrossTheFieldHitTheShipAndBreakUnderFire()
	{
		FirstStage();
		Do("wait 6");
		Assert.True(GameController.AsteroidCount > 0);
		// Asteroids carry the trash tag; the first one found is tracked and must move toward
		// smaller x within half a second.
		var rock = GameObject.FindGameObjectsWithTag("trash").First();
		float x = rock.transform.position.x;
		Do("wait 0.5");
		Assert.True(rock.transform.position.x < x);
		// fly into its way
		for (int i = 0; i < 100 && StatsController.UniversalHP == 3; i++)
		{
			// Each step moves the ship 0.1 s up (W) or down (S) toward the rock's height, or waits
			// once within 2 units, for at most 100 steps or until an HP is lost.
			float dy = rock.transform.position.y - PlayerController.Instance.transform.position.y;
			Do(Mathf.Abs(dy) < 2 ? "wait 0.1" : dy > 0 ? "key W 0.1" : "key S 0.1");
		}
		// The collision costs exactly one HP, from 3 to 2, and does not count as a kill.
		Assert.Equal(2, StatsController.UniversalHP);
		Assert.Equal(0, GameController.AsteroidKilled);
		// shoot one down once the ship is back
		Do("wait 3");
		for (int i = 0; i < 200 && GameController.AsteroidKilled == 0; i++)
		{
			// Targets the trash with the smallest x on each step; with none present dy is 0, so
			// the ship fires in place.
			var next = GameObject.FindGameObjectsWithTag("trash").OrderBy(t => t.transform.position.x).FirstOrDefault();
			float dy = next == null ? 0 : next.transform.position.y - PlayerController.Instance.transform.position.y;
			Do(Mathf.Abs(dy) < 2 ? "button Fire1" : dy > 0 ? "key W 0.1" : "key S 0.1", "wait 0.1");
		}
		Assert.Equal(1, GameController.AsteroidKilled);
		NoErrors();
	}

	[Fact]
	public void GameOverReviveWithCrystalsWithAnAdAndGiveUp()
	{
		LoseFirstStage();
		// While the revive menu is open the game is paused with timeScale 0 and the planet sits at
		// 0 HP.
		Assert.Equal(0f, Time.timeScale);
		Assert.Equal(0, StatsController.EarthHP);
		Assert.Contains("RevivePrice: 5", Do("look"));
		// 400 red crystals on desktop; the first revive costs 5, the next 10
		Do("press GameController TryRevive");
		// TryRevive takes the price from the red crystals, 400 - 5 = 395, resumes time, hides the
		// menu and refills the planet to its maximum.
		Assert.Equal(395, StatsController.RedCrystals);
		Assert.Equal(1f, Time.timeScale);
		Assert.False(Find("ReviveMenu").activeInHierarchy);
		Assert.Equal(StatsController.getPlanetMaxHP(), StatsController.EarthHP);
		Assert.Equal(10, GameController.RevivePrice);
		// the next fall is revived by watching an ad
		StatsController.AttackEarth(1000);
		Do("wait 4");
		Assert.True(Find("ReviveMenu").activeInHierarchy);
		Do("press GameController TryReviveVideo");
		// The ad revive counts one watch and resumes the game just as the crystal revive does.
		Assert.Equal(1, GameController.ReviveWatchCount);
		Assert.False(Find("ReviveMenu").activeInHierarchy);
		Assert.Equal(1f, Time.timeScale);
		// the third time the player gives up
		StatsController.AttackEarth(1000);
		Do("wait 4", "press GameController SkipRevive");
		string screen = Do("look");
		Assert.Contains("LoseMenu", screen);
		Assert.Contains("CatHint", screen);
		Assert.True(GameController.Instance.gameover);
		NoErrors();
	}

	[Fact]
	public void TooFewRedCrystalsReviveNothing()
	{
		LoseFirstStage();
		// Leaves exactly 3 red crystals, fewer than the 5 the first revive costs.
		StatsController.Instance.SpendRedCrystals(StatsController.RedCrystals - 3);
		Do("press GameController TryRevive");
		// With too few crystals TryRevive changes nothing: the count stays 3, the menu stays open
		// and time stays stopped.
		Assert.Equal(3, StatsController.RedCrystals);
		Assert.True(Find("ReviveMenu").activeInHierarchy);
		Assert.Equal(0f, Time.timeScale);
	}

	[Fact]
	public void PauseResumeReplayAndBackToTheMap()
	{
		FirstStage();
		Do("wait 6");
		var enemy = GameObject.FindGameObjectsWithTag("ship").First();
		// The enemy's x is read after pausing and must not change over two seconds, then must
		// decrease within a second of resuming.
		Do("press Interface PressPause");
		Assert.Contains("PauseMenu", Do("look"));
		float x = enemy.transform.position.x;
		Do("wait 2");
		Assert.Equal(x, enemy.transform.position.x);
		Do("press Interface PressPause", "wait 1");
		Assert.True(enemy.transform.position.x < x);
		// Replay clears every enemy at once, and five seconds later the restarted stage is on its
		// first wave.
		Do("press GameController Replay");
		Assert.Equal(0, GameController.EnemyCount);
		Assert.Empty(GameObject.FindGameObjectsWithTag("ship"));
		Do("wait 5");
		Assert.Equal(1, GameController.Instance.wave_count);
		Do("press Interface ToLevels", "wait 5");
		Assert.Contains("panels: LevelsScreen", Do("look"));
		Assert.Empty(GameObject.FindGameObjectsWithTag("ship"));
		NoErrors();
	}

	[Fact]
	public void SurvivalRunsEndlessWavesAndKeepsTheRecord()
	{
		// With progress 3 the survival button stays hidden; restarting with progress 4 makes it
		// clickable.
		StartGame("--prefs", Save("progress i 3"));
		Assert.False(Find("SurvivalButton").activeInHierarchy);
		Start("--prefs", Save("progress i 4"));
		Do("wait 1", "click SurvivalButton");
		Assert.True(StatsController.Survival);
		Fight(60);
		Assert.True(GameController.Instance.wave_count >= 2);
		StatsController.AttackEarth(1000);
		Do("wait 4", "press GameController SkipRevive");
		// After giving up, the number of waves reached is stored as RecordWaves and the result
		// screen shows.
		Assert.Equal(GameController.Instance.wave_count, PlayerPrefs.GetInt("RecordWaves"));
		Assert.Contains("ResultScreen", Do("look"));
		NoErrors();
	}

	[Fact]
	public void TheFirstStageTeachesThreeTipsBeforeControlsOpen()
	{
		StartGame();
		Do("click Level1-1", "wait 2");
		var tutorial = Find("Tutorial(Clone)").GetComponent<Tutorial>();
		// The first stage opens on Tip1 with player controls locked.
		Assert.True(tutorial.Tip1.activeSelf);
		Assert.False(GameController.allowControls);
		Do("press Tutorial(Clone) Next");
		Assert.True(tutorial.Tip2.activeSelf && !tutorial.Tip1.activeSelf);
		Do("press Tutorial(Clone) Next", "press Tutorial(Clone) Next");
		// After the third Next the tutorial object is destroyed, which Unity's == null reports,
		// and controls are unlocked.
		Assert.True(tutorial == null);
		Assert.True(GameController.allowControls);
		Assert.Contains("PlayInterface", Do("look"));
		NoErrors();
	}
}
