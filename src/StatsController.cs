/*
 * Keeps the game's shared state, mostly in static fields, plus a singleton Instance set in Awake.
 * It saves progress, red and blue crystals, upgrade levels, cocktail ingredients, recipes and
 * shakes, ship skins and settings to PlayerPrefs under fixed string keys. Upgrade levels 0–5 are
 * turned into gameplay numbers by switch tables. It also runs planet damage and healing around an
 * invincibility window, and times rage mode and the flash super attack with Invoke, which calls
 * methods by their string names. Start loads the recipes, then progress, then the rest of the
 * saved state.
 */
using UnityEngine;

public class StatsController : MonoBehaviour {

    /// <summary>
    /// RefreshAll and RestorePlanet set this to the current maximum.
    /// </summary>
    public static float EarthHP = 100;
    /// <summary>
    /// setPlanetUpgrade replaces this with a value from 150 to 300, so the starting 100 only lasts
    /// until Load runs.
    /// </summary>
    private static float EarthHPMax = 100;
    /// <summary>
    /// Player lives: HealPlayer adds one with no cap, and DamagePlayer stops at zero.
    /// </summary>
    public static int UniversalHP = 3;
    public float Version;

    // Energy bullets params
    public static float RageTime = 5f;
    /// <summary>
    /// Load and Recharge refill Charge to this size.
    /// </summary>
    public static float MagazineSize = 15;  
    public static float Charge = 0;
    public static float BombDelay = 5;
    public static float ShieldDelay = 15;
    public static float SlowMoDelay = 15;
    public float ShieldTime = 7;
    public static float FireTurretDiscount = 0.0f;
    public static float IceTurretDiscount = 0.0f;
    public static float FireTurretPower = 1.0f;
    public static float IceTurretPower = 1.0f;
    public static float reward_bonus = 1.0f;
	public float AllGold = 0;
    /// <summary>
    /// Green crystals live only in this field. Adding and spending change it without writing to
    /// PlayerPrefs, and spending stops at zero.
    /// </summary>
    public static int GreenCrystals = 1500;
    public static int RedCrystals = 0;
    public static int BlueCrystals = 0;
    public static int StartEnergy = 500; //Staring energy
    public static float MaxEnergy = 1000; //Max current ship energy
    public static int Energy = 0; //Current energy
    public static int EnergyGeneration = 10; //Energy generation rate
    public static int EnergyLevel = 0; //Energy generation upgrade level
    public static int TurretDamage = 10; //Turret bullet damage if turret upgraded     
    public static int FireDamage = 10; //Fire bullet damage       
    public static int MissileCost = 300; //Missile cost
    public static int ShieldCost = 60; //Shield cost
    public static int SlowMoCost = 400; //SlowMo cost
    public bool Reset = false; //Reset all stats
    public static bool RageMode = false; //is Rage Enabled
    public static bool isShield = false;
    private static bool AutoControls = false;

    public static StatsController Instance;
    public static bool AutoFire = false;

    public static int InvadersReward = 0; //Reward count
    public static int AlcoholReward = 0;
    public static int TurretReward = 0;
    public static int MegaReward = 0;
    public static int TotalReward = 0;
    public static float LastKill = 0;
    public static int ComboSequence = 0;
    public static int MegaKills = 0;

    /// <summary>
    /// Prices indexed by turret level through getTurretPrice.
    /// </summary>
    private static int[] upgradePrices = new int[] { 500, 800, 1200, 1600, 2000 };
    /// <summary>
    /// Four slots used by the index-based setTurretLevel and getTurretLevel. They are separate from
    /// the energy, fire and ice levels kept in PlayerPrefs.
    /// </summary>
    private static int[] TurretsLevels = new int[4];

	/// <summary>
	/// Achievements.Unlock reads this through Instance.
	/// </summary>
	public StoreType BuildMode = StoreType.GooglePlay;
    public static int turret_upgrades = 0;

    // Progress and Inventory    
    public static int progress = 0;
    public static int CrystalPrice = 100;

    public static int missilePower = 100;

    /// <summary>
    /// Holds the level index given to setDamage; the resulting damage value goes into Damage.
    /// </summary>
    private int laser_damage = 0;

    public int missile = 0;
    /// <summary>
    /// Planet upgrade level, from 0 to 5, set by setPlanetUpgrade.
    /// </summary>
    private int planetDefence = 0;


    private int EnergyTurretLevel = 0;
    private int FireTurretLevel = 0;
    private int IceTurretLevel = 0;
    public bool cheat = false;
    
    private float tempWaveDeep;
    private Color tempColor;
    public Color RageColor;
    /// <summary>
    /// Length of the window after InvincibleTime during which AttackEarth ignores damage.
    /// </summary>
    private static float InvinciblePeriod = 3.0f;

    public static BarController.CocktailRecipe PowerUp = null;
    /// <summary>
    /// Set in Start and whenever HealEarth heals, which starts a new invincibility window.
    /// </summary>
    private static float InvincibleTime = 0;

    // Added in version 1.3
    public static bool Premium = false;
    public int Damage = 35;
    private float speed = 50.0f;
    private int weapon = 5;

    private float bonus_attack = 1.0f;
    private float bonusPlanetHP = 1.3f;

    //added in version 1.6
    public static float AspectRatio;
    public static int SkinID = 1; //1-default, 2-flappy, 3-hawk, 4-ufo
    public static ShipType ShipMode = ShipType.Default;

    //added in 1.7     
    public static PlayerController.FireMode FireType = PlayerController.FireMode.laser;
    public static float KingOfUniverseTime = 10;
    public static float GodlikeTime = 5f;

    //added in 1.8
    public static bool Survival = false;
    public static int DeathCount = 0;
    public static RewardType RewardMode = RewardType.Crystals;
    /// <summary>
    /// While this is true, AttackEarth does nothing.
    /// </summary>
    public static bool GameOverWait = false; //multi instances bug fix  

    //added in 1.88
    private bool balance_changed_green = false;

    // added in 2.1
    public static float MaxFreezeTime = 4f;
    public static float ComboTimeout = 1.0f;


    public static bool isAutoControl()
    {
        return AutoControls;
    }

    public static void setAutoControl(bool value)
    {
        // Turning auto control on or off also switches AutoFire, and manual fire is joystick
        // control. The choice is saved as 1 or 0 under "autocontrol".
        AutoControls = value;
        AutoFire = value;        
        PlayerController.isJoystickControl = !value;
        if (value == true)
        {
            PlayerPrefs.SetInt("autocontrol", 1);
        }
        else
        {
            PlayerPrefs.SetInt("autocontrol", 0);
        }
    }

    private void Awake()
    {
        Instance = this;
        // The casts avoid integer division: 1080 / 1920 as ints would give 0, but as floats it
        // gives 0.5625.
        AspectRatio = (float)Screen.height / (float)Screen.width;
    }

    private void Start()
    {
        // Movement speed returned by getSpeed: 40 on mobile, 50 otherwise.
        if (Application.isMobilePlatform == true)
        {
            speed = 40.0f;
        }
        else
        {
            speed = 50.0f;
        }
        // Recipes are loaded before Load, which looks up the saved power-up through
        // BarController.getRecipe.
        BarController.LoadRecipes();
        LoadProgress();
        Load();
        // Starts the first invincibility window, so the planet takes no damage for the first 3 s.
        InvincibleTime = Time.time;
    }


    public void LoadProgress()
    {
        if (PlayerPrefs.HasKey("progress") == true)
        {
            progress = PlayerPrefs.GetInt("progress");
            // A saved value above 24 is cut to 24 and written back; for example, a saved 30
            // becomes 24.
            if (progress > 24)
            {
                progress = 24;
                PlayerPrefs.SetInt("progress", progress);
            }
        }
        else
        {
            progress = 0;
        }

        // Cheat mode raises progress in memory only; it is not saved.
        if (cheat == true)
        {
            progress = 24;
        }
        // LevelMenu may be missing from the scene, so the planets are only refreshed when it
        // exists.
        if(LevelMenu.Instance != null)
        {
            LevelMenu.Instance.loadPlanets();
        }
    }

    public void SetProgress(int p)
    {
        // Only higher values are saved. The static progress field stays the same until
        // LoadProgress runs again.
        if (p > progress)
        {
            PlayerPrefs.SetInt("progress", p);

        }
    }

    public void ResetAll()
    {
        PlayerPrefs.SetInt("progress", 0);
        PlayerPrefs.SetInt("Speed", 0);
        PlayerPrefs.SetInt("Reload", 0);
        PlayerPrefs.SetInt("Damage", 0);
        PlayerPrefs.SetInt("Planet", 0);
        PlayerPrefs.SetInt("FireTurret", 0);
        // The energy turret goes back to level 1, the same as its load default, while the other
        // turrets go to 0.
        PlayerPrefs.SetInt("EnergyTurret", 1);
        PlayerPrefs.SetInt("IceTurret", 0);
        PlayerPrefs.SetInt("EnergyLevel", 0);
        cheat = false;
        progress = 0;
        GameController.Instance.cleanComponents();

        // Deletes the keys level1 up to level(LevelsCount - 1); a key "level0" is not touched.
        // Crystals, ingredients and skins are not reset here.
        for (int i = 1; i < GameController.LevelsCount; i++)
        {
            PlayerPrefs.DeleteKey("level" + i);
        }
				
    }

    public void Load()
    {
        Charge = MagazineSize;

            BlueCrystals = PlayerPrefs.GetInt("BlueCrystals", 0);
        
            // On first run the red crystal count is seeded once, with 400 off mobile and 70 on
            // mobile. After that, the saved count is used.
            if (PlayerPrefs.HasKey("RedCrystals") == false)
            {
            if (Application.isMobilePlatform == false)
            {
                PlayerPrefs.SetInt("RedCrystals", 400); // for Web Gameplay
            }
            else
            {
                 PlayerPrefs.SetInt("RedCrystals", 70); // for Android Market
            }
                
            
            }

            RedCrystals = PlayerPrefs.GetInt("RedCrystals", 0);
        
        //damage

        int Damage = PlayerPrefs.GetInt("Damage", 0);
        // The local Damage hides the field of the same name. setDamage stores the level and sets
        // the field from its table.
        setDamage(Damage);

        //energy

        int Energy = PlayerPrefs.GetInt("EnergyLevel", 0);
        setEnergyLevel(Energy);

        //Planetary defence
        int Planet = PlayerPrefs.GetInt("Planet", 0);
        setPlanetUpgrade(Planet);

        // If nothing has been saved, the energy turret defaults to 1 and the other turrets to 0.
        int TurretEnergyUpgradeLevel = PlayerPrefs.GetInt("EnergyTurret", 1);
        EnergyTurretLevel = TurretEnergyUpgradeLevel;

        int TurretUpgradeLevel = PlayerPrefs.GetInt("FireTurret", 0);
        FireTurretLevel = TurretUpgradeLevel;


        int TurretIceUpgradeLevel = PlayerPrefs.GetInt("IceTurret", 0);
        IceTurretLevel = TurretIceUpgradeLevel;
            
        // The power-up is saved as its recipe type number. 0 means none, which is what
        // removePowerUp writes.
        int power = PlayerPrefs.GetInt("PowerUp", 0);
        if(power > 0)
        {
            PowerUp = BarController.getRecipe((BarController.RecipeType)power);
        }

        //fire mode
        setAutoControl(PlayerPrefs.GetInt("autocontrol", 0) == 1);

        // Only a stored value of exactly 1 turns on Premium.
        int _premium = PlayerPrefs.GetInt("Premium", 0);
        if (_premium == 1)
        {
            Premium = true;
        }
        else
        {
            Premium = false;
        }

    }

    //BarController Extra Methods
    public static void addIngridient(BarController.IngridientType type, int count)
    {
        // The key is "Ingridient" plus the type's number. There is no bound, and removeIngridient
        // does not stop at zero either: removing 5 from 3 stores -2.
        int oldCount = getIngridient(type);
        int newCount = oldCount + count;

        PlayerPrefs.SetInt("Ingridient" + (int)type, newCount);
    }

    public static void removeIngridient(BarController.IngridientType type, int count)
    {
        int oldCount = getIngridient(type);
        int newCount = oldCount - count;

        PlayerPrefs.SetInt("Ingridient" + (int)type, newCount);
    }

    public static int getIngridient(BarController.IngridientType type)
    {
        string key = "Ingridient" + (int)type;
        return PlayerPrefs.GetInt(key, 0);
    }

    //recipes counter
    public static void addRecipe(BarController.RecipeType type)
    {
        // Stores a flag of 1, so calling this again leaves it at 1.
        PlayerPrefs.SetInt("Recipe" + (int)type, 1);
    }

    public static int getRecipe(BarController.RecipeType type)
    {
        return PlayerPrefs.GetInt("Recipe" + (int)type, 0);
    }

    //add shake counter
    public static void addShake(BarController.RecipeType type)
    {
        // The saved value is set to 1 whatever it was before, while BarController's own count goes
        // up by one.
        PlayerPrefs.SetInt("Shake" + (int)type, 1);
        BarController.AddShakeCount(type, 1);
    }

    public static int getShake(BarController.RecipeType type)
    {
        return PlayerPrefs.GetInt("Shake" + (int)type, 0);
    }

    public static void spendShake(BarController.RecipeType type)
    {
        // The saved count goes down by one but never below zero; BarController's count is reduced
        // separately.
        int currentCount = getShake(type);
        if (currentCount > 0)
        {
            currentCount--;
        }
        PlayerPrefs.SetInt("Shake" + (int)type, currentCount);
        BarController.RemoveShake(type,1);
    }

    public static BarController.CocktailRecipe getPowerUp()
    {       
        return PowerUp;
    }

    public void setPowerUp(BarController.CocktailRecipe rec)
    {
        PowerUp = rec;
        // Saves the recipe type number so that Load can restore the power-up.
        PlayerPrefs.SetInt("PowerUp", (int)rec.Type);
    }

    public void removePowerUp()
    {
        // Removing a power-up also uses up one shake of its recipe.
        if(PowerUp != null)
        {
            PlayerPrefs.SetInt("PowerUp", 0);
            spendShake(PowerUp.Type);
            PowerUp = null;
        }        
    }    

    public static void addGreenCrystals(int amount)
    {
        GreenCrystals += amount;
    }

    public static void spendGreenCrystals(int amount)
    {
        GreenCrystals -= amount;
        if (GreenCrystals < 0)
        {
            GreenCrystals = 0;
        }
    }

    public static void addBlueCrystals(int amount)
    {
        BlueCrystals += amount;
        // Capped at 999999 and saved each time; for example, 999500 + 1000 becomes 999999.
        if (BlueCrystals > 999999)
        {
            BlueCrystals = 999999;
        }
        PlayerPrefs.SetInt("BlueCrystals", BlueCrystals);
    }

    public static void addRedCrystals(int amount)
    {
        // The red count has no cap and is saved right away.
        RedCrystals += amount;        
        PlayerPrefs.SetInt("RedCrystals", RedCrystals);
    }

    public static void resetCrystals()
    {
        RedCrystals = 0;
        BlueCrystals = 0;
        PlayerPrefs.SetInt("RedCrystals", 0);
        PlayerPrefs.SetInt("BlueCrystals", 0);
    }



    //old getters and setters 

    public float getSpeed()
    {
        return speed;
    }

    public int getReloadSpeed()
    {
        return weapon;
    }

    public int getDamage()
    {
        return laser_damage;
    }

    public int getMissile()
    {
        return missile;
    }

    public int getEnergyLevel()
    {
        return EnergyLevel;
    }

    public void setEnergyLevel(int level)
    {
        EnergyLevel = level;
        // Levels 0–5 give 20 + 8 × level, so level 3 gives 44. Any other value leaves
        // EnergyGeneration unchanged, though EnergyLevel still stores it.
        switch (level)
        {
            case 0: EnergyGeneration = 20; break;
            case 1: EnergyGeneration = 28; break;
            case 2: EnergyGeneration = 36; break;
            case 3: EnergyGeneration = 44; break;
            case 4: EnergyGeneration = 52; break;
            case 5: EnergyGeneration = 60; break;
        }

    }

    public int getPlanetDefence()
    {
        return planetDefence;
    }


    public int getEnergyTurretLevel()
    {       
        // The turret getters read PlayerPrefs directly, not the cached level fields.
        return PlayerPrefs.GetInt("EnergyTurret", 1);
    }

    public int getIceTurretLevel()
    {
        return PlayerPrefs.GetInt("IceTurret", 0);
    }

    public int getFireTurretLevel()
    {        
        return PlayerPrefs.GetInt("FireTurret", 0);
    }

    

    //load new planet defence
    public static float getPlanetMaxHP()
    {        
        return EarthHPMax;        
    }

    public static bool isProtected()
    {
        // The check includes the end: at exactly 3 s this still returns true, and AttackEarth's
        // strict comparison agrees with it.
        if (Time.time - InvincibleTime <= InvinciblePeriod)
        {
            return true;
        }
        return false;         
    }

    public float calculatePlanetDefence()
    {
        // Applies the stored planet level again to rebuild the maximum HP.
        EarthHPMax = setPlanetUpgrade(planetDefence);
        return EarthHPMax;
    }

    public float setPlanetUpgrade(int value)
    {
        planetDefence = value;
        // Levels 0–5 give 150 + 30 × level. Any other value keeps the previous maximum but is
        // still stored as planetDefence.
        switch (value)
        {
            case 0: EarthHPMax = 150f; break;
            case 1: EarthHPMax = 180f; break;
            case 2: EarthHPMax = 210f; break;
            case 3: EarthHPMax = 240f; break;
            case 4: EarthHPMax = 270f; break;
            case 5: EarthHPMax = 300f; break;
        }
        return EarthHPMax;
    }

    //energy turret

    public void setEnergyTurretUpgrade(int value)
    {
        EnergyTurretLevel = value;
        PlayerPrefs.SetInt("EnergyTurret", value);
    }

    //fire turret

    public void setFireTurretUpgrade(int value)
    {
        FireTurretLevel = value;
        PlayerPrefs.SetInt("FireTurret", value);
    }

    //ice turret

    public void setIceTurretUpgrade(int value)
    {
        IceTurretLevel = value;
        PlayerPrefs.SetInt("IceTurret", value);
    }

    //getter
    public int getTurretLevel(TurretType type)
    {
        // Any TurretType not listed here reports level 0.
        if (type == TurretType.energy)
        {
            return getEnergyTurretLevel();
        }
        else if (type == TurretType.fire)
        {
            return getFireTurretLevel();
        }
        else if (type == TurretType.freeze)
        {
            return getIceTurretLevel();
        }      
        return 0;
    }

    public bool isTurretsAvaliable()
    {
        // True when the three saved levels add up to more than zero. Because the energy turret
        // defaults to 1, a fresh save returns true.
        int count = 0;
        count += getEnergyTurretLevel();
        count += getFireTurretLevel();
        count += getIceTurretLevel();
        if (count > 0)
        {
            return true;
        }
        return false;
    }

    //turret damage
    public float getTurretDamage(int level)
    {        
        // Levels 0–5 give 8, 10, 12, 14, 16 and 20; any other level gives 6. Mixing if and else-if
        // does not matter, because at most one test can match.
        float value = 6;
        if (level == 0) { value = 8; }
        else if (level == 1) { value = 10; }
        if (level == 2) { value = 12; }
        if (level == 3) { value = 14; }
        if (level == 4) { value = 16; }
        if (level == 5) { value = 20; }
        return value;
    }

    public float getFireDamage(int level)
    {
        // Levels 0–5 give 20 to 70 in steps of 10, and any other level gives 10. The result is
        // then scaled: level 2 with FireTurretPower 1.5 gives 60.
        float value = 10;
        if (level == 0) { value = 20; }
        else if (level == 1) { value = 30; }
        if (level == 2) { value = 40; }
        if (level == 3) { value = 50; }
        if (level == 4) { value = 60; }
        if (level == 5) { value = 70; }
        value *= FireTurretPower;
        return value;
    }

    public void setDamage(int value)
    {
        laser_damage = value;
        // Levels 0–5 give 25, 30, 18, 20, 15 and 20; any other value leaves Damage unchanged.
        switch (value)
        {
            case 0: Damage = 25; break;
            case 1: Damage = 30; break;
            case 2: Damage = 18; break;
            case 3: Damage = 20; break;
            case 4: Damage = 15; break;
            case 5: Damage = 20; break; //default bullet damage
        }
    } 

    public void setMissile(int value)
    {
        missile = value;
        // From level 0 to 5 the bomb delay drops from 6 s to 1.5 s while missile power rises from
        // 100 to 300. Other values change nothing but the stored level.
        switch (value)
        {
            case 0: BombDelay = 6.0f; missilePower = 100; break;
            case 1: BombDelay = 5.0f; missilePower = 120; break;
            case 2: BombDelay = 4.0f; missilePower = 150; break;
            case 3: BombDelay = 3.0f; missilePower = 200; break;
            case 4: BombDelay = 2.0f; missilePower = 250; break;
            case 5: BombDelay = 1.5f; missilePower = 300; break;
        }
    }

    

    //If planet attacked
    public static void AttackEarth(float damage)
    {
		// Damage is ignored while a game over is pending or during the invincibility window. The
		// heart hint shows once, the first time HP falls to 70% of the maximum or lower (with a
		// maximum of 150, that is 105), and the tutorial3 key records that it was shown. At zero
		// HP the value is held at 0 and GameOver is called.
		if (GameOverWait == false) 
		{
			if (Time.time - InvincibleTime > InvinciblePeriod) 
			{
				EarthHP -= damage;

				if (EarthHP / EarthHPMax <= 0.7f) 
				{
					if (PlayerPrefs.GetInt ("tutorial3", 0) == 0) {
						PlayerPrefs.SetInt ("tutorial3", 1);
						HintController.Instance.ShowHeartHint ();
					}
				}

				if (EarthHP <= 0) 
				{
					EarthHP = 0;
					GameController.Instance.GameOver ();
				}
			}
		}
    }

    //enable rage mode  
    public void EnableRage()
    {
        RageMode = true;

        // The hexagon effects change only when they are enabled and an Oscilator instance exists.
        if (GameController.HexagonEnabled == true)
        {
            if (Oscilator.Instance != null)
            {
                Oscilator.Instance.WaveSpeed = 1.5f;
                Generator.Instance.SetColor(RageColor);
            }
        }

        GameController.Instance.SetRageSky(true);
        // Invoke is called by method name, so renaming DisableRage breaks this. The length is
        // RageTime times rage_bonus, e.g. 5 × 1.2 = 6 s. A pending end is replaced, so a repeat
        // call runs its full time.
        CancelInvoke("DisableRage");
        Invoke("DisableRage", RageTime*PlayerController.rage_bonus);

        PlayerController.setRageMode(true);
    }

    public static void AddEnergy(int value)
    {
        // Capped at MaxEnergy; for example, 990 + 20 becomes 1000.
        Energy += value;
        if (Energy > MaxEnergy)
        {
            Energy = (int)MaxEnergy;
        }
    }

    public static void SpendEnergy(int value)
    {
        // There is no lower bound, so energy can go below zero.
        Energy -= value;
    }

    //New Crystal system - 1 - enegy restore (reload)            
    public void SpendBlueCrystals(int amount)
    {
        // Stops at zero and saves the result.
        BlueCrystals -= amount;
        if (BlueCrystals < 0)
        {
            BlueCrystals = 0;
        }
        PlayerPrefs.SetInt("BlueCrystals", BlueCrystals);
    }


    public void SpendRedCrystals(int amount)
    {
        RedCrystals -= amount;
        if (RedCrystals < 0)
        {
            RedCrystals = 0;
        }
        PlayerPrefs.SetInt("RedCrystals", RedCrystals);
    }

    public void DisableRage()
    {
        // Puts the wave speed back to 0.8 and the color back to the generator's matrix color,
        // undoing EnableRage.
        RageMode = false;

        if (GameController.HexagonEnabled == true)
        {
            if (Oscilator.Instance != null)
            {
                Oscilator.Instance.WaveSpeed = 0.8f;

                Generator.Instance.SetColor(Generator.Instance.GetMatrixColor());
            }
        }

        GameController.Instance.SetRageSky(false);

        PlayerController.setRageMode(false);
    }
       

    //Player healed
    public void HealPlayer()
    {
        UniversalHP += 1;
    }

    //Player damaged (getting kick ass)
    public void DamagePlayer()
    {
        if (UniversalHP > 0)
        {
            UniversalHP -= 1;
        }
    }

    public static void HealEarth(float heal)
    {       
        // Heals only when the planet is below its maximum. Without heal_bonus the amount is added
        // with no cap: 140 + 20 with a maximum of 150 gives 160. With the bonus, the amount
        // becomes maximum × heal_power (150 × 0.2 = 30) and the result is capped. Either way, a
        // new invincibility window starts.
        if (EarthHP < getPlanetMaxHP())
        {
            if (PlayerController.heal_bonus == false)
            {
                EarthHP += heal;
            }
            else
            {
                heal = getPlanetMaxHP() * PlayerController.heal_power;
                EarthHP += heal;
                if (EarthHP > getPlanetMaxHP())
                {
                    EarthHP = getPlanetMaxHP();
                }
            }
            InvincibleTime = Time.time;
        }
    }

    public static void Recharge()
    {        
        Charge = MagazineSize;
    }

    public void RefreshAll()
    {
        // Resets lives to 3 and fills the planet to the HP of its current upgrade level.
        UniversalHP = 3;
        EarthHP = calculatePlanetDefence(); ;
    }

    public void RestorePlanet()
    {
        EarthHP = calculatePlanetDefence(); ;
    }

    public void makeCheat()
    {
        // Unlocks everything in memory; LoadProgress also keeps progress at 24 while cheat is set.
        cheat = true;
        progress = 24;       
        GameController.Instance.cheatAllComponents();
    }

    //III Crystal Market - exchange red to blue
    public void ExchangeCrystals()
    {
        // Trades 10 red crystals for 1000 blue; with fewer than 10 red, nothing happens.
        if (RedCrystals >= 10)
        {
            SpendRedCrystals(10);
            addBlueCrystals(1000);
        }
    }

    //IV Unlock ships in market
    public void UnlockShip(int id)
    {
        // Saves the skin as unlocked under "skin" plus its id. Ids 2 to 5 also report an
        // achievement.
        PlayerPrefs.SetInt("skin"+id, 1);

        if(id == 2)
        {
            Achievements.Unlock(Achievements.FlappyUnlocked);
        }

        if (id == 3)
        {
            Achievements.Unlock(Achievements.NighthawkUnlocked);
        }

        if (id == 4)
        {
            Achievements.Unlock(Achievements.UfoUnlocked);
        }

        if (id == 5)
        {
            Achievements.Unlock(Achievements.MinerUnlocked);
        }
    }

    public bool isUnlocked(int id)
    {
        // Skin 1 is always available, with no saved flag needed.
        if(id == 1)
        {
            return true;
        }

        int result = PlayerPrefs.GetInt("skin"+id, 0);
        if(result == 1)
        {
            return true;
        }

        return false;
    }

    public void SetSkin(int id)
    {
        // Ids of zero or less are ignored. The id is cast straight to ShipType.
        if(id > 0)
        {
            SkinID = id;
            ShipMode = (ShipType)SkinID;
        }
    }

    public void SetSuperAttack(int i)
    {
        // An i of 1 lasts GodlikeTime (5 s) and an i of 2 lasts KingOfUniverseTime (10 s). A
        // pending end is cancelled only if flash is already active, so a repeat call starts its
        // full time again. Any other i has no effect.
        if (i == 1 || i == 2) // flash
        {
            if(FireType ==  PlayerController.FireMode.flash)
            {
                CancelInvoke("DisableSuperAttack");
            }

            FireType = PlayerController.FireMode.flash;
            if (i == 1)
            {
                Invoke("DisableSuperAttack", GodlikeTime);
            }

            if (i == 2)
            {
                Invoke("DisableSuperAttack", KingOfUniverseTime);
            }
        }       
    }

    public void DisableSuperAttack()
    {
        // Always goes back to laser fire, whichever timer called it.
        FireType = PlayerController.FireMode.laser;
    }

    //Store and Turrets 

       
    public bool isTurretUpgradable()
    {
        // The int argument calls the static index-based getTurretLevel. The i == 0 test seeds the
        // minimum from the first slot. Levels {2, 3, 1, 4} give a minimum of 1, so the price is
        // 800; a minimum of 0 costs 300.
        int minLevel = 0;
        for(int i = 0; i < 4; i++)
        {
            int level = getTurretLevel(i);
            if(level < minLevel || i==0)
            {
                minLevel = level;
            }
        }

        int price = 0;
        if(minLevel == 0)
        {
            price = 300;
        }
        else
        {
            price = getTurretPrice(minLevel);
        }

        if (GreenCrystals >= price)
        {
            return true;
        }

        return false;
    }
  
    public static int getTurretPrice(int level)
    {
        // An out-of-range level falls back to the first price, so level 5 or -1 costs 500.
        int price = upgradePrices[0];
        if (level >= 0 && level < upgradePrices.Length)
        {
            price = upgradePrices[level];
        }
        return price;
    }

    public static void setTurretLevel(int index, int value)
    {
        // Indices outside 0–3 are ignored when setting and read as 0 when getting.
        if (index >= 0 && index < 4)
        {
            TurretsLevels[index] = value;
        }
    }

    public static int getTurretLevel(int index)
    {
        if (index >= 0 && index < 4)
        {
            return TurretsLevels[index];
        }
        return 0;
    }
}
