/*
 * Runs the shop screen: it shows levels and prices for six upgradeable stats, sells level-ups for
 * blue crystals, and lets the player spin, browse, buy with red crystals and ride ship skins.
 * Levels and currency live in StatsController, and loadStats pulls them into the local fields,
 * skill bars and price labels. Every successful purchase calls loadStats again, so the cached
 * prices used by the next affordability check stay current. The carousel reports selections
 * through OnShipChange, which rebuilds the displayed model under Ship and refreshes the lock, buy
 * and ride buttons. FixedUpdate mirrors the crystal counts into labels and keeps the model
 * spinning unless a drag is in progress.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class Shop : MonoBehaviour
{
	public SlideContainer CardsList;
	
	public SkillBar EnergyBar;
	public SkillBar PowerBar;
	public SkillBar PlanetDefence;
	public SkillBar EnergyTurret;
	public SkillBar FireTurret;
	public SkillBar IceTurret;
	public UILabel CrystalLabel;
	public UILabel RedCrystalsLabel;
	/// <summary>
	/// Last counts written to the crystal labels; FixedUpdate rewrites a label only when the
	/// StatsController count differs from these.
	/// </summary>
	int temp_crystals = 0;
	int temp_crystals_red = 0;
	float begin_money = 0;
	public GameObject BuyButton;
	public GameObject RideButton;

	public GameObject Effect;

	public UILabel labelPowerPrice;
	public UILabel labelPlanetDefence;
	public UILabel labelEnergy;
	public UILabel labelFireTurret;
	public UILabel labelIceTurret;
	public UILabel labelEnergyTurret;

	public UILabel MixText;

	public GameObject Ship;
	private GameObject ShipModel;

	public UILabel ShipPrice;

	int a_speed;
	int a_power;
	int move_speed;
	int energy;
	int planet_defence;
	int energy_turret_level;
	int fire_turret_level;
	int ice_turret_level;

	/// <summary>
	/// Price of the next level for each stat. loadStats overwrites them from price_array by current
	/// level, and the upgrade methods compare them to the blue crystal balance.
	/// </summary>
	int power_price=2000;
	int energy_turret_price=2000;
	int fire_turret_price=2000;
	int ice_turret_price=2000;
	int planet_price=2000;
	int energy_price=2000;

	/// <summary>
	/// Next-level price indexed by current level: level 0 costs 2000 and level 3 costs 8000. Index
	/// 5 is read at the top level, although the label then shows max and the upgrade methods
	/// refuse.
	/// </summary>
	int[] price_array = new int[]{2000,4000,6000,8000,10000,10000};
	/// <summary>
	/// Degrees turned per drag event; Start raises it to 5 on mobile.
	/// </summary>
	private float RotationSpeed = 3;

	/// <summary>
	/// Ship skins keyed by ship ID, with the name handed to ObjectStorage.GetShip and the red
	/// crystal price; both dictionaries are filled in Start.
	/// </summary>
	public Dictionary<int,string> ShipNames = new Dictionary<int, string>();
	public Dictionary<int,int> ShipPrices = new Dictionary<int, int>();

	void Start()
	{
		//Skin List

		ShipNames.Add(1,"FireflyBig");
		ShipNames.Add(2,"FlappyFighterBig");
		ShipNames.Add(3,"NighthawkBig");
		ShipNames.Add(4,"UfoBig");
		ShipNames.Add(5,"MinerBig");
		ShipPrices.Add(1,0);
		ShipPrices.Add(2,100);
		ShipPrices.Add(3,100);
		ShipPrices.Add(4,100);
		ShipPrices.Add(5,100);
	
		CardsList.OnSelectChange = OnShipChange;

		loadStats();
		if (Application.isMobilePlatform)
		{
			RotationSpeed = 5;
		}
		// The dictionaries must already be filled here, because SetShip looks up ID 1 in both of
		// them.
		SetShip(1);
	}

	void OnEnable()
	{
		if (Ship != null)
		{
			// Reopening the shop starts the model from its unrotated pose.
			Ship.transform.localRotation = Quaternion.identity;
		}
	}

	void FixedUpdate()
	{
		if (temp_crystals != StatsController.BlueCrystals)
		{
			temp_crystals = StatsController.BlueCrystals;
			CrystalLabel.text = temp_crystals.ToString();
		}
		if (temp_crystals_red != StatsController.RedCrystals)
		{
			temp_crystals_red = StatsController.RedCrystals;
			RedCrystalsLabel.text = temp_crystals_red.ToString();
		}
		if (Ship != null)
		{
			// A drag sets manual rotation. Once 0.1 s pass with no OnShip call, the model goes
			// back to the idle spin of 1 degree per fixed step.
			if (manual_rotation && Time.time - last_touch_time > 0.1f)
			{
				manual_rotation = false;
			}
			if (!manual_rotation)
			{
				Ship.transform.Rotate(0, 1, 0);
			}
		}
	}
	public void BlueEffect()
	{
		// The effect starts above the view at y 50, and positionTo carries it down to y -70 while
		// the upgrade sound plays.
		GameObject e = (GameObject)Instantiate(Effect, new Vector3(0, 50, -10), Quaternion.identity);
		e.SetActive(true);
		e.transform.positionTo(2.0f, new Vector3(0,-70,-10));
		SoundController.Instance.UpgradeSound();
	}

	public void loadStats()
	{
		a_speed  = StatsController.Instance.getReloadSpeed();
		a_power = StatsController.Instance.getDamage();
		PowerBar.setProgress(a_power);
		energy = StatsController.Instance.getEnergyLevel();
		EnergyBar.setProgress(energy);
		planet_defence  = StatsController.Instance.getPlanetDefence();
		PlanetDefence.setProgress(planet_defence);
		energy_turret_level = StatsController.Instance.getTurretLevel(TurretType.energy);
		EnergyTurret.setProgress(energy_turret_level);
		fire_turret_level  = StatsController.Instance.getTurretLevel(TurretType.fire);
		FireTurret.setProgress(fire_turret_level);
		ice_turret_level  = StatsController.Instance.getTurretLevel(TurretType.freeze);
		IceTurret.setProgress(ice_turret_level);

		CrystalLabel.text = ""+StatsController.BlueCrystals;
		begin_money = StatsController.BlueCrystals;

		// Prices are recomputed only for levels inside price_array; a level of 6 or more keeps the
		// previous price.
		if (energy_turret_level<price_array.Length)
		{
			energy_turret_price = price_array[energy_turret_level];
		}
		if (fire_turret_level<price_array.Length)
		{
			fire_turret_price = price_array[fire_turret_level];
		}
		if (ice_turret_level<price_array.Length)
		{
			ice_turret_price = price_array[ice_turret_level];
		}
		if (a_power<price_array.Length)
		{
			power_price = price_array[a_power];
		}
		if (planet_defence<price_array.Length)
		{
			planet_price = price_array[planet_defence];
		}
		if (energy<price_array.Length)
		{
			energy_price = price_array[energy];
		}

		// At level 5 or more the label shows max; below that it shows the price, so a fire turret
		// at level 2 shows 6000.
		if (energy_turret_level>=5)
		{
			labelEnergyTurret.text = "max";
		}
		else
		{
			labelEnergyTurret.text = energy_turret_price.ToString();
		}
		if (fire_turret_level>=5)
		{
			labelFireTurret.text = "max";
		}
		else
		{
			labelFireTurret.text = fire_turret_price.ToString();
		}
		if (ice_turret_level>=5)
		{
			labelIceTurret.text = "max";
		}
		else
		{
			labelIceTurret.text = ice_turret_price.ToString();
		}
		if (energy>=5)
		{
			labelEnergy.text = "max";
		}
		else
		{
			labelEnergy.text = energy_price.ToString();
		}
		if (a_power>=5)
		{
			labelPowerPrice.text = "max";
		}
		else
		{
			labelPowerPrice.text = power_price.ToString();
		}
		if (planet_defence>=5)
		{
			labelPlanetDefence.text = "max";
		}
		else
		{
			labelPlanetDefence.text = planet_price.ToString();
		}
	}


	private bool manual_rotation;
	private float last_touch_time;

	/// <summary>
	/// Handles drag input on the ship preview: a negative x turns the model by +RotationSpeed
	/// around y, and any other x turns it by -RotationSpeed. The timestamp holds off the idle spin
	/// in FixedUpdate.
	/// </summary>
	public void OnShip(Vector2 dir) 
	{
		manual_rotation = true;
		last_touch_time = Time.time;
		if (Ship != null)
		{
			if (dir.x < 0)
			{
				Ship.transform.Rotate(new Vector3(0, RotationSpeed, 0));
			}
			else 
			{
				Ship.transform.Rotate(new Vector3(0, -RotationSpeed, 0));
			}

		}
	}

	/// <summary>
	/// Affordability uses the price cached by the last loadStats, while the level is re-read from
	/// StatsController. Crystals are spent before the new level is stored, then loadStats refreshes
	/// prices and the effect plays. Nothing happens if the price is too high or the turret is
	/// already at level 5.
	/// </summary>
	public void UpgradeEnergyT()
	{
		if (energy_turret_price<=StatsController.BlueCrystals)
		{
			int turret_level  = StatsController.Instance.getTurretLevel(TurretType.energy);
			if (turret_level<5)
			{
				StatsController.Instance.SpendBlueCrystals(energy_turret_price);
				turret_level++;
				StatsController.Instance.setEnergyTurretUpgrade(turret_level);
				energy_turret_level = turret_level;
				loadStats();
				BlueEffect();
			}
		}
	}

	/// <summary>
	/// Same steps as UpgradeEnergyT, applied to the fire turret.
	/// </summary>
	public void UpgradeFireT()
	{
		if (fire_turret_price<=StatsController.BlueCrystals)
		{
			int turret_level  = StatsController.Instance.getTurretLevel(TurretType.fire);
			if (turret_level<5)
			{
				StatsController.Instance.SpendBlueCrystals(fire_turret_price);
				turret_level++;
				StatsController.Instance.setFireTurretUpgrade(turret_level);
				fire_turret_level = turret_level;
				loadStats();
				BlueEffect();
			}
		}
	}

	/// <summary>
	/// Same steps as UpgradeEnergyT, applied to the freeze turret.
	/// </summary>
	public void UpgradeIceT()
	{
		if (ice_turret_price<=StatsController.BlueCrystals)
		{
			int turret_level  = StatsController.Instance.getTurretLevel(TurretType.freeze);
			if (turret_level<5)
			{
				StatsController.Instance.SpendBlueCrystals(ice_turret_price);
				turret_level++;
				StatsController.Instance.setIceTurretUpgrade(turret_level);
				ice_turret_level = turret_level;
				loadStats();
				BlueEffect();
			}
		}
	}

	/// <summary>
	/// Unlike the turret upgrades, this stores the level before spending the crystals, and it also
	/// writes the level to PlayerPrefs under Planet.
	/// </summary>
	public void AddPlanetDefence()
	{
		if (planet_price<=StatsController.BlueCrystals)
		{
			int runLevel = StatsController.Instance.getPlanetDefence();
			if (runLevel < 5)
			{
				runLevel++;
				StatsController.Instance.setPlanetUpgrade(runLevel);
				StatsController.Instance.SpendBlueCrystals(planet_price);
				PlayerPrefs.SetInt("Planet", runLevel);
				loadStats();
				BlueEffect();
			}
		}
	}
	/// <summary>
	/// Same steps as AddPlanetDefence for damage, saved under the Damage key.
	/// </summary>
	public void AddPower()
	{
		if (power_price<=StatsController.BlueCrystals)
		{
			int runLevel = StatsController.Instance.getDamage();
			if (runLevel < 5)
			{
				runLevel++;
				StatsController.Instance.setDamage(runLevel);
				StatsController.Instance.SpendBlueCrystals(power_price);
				PlayerPrefs.SetInt("Damage", runLevel);
				loadStats();
				BlueEffect();
			}
		}
	}

	/// <summary>
	/// Same steps as AddPlanetDefence for energy, saved under the EnergyLevel key.
	/// </summary>
	public void AddEnergy()
	{
		if (energy_price<=StatsController.BlueCrystals)
		{
			int runLevel = StatsController.Instance.getEnergyLevel();
			if (runLevel < 5)
			{
				runLevel ++;
				StatsController.Instance.setEnergyLevel (runLevel);
				StatsController.Instance.SpendBlueCrystals(energy_price);
				PlayerPrefs.SetInt("EnergyLevel", runLevel);
				loadStats();
				BlueEffect();
			}
		}
	}

	/// <summary>
	/// Shows the mix text panel; with no active power-up, the label keeps whatever text it had
	/// before.
	/// </summary>
	public void MixInfo()
	{
		BarController.CocktailRecipe type =  StatsController.getPowerUp();
		if (type!=null)
		{
			MixText.text = BarController.getRecipeDescription(type.Type);
		}
		MixText.gameObject.SetActive(true);
	}

	public void ExitShop()
	{
		Interface.Instance.ToLevels();
	}

	/// <summary>
	/// Called by CardsList on selection. The selected object must carry an ItemID, and reselecting
	/// the current ship does not rebuild the model.
	/// </summary>
	public void OnShipChange(GameObject obj)
	{
		if (obj!=null)
		{
			int selectID = obj.GetComponent<ItemID>().ID;
			if (selectID!=CurrentShipID)
			{
				SetShip(selectID);
			}
		}
	}

	private void SetShip(int id)
	{
		// id must be a key of ShipNames and ShipPrices, or the lookup throws. CurrentShipID
		// changes even when ObjectStorage returns no skin, but in that case the old model, price
		// and buttons stay.
		CurrentShipID = id;
		string name = ShipNames[id];
		GameObject skin = ObjectStorage.Instance.GetShip(name);
		if (skin!=null)
		{
			if (ShipModel!=null)
			{
				// The old model is destroyed, and the new copy is parented under Ship with the
				// prefab's local offset and rotation; Ship's own spin is then reset.
				Destroy(ShipModel);
			}
			ShipModel = (GameObject)Instantiate(skin, Vector2.zero, skin.transform.rotation);
			ShipModel.transform.parent = Ship.transform;
			ShipModel.transform.localPosition = skin.transform.localPosition;
			ShipModel.transform.localRotation = skin.transform.rotation;
			Ship.transform.localRotation = Quaternion.identity;

			int price = ShipPrices[id];
			ShipPrice.text = price.ToString();
			RefreshTab();

		}
	}

	void RefreshTab()
	{
		// Unlocked ships show only the ride button; locked ships show the lock overlay and the buy
		// button.
		if (StatsController.Instance.isUnlocked(CurrentShipID))
		{
			LockedTab.SetActive(false);
			BuyButton.SetActive(false);
			RideButton.SetActive(true);
		}
		else
		{
			RideButton.SetActive(false);
			LockedTab.SetActive(true);
			BuyButton.SetActive(true);
		}
	}

	public void Ride()
	{
		// A skin can be selected only once it is unlocked; otherwise nothing happens.
		if (StatsController.Instance.isUnlocked(CurrentShipID))
		{
			StatsController.Instance.SetSkin(CurrentShipID);
			SoundController.Instance.RideShip();
		}
	}

	public void Buy()
	{
		// Ship 1 costs 0, so buying it always succeeds. RefreshTab runs on both paths to sync the
		// buttons with the unlock state.
		int price = ShipPrices[CurrentShipID];
		if (StatsController.RedCrystals>=price)
		{
			StatsController.Instance.SpendRedCrystals(price);
			StatsController.Instance.UnlockShip(CurrentShipID);
			LockedTab.SetActive(false);
			SoundController.Instance.ShipBuy();
		}
		else
		{
			SoundController.Instance.OutOfMoney();
		}
		RefreshTab();
	}

	public GameObject LockedTab;
	/// <summary>
	/// 0 is not a ship ID; Start sets it to 1 through SetShip.
	/// </summary>
	private int CurrentShipID = 0;

}
