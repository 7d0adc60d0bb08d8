/*
 * Exercises the screens between stages through the GameTest harness. StartWith seeds saved values,
 * given as name, type letter and value joined by semicolons, with an optional --mobile flag. Do
 * runs host commands that hide, show, press, click, drag or wait, and "look" returns text that can
 * be searched. The static fields of StatsController and PlayerController and the PlayerPrefs keys
 * are then read back, and NoErrors closes most tests.
 */
using System.IO;
using System.Linq;
using Soomla.Store;
using UnityEngine;
using Xunit;

public class BetweenStagesTests : GameTest
{
	static string Label(string name) { return Host.Find(name).GetComponent<UILabel>().text; }

	[Fact]
	public void ShopUpgradesCostBlueCrystalsUpToLevelFive()
	{
		StartWith("BlueCrystals i 40000");
		Do("hide LevelsScreen", "show ShopScreen");
		Assert.Equal("2000", Label("labelPowerPrice"));
		// Six presses against a cap of five: the sixth is refused, so 30000 of the 40000 is spent
		// and the label switches to "max".
		for (int i = 0; i < 6; i++) Do("press Shop AddPower");
		Assert.Equal(5, PlayerPrefs.GetInt("Damage"));
		Assert.Equal("max", Label("labelPowerPrice"));
		Assert.Equal(40000 - (2000 + 4000 + 6000 + 8000 + 10000), StatsController.BlueCrystals);
		Assert.True(Find("PowerBarPoint4").GetComponent<SkillPoint>().filled_sprite.activeSelf);
		// The 10000 left pays for every press here but the last, which leaves IceTurret at 0 and
		// the balance at exactly 0.
		Do("press Shop AddPlanetDefence", "press Shop AddEnergy", "press Shop UpgradeEnergyT", "press Shop UpgradeFireT", "press Shop UpgradeIceT");
		Assert.Equal(1, PlayerPrefs.GetInt("Planet"));
		Assert.Equal(1, PlayerPrefs.GetInt("EnergyLevel"));
		Assert.Equal(2, PlayerPrefs.GetInt("EnergyTurret"));
		Assert.Equal(1, PlayerPrefs.GetInt("FireTurret"));
		Assert.Equal(0, PlayerPrefs.GetInt("IceTurret"));
		Assert.Equal(0, StatsController.BlueCrystals);
		Assert.Equal("0", Label("CrystalLabel"));
		NoErrors();
	}

	[Fact]
	public void ShipsAreBrowsedBoughtWithRedCrystalsAndRidden()
	{
		StartWith("");
		Do("hide LevelsScreen", "show ShopScreen");
		Assert.True(Find("RideButton").activeSelf);
		// Screen coordinates: a drag from x 700 to x 500 browses to the next ship, which is not
		// owned yet and so shows a price.
		Do("drag 700 400 500 400");
		Assert.Equal("100", Label("ShipPrice"));
		Assert.True(Find("BuyButton").activeSelf);
		// Riding a ship that is not owned is refused, so SkinID stays 1.
		Do("press Shop Ride");
		Assert.Equal(1, StatsController.SkinID);
		Do("press Shop Buy", "press Shop Ride");
		Assert.Equal(300, StatsController.RedCrystals);
		int skin = StatsController.SkinID;
		Assert.NotEqual(1, skin);
		Assert.Equal(1, PlayerPrefs.GetInt("skin" + skin));
		Do("press Shop ExitShop", "click Level1-1", "wait 1");
		Assert.Equal(skin, (int)StatsController.ShipMode);
		Assert.StartsWith(ObjectStorage.Instance.GetShip(skin).name, PlayerController.Instance.ShipModel.name);
		NoErrors();
	}

	[Fact]
	public void BarUnlocksMixesAndDrinksACocktailForTheNextStage()
	{
		StartWith("BlueCrystals i 7000;Ingridient5 i 1");
		Do("hide LevelsScreen", "show BarScreen", "press BarController Load");
		Assert.Contains("RecipeName: Blood Moon", Do("look"));
		// The recipe costs 5000 (7000 down to 2000); crafting then spends 500 more, which gives
		// the 1500 below.
		Do("click Recipe(Clone)", "press Recipe(Clone) Buy");
		Assert.Equal(2000, StatsController.BlueCrystals);
		Assert.Equal(1, PlayerPrefs.GetInt("Recipe1"));
		// orange in stock; strawberry is missing and costs 500
		Do("press Recipe(Clone) Craft");
		Assert.Equal(1500, StatsController.BlueCrystals);
		Assert.Equal(0, PlayerPrefs.GetInt("Ingridient5"));
		Assert.Equal(1, PlayerPrefs.GetInt("PowerUp"));
		Do("press BarController Exit", "click Level1-1", "wait 1");
		Assert.Equal(12, PlayerController.critical_chance);
		// given up, the drink is used up and the next stage runs without its effects
		StatsController.AttackEarth(1000);
		Do("wait 4", "press GameController SkipRevive", "press Interface ToLevels", "click Level1-1", "wait 1");
		Assert.Equal(0, PlayerPrefs.GetInt("PowerUp"));
		Assert.Equal(10, PlayerController.critical_chance);
		NoErrors();
	}

	[Fact]
	public void AShakeFromTheInventoryWorksAtOnce()
	{
		StartWith("Shake2 i 1;Recipe2 i 1;Shake3 i 1;Recipe3 i 1");
		Do("click Level1-1", "wait 1", "press Interface ShowInventory true");
		Assert.Contains("CocktailName: Martian Sky", Do("look"));
		// Dragging from x 500 to x 700 slides the inventory to the second shake.
		Do("drag 500 360 700 360");
		Assert.Contains("CocktailName: Black Hole", Do("look"));
		Assert.False(PlayerController.auto_loot);
		Do("press InventoryScreen Drink");
		Assert.True(PlayerController.auto_loot);
		Assert.Equal(2, PlayerPrefs.GetInt("PowerUp"));
		NoErrors();
	}

	/// <summary>On a touch screen a swipe that begins outside the shakes does not move them; one on them does.</summary>
	[Fact]
	public void OnATouchScreenOnlyASwipeOnTheShakesMovesThem()
	{
		StartWith("Shake2 i 1;Recipe2 i 1;Shake3 i 1;Recipe3 i 1", "--mobile");
		Do("click Level1-1", "wait 1", "press Interface ShowInventory true");
		var shake = Find("InventoryScreen").GetComponent<SlideContainer>().Container[0].transform;
		float x = shake.localPosition.x;
		// This swipe starts at y 650, away from the shakes, so the shake must not move.
		Do("drag 900 650 900 360");
		Assert.Equal(x, shake.localPosition.x);
		Do("drag 500 360 700 360");
		Assert.True(shake.localPosition.x > x);
	}

	[Fact]
	public void FreeTreasureThenAThirtySecondWait()
	{
		StartWith("");
		Do("hide LevelsScreen", "show ShopScreen", "press ShopController EarnReward");
		int got = StatsController.BlueCrystals + StatsController.RedCrystals - 400;
		Assert.True(got > 0);
		Assert.StartsWith(Translation.getTranslate(Translation.TextType.InTheWay), Label("FreeTreasureText"));
		Assert.Equal(5, Object.FindObjectsOfType(typeof(RewardBox)).Length);
		// A second request during the wait adds nothing.
		Do("press ShopController EarnReward");
		Assert.Equal(got, StatsController.BlueCrystals + StatsController.RedCrystals - 400);

		// StartWith can be called again inside one test to restart, here as a mobile device.
		StartWith("", "--mobile");
		Do("hide LevelsScreen", "show ShopScreen", "press ShopController EarnReward", "wait 0.1");
		Assert.True(StatsController.BlueCrystals + StatsController.RedCrystals - 70 > 0);
		Assert.True(PlayerPrefs.HasKey("RewardTime"));
		NoErrors();
	}

	[Fact]
	public void CrystalChestsAreNotPaidHere()
	{
		StartWith("", "--mobile");
		Do("hide LevelsScreen", "show ShopScreen", "press ShopController BuyTreasure2");
		Assert.Equal(70, StatsController.RedCrystals);
		Assert.False(StatsController.Premium);
		// what a paid purchase would raise
		StoreEvents.OnItemPurchased(StoreItems.BIG_CHEST, "");
		Assert.Equal(370, StatsController.RedCrystals);
		Assert.True(StatsController.Premium);
		Assert.Equal(1, PlayerPrefs.GetInt("Premium"));
	}

	[Fact]
	public void TenRedCrystalsBuyAThousandBlue()
	{
		StartWith("RedCrystals i 15");
		// 15 red crystals: one exchange takes 10 and gives 1000 blue; the 5 left are too few for
		// another, so the second press changes nothing.
		Do("press StatsController ExchangeCrystals");
		Assert.Equal(5, StatsController.RedCrystals);
		Assert.Equal(1000, StatsController.BlueCrystals);
		Do("press StatsController ExchangeCrystals");
		Assert.Equal(5, StatsController.RedCrystals);
	}
}
