/*
 * Keeps lookup tables from TextType keys to display strings for each language. It also keeps a
 * table from BonusType to the TextType that describes that bonus. All of this is static state
 * shared by every Translation component. The first Awake fills the effect table and the English
 * and Russian tables once, guarded by isLoaded. After that, getTranslate picks the table for an
 * explicit language, or for UserLanguage, and returns the stored string. GetTip, GetBossText and
 * GetCatEmotion pick a random key (from AdviseList, the Inspector-set BossReplics array or three
 * fixed emotion keys) and send it through the same lookup, and GetEffectText first maps a bonus to
 * its key.
 */
using UnityEngine;
using System.Collections.Generic;


/// <summary>
/// A Unity component whose text tables are static, so they are shared by all instances and stay
/// filled independently of any one object. Only BossReplics belongs to the individual object.
/// </summary>
public class Translation : MonoBehaviour {

	/// <summary>
	/// Numeric values are set explicitly, so a Language stored as 0 to 3 keeps its meaning even if
	/// members are reordered. getTranslate reads English for any value outside these four.
	/// </summary>
	public enum Language {English=0,Russian=1,Ukrainian=2,French=3};
	/// <summary>
	/// Read at the moment of each lookup that takes no explicit language, so assigning a new value
	/// changes every later getTranslate, GetTip, GetBossText and GetCatEmotion result without
	/// reloading any table.
	/// </summary>
	public static Language UserLanguage=Language.English;
	/// <summary>
	/// Capacity 200 only presizes the table to avoid early rehashing; it does not limit the number
	/// of entries, and the dictionary grows if more keys are added.
	/// </summary>
	public static Dictionary<TextType, string> EnglishText=new Dictionary<TextType, string>(200);
	public static Dictionary<TextType, string> RussianText=new Dictionary<TextType, string>(200);
	/// <summary>
	/// getTranslate reads UkrainianText for Ukrainian and FrenchText for French. A key absent from
	/// the selected table comes back as null, not as empty text, and there is no fallback to
	/// English.
	/// </summary>
	public static Dictionary<TextType, string> UkrainianText=new Dictionary<TextType, string>(200);
	public static Dictionary<TextType, string> FrenchText=new Dictionary<TextType, string>(200);
	/// <summary>
	/// Filled by LoadCocktailEffects. GetEffectText reads it to turn a bonus into the key of its
	/// description string.
	/// </summary>
	public static Dictionary<BonusType, TextType> EffectsList=new Dictionary<BonusType, TextType>();

	/// <summary>
	/// The pool for GetTip. It holds exactly the 12 keys Tip1 to Tip12, so GetTip's index always
	/// falls in 0 to 11 and the array is never empty.
	/// </summary>
	public static TextType[] AdviseList=new TextType[]{TextType.Tip1, TextType.Tip2, TextType.Tip3, TextType.Tip4, TextType.Tip5, TextType.Tip6, TextType.Tip7, TextType.Tip8, TextType.Tip9, TextType.Tip10, TextType.Tip11, TextType.Tip12}; 

    /// <summary>
    /// Filled per object in the Unity Inspector. Unity serializes enum fields by their integer
    /// value, so inserting or reordering TextType members silently changes which lines these
    /// entries point to. GetBossText needs at least one entry here.
    /// </summary>
    public TextType[] BossReplics;
	
    /// <summary>
    /// Every Awake overwrites this, so when several Translation components exist it refers to
    /// whichever one woke last.
    /// </summary>
    public static Translation Instance;
    
    /// <summary>
    /// For objects active when the scene loads, Unity runs every Awake before any Start. Other
    /// components can therefore use the lookups from their own Start and find the tables already
    /// filled.
    /// </summary>
    void Awake()
    {
        Instance = this;
		// isLoaded is static, so only the first Awake across all instances loads. This guard
		// matters because Dictionary.Add throws ArgumentException on an existing key, and a second
		// load into the same tables would fail on its first Add.
		if(!isLoaded)
		LoadTranslations();
    }

	void Start()
	{
		string a=getTranslate(TextType.SolarExplosion);
	}

	/// <summary>
	/// LoadTranslations sets this before any table is filled. If a load step throws partway
	/// through, the flag is already true and later Awakes will not try again.
	/// </summary>
	public static bool isLoaded=false;
	public static bool isChina=false;

	/// <summary>
	/// Public and static, so it can run without a component. The tables are never cleared first, so
	/// any call after a completed load throws on the first duplicate Add. Call it at most once per
	/// process, or rely on the isLoaded check in Awake.
	/// </summary>
	public static void LoadTranslations()
	{
		isLoaded=true;
		// The effect table stores only keys, not strings, so loading it before the language tables
		// has no effect on the texts it later resolves to.
		LoadCocktailEffects();
		// English loads before Russian. An exception inside LoadEngligh stops LoadTranslations
		// before RussianText gets any entries.
		LoadEngligh();
		LoadRussian();
	}

	/// <summary>
	/// Pairs each BonusType with the TextType of the same name. That TextType also needs an entry
	/// in each language table, or its description is null in that language. A bonus added without a
	/// line here makes GetEffectText fall back to the default key.
	/// </summary>
	public static void LoadCocktailEffects()
	{
		EffectsList.Add(BonusType.AutoLoot, TextType.AutoLoot);
		EffectsList.Add(BonusType.BonusHealth, TextType.BonusHealth);
		EffectsList.Add(BonusType.CriticalChance1, TextType.CriticalChance1);
		EffectsList.Add(BonusType.CriticalChance2, TextType.CriticalChance2);
		EffectsList.Add(BonusType.CriticalPower, TextType.CriticalPower);
		EffectsList.Add(BonusType.CrystalCost1, TextType.CrystalCost1);
		EffectsList.Add(BonusType.FireCost1, TextType.FireCost1);
		EffectsList.Add(BonusType.FirePower1, TextType.FirePower1);
		EffectsList.Add(BonusType.HealPower1, TextType.HealPower1);
		EffectsList.Add(BonusType.HealPower2, TextType.HealPower2);
		EffectsList.Add(BonusType.IceCost1, TextType.IceCost1);
		EffectsList.Add(BonusType.IcePower1, TextType.IcePower1);
		EffectsList.Add(BonusType.LaserPower1, TextType.LaserPower1);
		EffectsList.Add(BonusType.LaserPower2, TextType.LaserPower2);
		EffectsList.Add(BonusType.MissilePower, TextType.MissilePower);
		EffectsList.Add(BonusType.MissileRange, TextType.MissileRange);
		EffectsList.Add(BonusType.RageTime, TextType.RageTime);
		EffectsList.Add(BonusType.RewardBonus1, TextType.RewardBonus1);
		EffectsList.Add(BonusType.ShieldRadius, TextType.ShieldRadius);
		EffectsList.Add(BonusType.ShipSpeed, TextType.ShipSpeed);
		EffectsList.Add(BonusType.SlowMo, TextType.SlowMo);
		EffectsList.Add(BonusType.EnergyGeneration, TextType.EnergyGeneration);
	}

	/// <summary>
	/// Returns true exactly for Russian and Ukrainian, the Cyrillic-script members of Language. It
	/// returns false for English, French and any other integer cast to Language.
	/// </summary>
	public static bool isCyrrilic()
	{
		if(UserLanguage==Language.Russian || UserLanguage==Language.Ukrainian)
			return true;
		else return false;
	}

    /// <summary>
    /// The keys shared by all language tables. Members have implicit consecutive values starting at
    /// 0, so inserting one anywhere but the end shifts the numbers of all later members, and
    /// serialized data such as BossReplics is stored by those numbers. Continue, with value 0, is
    /// default(TextType).
    /// </summary>
    public enum TextType
    {
        Continue,
        NewGame,
        Authors,
        Share,
        Treasure,
        QualityOption,
        Credits1,
        Credits2,
        Credits3,
        Credits4,
        Credits11,
        Credits21,
        Credits31,
        Credits41,
        CreditsSpecial1,
        CreditsSpecial2,
        CreditsSpecial3,

		Abthintium,
		Berrius,
		Vodkarium,
		Wineus,
		Rumium,
		Curacaus,
		Pub,
		Upgrade,
		Survival,
		Unknown,
		BuildMode,
		Build,

		TipHeart,
		Laser,
		Planet,
		Energy,
		TurretFire,
		TurretEnergy,
		TurretFreeze,
		Ride,
		Locked,
		Buy,

        Replay,
        Options,
        Music,
        Sound,
        Volume,

        SkillMissile,
        SkillShield,
        SkillTime,
        SkillHeart,
        SkillBuild,

		WelcomeToGame,
		Waves,
        CatRevive,
        Skip,
        
        SelectReward,
        Next,
        CrystalsEarned,
        RewardForKill,
        RewardForTower,
		RewardForMega,
		RewardForAlco,
        SmallTreasure,
        GoodTreasure,
        BigTreasure,
		GreatTreasure,

		HintOpenSurvival,

		/// <summary>
		/// Boss lines come up at random only when listed in an object's BossReplics array. Each
		/// language table stores its own line under the same key, and the lines need not match in
		/// meaning.
		/// </summary>
		BossText1,
		BossText2,
		BossText3,
		BossText4,
		BossText5,
		BossText6,
		BossText7,
		BossText8,
		BossText9,
		BossText10,
		BossText11,
		BossText12,
		BossText13,
		BossText14,
		BossText15,
		BossText16,
		BossText17,
		BossText18,
		BossText19,
		BossText20,

		/// <summary>
		/// Each cocktail name key here has a matching description key with the Text suffix just
		/// below. A language table that has the name but not the description returns null for the
		/// description.
		/// </summary>
		BloodMoon,
		AlcoNebula,
		BlackHole,
		MartianSky,
		NuclearJuice,
		SolarExplosion,
		HangoverCure,
		FlamingVolcano,
		PhoenixTears,
		AntiGravity,
		IcePlanet,
		AbsintheFuel,
		Milk,

		BloodMoonText,
		AlcoNebulaText,
		BlackHoleText,
		MartianSkyText,
		NuclearJuiceText,
		SolarExplosionText,
		HangoverCureText,
		FlamingVolcanoText,
		PhoenixTearsText,
		AntiGravityText,
		IcePlanetText,
		AbsintheFuelText,
		MilkText,

		CatTipWait,
		CatTipMilk,
		CatTipWiseCat,
		CatTipPlayAgain,
		CatTipAlco,
		CatTipSomeday,
		CatTipWorry,
	
        /// <summary>
        /// Tip1 to Tip12 are exactly the entries of AdviseList. A new tip key must also be added to
        /// that array before GetTip can pick it.
        /// </summary>
        Tip1,
        Tip2,
        Tip3,
        Tip4,
        Tip5,
        Tip6,
        Tip7,
        Tip8,
        Tip9,
        Tip10,
        Tip11,
        Tip12,

        /// <summary>
        /// GetCatEmotion chooses among these three keys by fixed random thresholds.
        /// </summary>
        CatEmotion1,
        CatEmotion2,
        CatEmotion3,

        ManualHeal,
        ManualShield,
        ManualTime,
        ManualMissile,
        ManualAlco,
        ManualEnergy,
        ManualBuild,
        Manual2Collect,
        Manual2Red,
        Manual2Blue,
        Manual2Green,
        Manual3Drinks,
        Manual3A,
        Manual3E,
        Manual3R,
        ManualWelcome,
        
        CraftCost,
        /// <summary>
        /// From CriticalChance1 through ShieldRadius, every member shares its name with a BonusType
        /// paired to it in LoadCocktailEffects. The 22 names here are the same 22 added there.
        /// </summary>
        CriticalChance1,
        CriticalChance2,
        CrystalCost1,
        RewardBonus1,
        AutoLoot,
        ShipSpeed,
        HealPower1,
        HealPower2,
        MissilePower,
        CriticalPower,
        RageTime,
        SlowMo,
        LaserPower1,
        LaserPower2,
        EnergyGeneration,
        MissileRange,
        BonusHealth,
        FireCost1,
        FirePower1,
        IceCost1,
        IcePower1,
        ShieldRadius,
        Play,
        HintTutorial1,
        ResultWeak,
        ResultNice,
        ResultGood,
        ResultUnbelivable,
        ResultRock,
        ResultNinja,
        ResultBoss,
        NewRecord,
        WavesReflected,
        ResultHolyCow,
        Revive,
        Video,
        ReviveVideoHint,

		ReviveCrystalHint,
        NeedMoreCrystals,
        GetMore,
        Drink,
        Mix,
        InTheWay,
        RecipePrice,
		/// <summary>
		/// The last member. New keys appended after it leave the numeric values of all existing
		/// members unchanged, which keeps serialized references such as BossReplics valid.
		/// </summary>
		LaserSound,
		}

		/// <summary>
		/// Fills EnglishText, which getTranslate also reads for any Language value outside the
		/// enum. Each key may be added only once. A repeated key throws ArgumentException, which
		/// aborts this method and also stops LoadTranslations before LoadRussian runs.
		/// </summary>
		public static void LoadEngligh()
		{

			// This is a reference to the static EnglishText table, not a copy. Every Add below
			// writes straight into the shared dictionary.
			Dictionary<TextType,string> dict=EnglishText;

			dict.Add(TextType.Continue, "Continue");
			dict.Add(TextType.NewGame, "New Game");
			dict.Add(TextType.Authors, "Authors");
			dict.Add(TextType.Share, "Share!");
			dict.Add(TextType.Treasure, "Treasure");
			dict.Add(TextType.QualityOption, "Shockwaves");
			dict.Add(TextType.Credits1, "Programming, project lead");
			dict.Add(TextType.Credits2, "Gamedesign, sound, video");
			dict.Add(TextType.Credits3, "Illustrations");
			dict.Add(TextType.Credits4, "Illustrations");
			
			dict.Add(TextType.Credits11, "Starforge / John Doe");
			dict.Add(TextType.Credits21, "Pixelhand / Jack Roe");
			dict.Add(TextType.Credits31, "Inkwell / Max Mustermann");
			dict.Add(TextType.Credits41, "Brushstar / Jane Smith");
			
			dict.Add(TextType.CreditsSpecial1, "Great thanks for guys who make Alco Invaders reviews !!!");
			dict.Add(TextType.CreditsSpecial2, "Please, Comment and Rate us on Google Play ;)");
			dict.Add(TextType.CreditsSpecial3, "Don't drink too much in real life !");
			
			dict.Add(TextType.Abthintium, "Absinthum");
			dict.Add(TextType.Berrius, "Beerius");
			dict.Add(TextType.Vodkarium, "Vodkarium");
			dict.Add(TextType.Wineus, "Wineus");
			dict.Add(TextType.Rumium, "Rumium");
			dict.Add(TextType.Curacaus, "Curacaus");
			dict.Add(TextType.Pub, "Pub");

			dict.Add(TextType.Upgrade, "Upgrade");
			dict.Add(TextType.Survival, "Survival");
			dict.Add(TextType.Unknown, "Unknown");
			
			dict.Add(TextType.BuildMode, "Build Mode");
			dict.Add(TextType.Build, "Build");

			dict.Add(TextType.Play, "Play");
			dict.Add(TextType.CraftCost, "Craft cost");

			dict.Add(TextType.TipHeart, "Press Heart to Heal");
			dict.Add(TextType.Laser, "Laser");
			dict.Add(TextType.Energy, "Energy");
			dict.Add(TextType.Planet, "Alcohol");


			dict.Add(TextType.Ride, "Ride!");
			dict.Add(TextType.TurretFire, "Fire Tower");
			dict.Add(TextType.TurretFreeze, "Ice Tower");
			dict.Add(TextType.TurretEnergy, "Lighting Tower");
			dict.Add(TextType.Locked, "Need to Buy");
			dict.Add(TextType.Buy, "Buy");

			
			dict.Add(TextType.Replay, "Replay");
			dict.Add(TextType.Options, "Options");
			dict.Add(TextType.Music, "Music");
			dict.Add(TextType.Sound, "Sound");
			dict.Add(TextType.LaserSound, "Laser sound");
			dict.Add(TextType.Volume, "Music volume");
			
			dict.Add(TextType.SkillMissile, "Missile");
			dict.Add(TextType.SkillShield, "Shield");
			dict.Add(TextType.SkillHeart, "Planet revive");
			dict.Add(TextType.SkillTime, "Time Slow");
			dict.Add(TextType.SkillBuild, "Build Towers");
			
			dict.Add(TextType.WelcomeToGame, "Welcome to Alco Invaders");
			dict.Add(TextType.CatRevive, "I can revive you! For some treasure...");
			dict.Add(TextType.Skip, "Skip");
			dict.Add(TextType.Next, "Next");
			dict.Add(TextType.CrystalsEarned, "Galaxy Crystals earned");
			dict.Add(TextType.SelectReward, "Select your reward !");
			dict.Add(TextType.Waves, "waves");
			
			dict.Add(TextType.RewardForKill, "for kills :");
			dict.Add(TextType.RewardForTower, "for tower upgrade :");

			dict.Add(TextType.RewardForAlco, "for saved alcohol :");
			dict.Add(TextType.RewardForMega, "for combo kills :");
			
			dict.Add(TextType.SmallTreasure, "Small Treasure");
			dict.Add(TextType.GoodTreasure, "Good Treasure");
			dict.Add(TextType.BigTreasure, "Big Treasure");
			dict.Add(TextType.GreatTreasure, "Greatest Treasure");
			
			dict.Add(TextType.HintOpenSurvival, "You have to complete Absinthum !");
			
			dict.Add(TextType.BossText1, "Planet will be mine!");
			dict.Add(TextType.BossText2, "Just drink it !");
			dict.Add(TextType.BossText3, "This planet is full of alchohol !!!");
			dict.Add(TextType.BossText4, "This will be part of my cocktail!");
			dict.Add(TextType.BossText5, "Surprise!");
			dict.Add(TextType.BossText6, "Let's start the party !");
			dict.Add(TextType.BossText7, "Glass of vodka on the table...");
			dict.Add(TextType.BossText8, "Mix, drink, go to space!");
			dict.Add(TextType.BossText9, "Alco Space Republic !!!");
			dict.Add(TextType.BossText10, "Pew pew yourself !");
			dict.Add(TextType.BossText11, "Turn off your lasers !");
			
			dict.Add(TextType.BossText12, "I have a secret recipe !");
			dict.Add(TextType.BossText13, "Upgrade my ship too !");
			dict.Add(TextType.BossText14, "My soldiers are too drunk...");
			dict.Add(TextType.BossText15, "My soldiers can only steal and drink");
			
			dict.Add(TextType.BossText16, "We alco junta !!!");
			dict.Add(TextType.BossText17, "Where are my cocktails ?");
			dict.Add(TextType.BossText18, "Mmm... my head...no more beer");
			dict.Add(TextType.BossText19, "I'm not thief...i'm just alcoholic !");
			dict.Add(TextType.BossText20, "This is our strategic resource !");
			
			dict.Add(TextType.AbsintheFuel, "Absinthe Fuel");
			dict.Add(TextType.AlcoNebula, "Alco Nebula");
			dict.Add(TextType.AntiGravity, "Anti Gravity");
			dict.Add(TextType.BlackHole, "Black Hole");
			dict.Add(TextType.BloodMoon, "Blood Moon");
			dict.Add(TextType.FlamingVolcano, "Flaming Volcano");
			dict.Add(TextType.IcePlanet, "Ice Planet");
			dict.Add(TextType.MartianSky, "Martian Sky");
			dict.Add(TextType.Milk, "Milk");
			dict.Add(TextType.NuclearJuice, "Nuclear Juice");
			dict.Add(TextType.PhoenixTears, "Phoenix Tears");
			dict.Add(TextType.SolarExplosion, "Solar Explosion");
			dict.Add(TextType.HangoverCure, "Hangover Cure");
			
			// The \n escapes inside these values become real line breaks in the returned string.
			// Keep them when editing so each description splits at the same place.
			dict.Add(TextType.BloodMoonText, "Cocktail drunked in Moon \nexpedition of Apollo 11 in 1969");
			dict.Add(TextType.AlcoNebulaText, "Fall into the magical \nbeauty of Nebula...");
			dict.Add(TextType.BlackHoleText, "Cocktail can distort space and time...\nIn your head");
			dict.Add(TextType.MartianSkyText, "Traditional drink of martian settlers. \nWas opened in 2020");
			dict.Add(TextType.AntiGravityText, "Feel freedom of zero gravity !");
			dict.Add(TextType.NuclearJuiceText, "Mixed under low radiation flow \nof nuclear reactor");
			dict.Add(TextType.SolarExplosionText, "Be careful! \nExplodable from solar light !");
			dict.Add(TextType.HangoverCureText, "Recipe was stolen from Aliens. \nCures any hangover");
			dict.Add(TextType.FlamingVolcanoText, "Free your rage! \nTurn your enemy into ashes!");
			dict.Add(TextType.AbsintheFuelText, "Green Fairy bring you a wealth!");
			dict.Add(TextType.IcePlanetText, "Ice Age! \nAvailable now in space!");
			dict.Add(TextType.PhoenixTearsText, "Legendary phoenix tears. Be reborn!");
			dict.Add(TextType.MilkText, "Pure cold milk. \nWise Cat love this so much !");
			
			// These values are shown through GetTip, which picks one through AdviseList with the
			// uneven weighting described there.
			dict.Add(TextType.Tip1, "Mix and drink cocktails! They have a lot of effects !");
			dict.Add(TextType.Tip2, "There are 3 types of Towers. Upgrade them in the ‘Upgrade’ menu");
			dict.Add(TextType.Tip3, "‘Heal’ skill can save the planet !");
			dict.Add(TextType.Tip4, "‘Shield’ skill protect you from any damage");
			dict.Add(TextType.Tip5, "You can win recipe after battle with Boss");
			dict.Add(TextType.Tip6, "Unlock best cocktail recipes with Red Crystals !");
			
			dict.Add(TextType.Tip7, "Collect all ingridients and mix cocktail for free !");
			dict.Add(TextType.Tip8, "Survival mode available after 2 completed planets");
			dict.Add(TextType.Tip9, "Combo kills will give you a lot of crystals");
			dict.Add(TextType.Tip10, "Buy or earn Red Crystals in the Treasure tab");
			dict.Add(TextType.Tip11, "Build Ice Tower to slow down invaders");
			dict.Add(TextType.Tip12, "Fire up enemies with Fire Tower !");
			
			
			dict.Add(TextType.CatEmotion1, " Mrrr");
			dict.Add(TextType.CatEmotion2, " I think so");
			dict.Add(TextType.CatEmotion3, " Trust me");
			
			dict.Add(TextType.CatTipAlco, "Aliens and humans drink alcohol, but I prefer milk");
			dict.Add(TextType.CatTipMilk, "I will give you a Milk for good photo !");
			dict.Add(TextType.CatTipWait, "I'm waiting for you...");
			dict.Add(TextType.CatTipPlayAgain, "Can we play again ?");
			dict.Add(TextType.CatTipSomeday, "Listen to the Wise Cat and you will win someday !");
			dict.Add(TextType.CatTipWorry, "Don't worry... Wise Cat believe in you !");
			dict.Add(TextType.CatTipWiseCat, "I'm Wise Cat...I think so");
			
			dict.Add(TextType.ManualWelcome, "Welcome to Alco Galaxy");
			dict.Add(TextType.ManualHeal, "Use to Heal planet");
			dict.Add(TextType.ManualShield, "Shield");
			dict.Add(TextType.ManualTime, "Time Slow");
			dict.Add(TextType.ManualMissile, "Missile");
			dict.Add(TextType.ManualAlco, "Alcohol of Planet");
			dict.Add(TextType.ManualEnergy, "Energy for Skills");
			dict.Add(TextType.ManualBuild, "Towers");
			
			dict.Add(TextType.Manual2Collect, "Collect Crystals");
			dict.Add(TextType.Manual2Red, "To buy Cool Things");
			dict.Add(TextType.Manual2Blue, "To buy Upgrades");
			dict.Add(TextType.Manual2Green, "To build Towers");
			
			dict.Add(TextType.Manual3Drinks, "Collect Drinks");
			dict.Add(TextType.Manual3A, "Extra Alcohol Heal");
			dict.Add(TextType.Manual3E, "Extra Energy for Skills");
			dict.Add(TextType.Manual3R, "Rage Power !");
			
			// The percentages and multipliers in these bonus descriptions are display text only.
			// Nothing in this class reads or applies them.
			dict.Add(TextType.CriticalChance1, "Critical chance + 25 %");
			dict.Add(TextType.CriticalChance2, "Critical chance + 50 %");
			dict.Add(TextType.BonusHealth, "Healing +2");
			dict.Add(TextType.CriticalPower, "Critical damage + 50 %");
			dict.Add(TextType.CrystalCost1, "Green Crystal reward + 50% ");
			dict.Add(TextType.RewardBonus1, "Reward bonus + 20%");
			dict.Add(TextType.AutoLoot, "Auto peek loot");
			dict.Add(TextType.ShipSpeed, "Super fast ship");
			dict.Add(TextType.HealPower1, "Heal restores 50 % alco");
			dict.Add(TextType.HealPower2, "Heal restores 100 % alco");
			dict.Add(TextType.MissilePower, "Missile power + 100 %");
			dict.Add(TextType.RageTime, "Rage time + 50 %");
			dict.Add(TextType.SlowMo, "Slow-mo time + 50 %");
			dict.Add(TextType.LaserPower1, "Lasers power + 30 %");
			dict.Add(TextType.LaserPower2, "Lasers power + 50 %");
			dict.Add(TextType.EnergyGeneration, "Towers generate energy");
			dict.Add(TextType.MissileRange, "Missile make massive explosion");
			dict.Add(TextType.FireCost1, "Fire Tower cost - 50%");
			dict.Add(TextType.FirePower1, "Fire Tower power + 50 %");
			dict.Add(TextType.IceCost1, "Ice Tower cost - 50%");
			dict.Add(TextType.IcePower1, "Ice Tower power + 50 %");
			dict.Add(TextType.ShieldRadius, "Shield radius x2");
			
			dict.Add(TextType.HintTutorial1, "press the Heart to Heal");
			
			dict.Add(TextType.ResultWeak, "So weak!");
			dict.Add(TextType.ResultNice, "Nice try!");
			dict.Add(TextType.ResultGood, "Very good!");
			dict.Add(TextType.ResultUnbelivable, "Amazing!");
			dict.Add(TextType.ResultRock, "Hardcore!");
			dict.Add(TextType.ResultNinja, "Drunken Master!");
			dict.Add(TextType.ResultHolyCow, "Holy Cow!");
			dict.Add(TextType.ResultBoss, "Boss was defeated! Jump to the new planet !");
			dict.Add(TextType.NewRecord, "The best result!");
			dict.Add(TextType.WavesReflected, "Waves reflected");

			dict.Add(TextType.Video, "Video");
			dict.Add(TextType.Revive, "Revive");
			dict.Add(TextType.ReviveVideoHint, "3 videos at level max.");
			dict.Add(TextType.ReviveCrystalHint, "Not enough crystals");

			dict.Add(TextType.NeedMoreCrystals, "Need more crystals !");
			dict.Add(TextType.GetMore, "Get more !");
			dict.Add(TextType.Drink, "Drink !");
			dict.Add(TextType.Mix, "Mix !");
			dict.Add(TextType.InTheWay, "Treasure in the way");
			dict.Add(TextType.RecipePrice, "Recipe price");

		}

		/// <summary>
		/// Fills RussianText the same way LoadEngligh fills EnglishText. Entries are listed in a
		/// different order, which a dictionary ignores, but each key still has to appear exactly
		/// once. A key left out here returns null while UserLanguage is Russian, because
		/// getTranslate does not fall back to English.
		/// </summary>
		public static void LoadRussian()
		{
			
			// A reference to the static RussianText table, so the Adds below fill the shared
			// dictionary directly.
			Dictionary<TextType,string> dict=RussianText;
			
			dict.Add(TextType.Continue, "Продолжить");
			dict.Add(TextType.NewGame, "Новая Игра");
			dict.Add(TextType.Authors, "Авторы");
			dict.Add(TextType.Share, "Поделиться!");
			dict.Add(TextType.Treasure, "Сокровище");
			dict.Add(TextType.QualityOption, "Взрывные волны");

			dict.Add(TextType.Abthintium, "Абсентиум");
			dict.Add(TextType.Berrius, "Пивариум");
			dict.Add(TextType.Vodkarium, "Водкариум");
			dict.Add(TextType.Wineus, "Винариум");
			dict.Add(TextType.Rumium, "Ромиус");
			dict.Add(TextType.Curacaus, "Курасон");

			dict.Add(TextType.Play, "Играть");
			dict.Add(TextType.CraftCost, "Стоимость");
			dict.Add(TextType.Pub, "Бар");
			dict.Add(TextType.Upgrade, "Прокачка");
			dict.Add(TextType.Survival, "Выживание");
			dict.Add(TextType.Unknown, "Неизвестно");

			dict.Add(TextType.BuildMode, "Режим постройки");
			dict.Add(TextType.Build, "Строить");

			dict.Add(TextType.TipHeart, "Нажми сердце для алко-лечения");
			dict.Add(TextType.Laser, "Сила лазера");
			dict.Add(TextType.Energy, "Энергия");
			dict.Add(TextType.Planet, "Алкоголь");

			dict.Add(TextType.TurretFire, "Огненная башня");
			dict.Add(TextType.TurretFreeze, "Ледяная башня");
			dict.Add(TextType.TurretEnergy, "Громовая башня");
			dict.Add(TextType.Ride, "Выбрать!");
			dict.Add(TextType.Locked, "Нужно купить");
			dict.Add(TextType.Buy, "Купить");

			dict.Add(TextType.SelectReward, "Выбери награду !");


			dict.Add(TextType.Replay, "Заново");
			dict.Add(TextType.Options, "Опции");
			dict.Add(TextType.Music, "Музыка");
			dict.Add(TextType.Sound, "Звук");
			dict.Add(TextType.LaserSound, "Звук лазера");
			dict.Add(TextType.Volume, "Громкость музыки");
			
			dict.Add(TextType.SkillMissile, "Ракета");
			dict.Add(TextType.SkillShield, "Щит");
			dict.Add(TextType.SkillHeart, "Восстановление планеты");
			dict.Add(TextType.SkillTime, "Замедление времени");
			dict.Add(TextType.SkillBuild, "Строить башни");
			
			dict.Add(TextType.WelcomeToGame, "Давай играть в ALCO INVADERS !");
			dict.Add(TextType.CatRevive, "Я могу воскресить тебя ! За небольшую награду...");
			dict.Add(TextType.Waves, "волны");
			dict.Add(TextType.CrystalsEarned, "Галлактических кристаллов заработано");
			dict.Add(TextType.RewardForKill, "за убийства :");
			dict.Add(TextType.RewardForTower, "за прокачку башен :");

			dict.Add(TextType.RewardForMega, "за комбо атаки :");
			dict.Add(TextType.RewardForAlco, "за сохраненный алкоголь :");
			
			dict.Add(TextType.SmallTreasure, "Маленькое сокровище");
			dict.Add(TextType.GoodTreasure, "Хорошее сокровище");
			dict.Add(TextType.BigTreasure, "Большое сокровище");
			dict.Add(TextType.GreatTreasure, "Величайшее сокровище");
			
			dict.Add(TextType.HintOpenSurvival, "Пройди Абсентиум чтобы открыть");

			// These credit values are the same English strings as in EnglishText, so the credits
			// read identically when UserLanguage is Russian.
			dict.Add(TextType.Credits1, "Programming, project lead");
			dict.Add(TextType.Credits2, "Gamedesign, sound, video");
			dict.Add(TextType.Credits3, "Illustrations");
			dict.Add(TextType.Credits4, "Illustrations");
			
			dict.Add(TextType.Credits11, "Starforge / John Doe");
			dict.Add(TextType.Credits21, "Pixelhand / Jack Roe");
			dict.Add(TextType.Credits31, "Inkwell / Max Mustermann");
			dict.Add(TextType.Credits41, "Brushstar / Jane Smith");

			dict.Add(TextType.Skip, "Нет");
			dict.Add(TextType.Next, "Дальше");
			
			dict.Add(TextType.CreditsSpecial1, "Большое спасибо парням, которые делают обзоры ALCO INVADERS !!!");
			dict.Add(TextType.CreditsSpecial2, "Оставляйте комментарии и оценивайте нашу игру на Google Play");
			dict.Add(TextType.CreditsSpecial3, "Не пейте слишком много в реальной жизни !");
			
			// The boss keys here hold different lines than the same keys in EnglishText. A given
			// BossReplics entry therefore shows unrelated text depending on the language.
			dict.Add(TextType.BossText1, "Я не вор - я просто алкаш !");
			dict.Add(TextType.BossText2, "Третьим будешь ?");
			dict.Add(TextType.BossText3, "Эта планета полна алкоголя !");
			dict.Add(TextType.BossText4, "Все бухло будет моим !");
			dict.Add(TextType.BossText5, "Рюмка водки на столе !");
			dict.Add(TextType.BossText6, "Только не лааазеры !");
			dict.Add(TextType.BossText7, "Космическая Алкогольная Республика !");
			dict.Add(TextType.BossText8, "Мои солдаты слишком пьяны.....");
			dict.Add(TextType.BossText9, "Смешал, выпил, в бой !");
			dict.Add(TextType.BossText10, "Ты меня уважаешь ?");
			dict.Add(TextType.BossText11, "Водка без пива - кристалы на ветер");
			
			dict.Add(TextType.BossText12, "Это наш стратегический ресурс !");
			dict.Add(TextType.BossText13, "Нужно больше пива !");
			dict.Add(TextType.BossText14, "Пить или не пить ?");
			dict.Add(TextType.BossText15, "Пусть вечеринка начнется !");
			
			dict.Add(TextType.BossText16, "Хочешь мой секретный рецепт ?");
			dict.Add(TextType.BossText17, "Мои солдаты могут только пить и воровать :(");
			dict.Add(TextType.BossText18, "Мы Алко Захватчики !!!");
			dict.Add(TextType.BossText19, "Ммм...моя голова... не буду больше пить...никогда");
			dict.Add(TextType.BossText20, "Настало время выпить за любовь !");
			
			dict.Add(TextType.AbsintheFuel, "Абсентовое топливо");
			dict.Add(TextType.AlcoNebula, "Алко Туманность");
			dict.Add(TextType.AntiGravity, "Антигравитация");
			dict.Add(TextType.BlackHole, "Черная Дыра");
			dict.Add(TextType.BloodMoon, "Кровавая Луна");
			dict.Add(TextType.FlamingVolcano, "Пылающий Вулкан");
			dict.Add(TextType.IcePlanet, "Ice, Ice, Baby");
			dict.Add(TextType.MartianSky, "Марсианские Облака");
			dict.Add(TextType.Milk, "Молоко");
			dict.Add(TextType.NuclearJuice, "Ядерный Сок");
			dict.Add(TextType.PhoenixTears, "Слезы Феникса");
			dict.Add(TextType.SolarExplosion, "Солнечный Взрыв");
			dict.Add(TextType.HangoverCure, "Анти Похмелье");
			
			dict.Add(TextType.BloodMoonText, "Коктейль пили во время экспедиции \nАполлон 11 на Луну, в 1969");
			dict.Add(TextType.AlcoNebulaText, "Взгляните на магические \nглубины туманности");
			dict.Add(TextType.AntiGravityText, "Почуствуй свободу невесомости !");
			dict.Add(TextType.BlackHoleText, "Коктейль может искажать пространство \nи время... В твоей голове");
			dict.Add(TextType.MartianSkyText, "Традиционный напиток марсианских \nпоселенцев. Открыт в 2020");
			dict.Add(TextType.NuclearJuiceText, "Смешивайте на слабом излучении \nядерного реактора");
			dict.Add(TextType.SolarExplosionText, "Будьте осторожны! \nвзрывается от солнечного света!");
			dict.Add(TextType.HangoverCureText, "Рецепт был украден у пришельцев. \nЛечит любое похмелье");
			dict.Add(TextType.FlamingVolcanoText, "Освободите свою ярость! \nпревратите врагов в пепел!");
			dict.Add(TextType.AbsintheFuelText, "Зеленая Фея принесет богатство!");
			dict.Add(TextType.IcePlanetText, "Ледниковый Период! \nТеперь доступно и в космосе!");
			dict.Add(TextType.PhoenixTearsText, "Легендарные слезы Феникса. \nВозродись!");
			dict.Add(TextType.MilkText, "Холодное молоко. \nМудрый Кот очень любит это !");
			
			dict.Add(TextType.Tip1, "Смешивай и пей коктейли! Они усилят тебя !");
			dict.Add(TextType.Tip2, "Есть 3 типа башен для защиты. Улучшайте их в меню 'Прокачка' ");
			dict.Add(TextType.Tip3, "Нажми 'Сердце' чтобы спасти планету!");
			dict.Add(TextType.Tip4, "Умение 'Щит' защитит тебя от любых повреждений");
			dict.Add(TextType.Tip5, "Ты можешь выиграть рецепт в битве с Боссом");
			dict.Add(TextType.Tip6, "Открывай лучшие рецепты используя Красные Кристаллы ");
			
			dict.Add(TextType.Tip7, "Собери все ингридиенты и создай коктейль бессплатно !");
			dict.Add(TextType.Tip8, "Режим 'Выживание' будет доступен после прохождения 2-х планет");
			dict.Add(TextType.Tip9, "Комбо убийства приносят намного больше кристаллов ");
			dict.Add(TextType.Tip10, "Красные Кристаллы можно купить или заработать в разделе Сокровища");
			dict.Add(TextType.Tip11, "Ледяная Башня замедляет пришельцев !");
			dict.Add(TextType.Tip12, "Огненная Башня поджигает врагов !");
			
			dict.Add(TextType.CatEmotion1, " Правда!");
			dict.Add(TextType.CatEmotion2, " Я так думаю.");
			dict.Add(TextType.CatEmotion3, " Поверь мне!");
			
			dict.Add(TextType.CatTipAlco, "Пришельцы и люди пьют алкоголь, но я люблю молоко !");
			dict.Add(TextType.CatTipMilk, "Я подарю тебе Молоко за хорошее фото !");
			dict.Add(TextType.CatTipWait, "Я жду тебя...");
			dict.Add(TextType.CatTipPlayAgain, "Давай еще раз ?!");
			dict.Add(TextType.CatTipSomeday, "Слушай советы Мудрого Кота и ты победиш !");
			dict.Add(TextType.CatTipWorry, "Все будет ок ! Мудрый Кот верит в тебя !");
			dict.Add(TextType.CatTipWiseCat, "Я Мудрый Кот...наверно");
			
			dict.Add(TextType.ManualWelcome, "Добро пожаловать в Алко Галлактику");
			dict.Add(TextType.ManualHeal, "Универсальная аптечка");
			dict.Add(TextType.ManualShield, "Щит");
			dict.Add(TextType.ManualTime, "Замедление времени");
			dict.Add(TextType.ManualMissile, "Ракета");
			dict.Add(TextType.ManualAlco, "Алко ресурс");
			dict.Add(TextType.ManualEnergy, "Энергия");
			dict.Add(TextType.ManualBuild, "Башни");
			
			dict.Add(TextType.Manual2Collect, "Собирай кристаллы !");
			dict.Add(TextType.Manual2Red, "для покупки крутых вещей");
			dict.Add(TextType.Manual2Blue, "для покупки улучшений");
			dict.Add(TextType.Manual2Green, "для постройки башен");
			

			dict.Add(TextType.Manual3Drinks, "Собирай напитки !");
			dict.Add(TextType.Manual3A, "+1 Аптечка");
			dict.Add(TextType.Manual3E, "Восстановление энергии");
			dict.Add(TextType.Manual3R, "Ярость !");
			

			dict.Add(TextType.CriticalChance1, "крит. шанс + 25 %");
			dict.Add(TextType.CriticalChance2, "крит. шанс + 50 %");
			dict.Add(TextType.CriticalPower, "крит. урон + 50 %");
			dict.Add(TextType.BonusHealth, "аптечка + 2");
			dict.Add(TextType.CrystalCost1, "зеленые кристаллы + 50% ");
			dict.Add(TextType.RewardBonus1, "размер награды + 20%");
			dict.Add(TextType.AutoLoot, "магнит");
			dict.Add(TextType.ShipSpeed, "супер скорость");
			dict.Add(TextType.HealPower1, "эффект аптечки + 50% ");
			dict.Add(TextType.HealPower2, "эффект аптечки + 100%");
			dict.Add(TextType.MissilePower, "мощ. ракеты + 100%");
			dict.Add(TextType.RageTime, "ярость + 50 %");
			dict.Add(TextType.SlowMo, "замедление + 50 %");
			dict.Add(TextType.LaserPower1, "сила лазера + 30 %");
			dict.Add(TextType.LaserPower2, "сила лазера + 50 %");
			dict.Add(TextType.EnergyGeneration, "Башни дают енергию");
			dict.Add(TextType.MissileRange, "Массовый урон от ракет");
			dict.Add(TextType.FireCost1, "Огнен. башня цена - 50%");
			dict.Add(TextType.FirePower1, "Огнен. башня урон + 50%");
			dict.Add(TextType.IceCost1, "Ледян. башня цена - 50%");
			dict.Add(TextType.IcePower1, "Ледян. башня урон + 50 %");
			dict.Add(TextType.ShieldRadius, "Щит радиус x2");
			
			dict.Add(TextType.HintTutorial1, "Нажми сердце для лечения");
			
			dict.Add(TextType.ResultWeak, "Так слабо!");
			dict.Add(TextType.ResultNice, "Хорошая попытка!");
			dict.Add(TextType.ResultGood, "Очень хорошо!");
			dict.Add(TextType.ResultUnbelivable, "Супер!");
			dict.Add(TextType.ResultRock, "Хардкор!");
			dict.Add(TextType.ResultNinja, "Пьяный мастер!");
			dict.Add(TextType.ResultHolyCow, "Святая корова!");
			dict.Add(TextType.ResultBoss, "Босс был побежден! Вперед к новой планете !");
			dict.Add(TextType.NewRecord, "Лучший результат!");
			dict.Add(TextType.WavesReflected, "Волн пройдено");

			dict.Add(TextType.Video, "Видео");
			dict.Add(TextType.Revive, "Воскресить");

			dict.Add(TextType.ReviveVideoHint, "3 видео за уровень макс.");
			dict.Add(TextType.ReviveCrystalHint, "нужно больше кристаллов!");

			dict.Add(TextType.NeedMoreCrystals, "Нужно больше кристаллов !");
			dict.Add(TextType.GetMore, "Взять !");
			dict.Add(TextType.Drink, "Выпить!");
			dict.Add(TextType.Mix, "Смешать");
			dict.Add(TextType.InTheWay, "Сокровища в пути");
			dict.Add(TextType.RecipePrice, "Цена рецепта");
			
		}


		/// <summary>
		/// An instance method because it reads BossReplics, which belongs to each object. It scales
		/// a uniform random value to the last index and rounds it to pick an entry.
		/// </summary>
		public string GetBossText()
		{
            // This initial value is replaced by the lookup result, which is null when the chosen
            // key has no entry for the current language.
            string text = string.Empty;
			// Random.value lies in [0,1], so r ranges from 0 to Length-1, and rounding gives the
			// two ends half the chance of the others. With 5 entries, value*4 rounds to 0 only for
			// value below 0.125 and to 4 only from 0.875 up, while each middle index gets 0.25. An
			// empty array gives Length-1 = -1, so r is 0 or -1, both out of range, and the access
			// below throws.
			int r=Mathf.RoundToInt( Random.value*(BossReplics.Length-1));
			TextType advise=BossReplics[r];
            // The language is read here, at selection time, so the same replica key produces a
            // different line after UserLanguage changes.
            text = getTranslate(advise, UserLanguage);
			
            return text;
		}

		/// <summary>
		/// Static, because AdviseList is static. It uses the same rounding scheme as GetBossText
		/// over the fixed 12 tips: value*11 is rounded, so Tip1 and Tip12 each come up about 4.5%
		/// of the time and every other tip about 9.1%.
		/// </summary>
		public static string GetTip()
		{
			string text = string.Empty;
			// With Length 12 this is RoundToInt(value*11). For example, value 0.5 gives 5.5, which
			// Mathf.RoundToInt rounds to the even integer 6, selecting Tip7.
			int r=Mathf.RoundToInt( Random.value*(AdviseList.Length-1));
			TextType advise=AdviseList[r];
            text = getTranslate(advise, UserLanguage);
            return text;
		}

		public string GetCatEmotion()
		{
			string text = string.Empty;
			// Random.value is in [0,1]. Below 0.3 gives CatEmotion1 (about 30%), 0.3 up to 0.6
			// gives CatEmotion2 (about 30%), and above 0.6 gives CatEmotion3 (about 40%).
			float r=Random.value;
			// Random.value never exceeds 1, so the last branch catches every remaining value. text
			// is therefore always assigned by one of the three lookups.
			if(r<0.3f)
				text = getTranslate(TextType.CatEmotion1, UserLanguage);
			else if(r<=0.6f)
				text = getTranslate(TextType.CatEmotion2, UserLanguage);
			else if(r<=1f)
				text = getTranslate(TextType.CatEmotion3, UserLanguage);
			
			return text;
		}

		/// <summary>
		/// Two-step lookup: the bonus is mapped to its TextType through EffectsList, then that key
		/// is read from the table for the current UserLanguage.
		/// </summary>
		public static string GetEffectText(BonusType type)
		{
			TextType textType;
			// If type has no entry in EffectsList, TryGetValue sets textType to default(TextType),
			// which is Continue. The result is then the Continue string rather than an exception
			// or empty text.
			EffectsList.TryGetValue(type, out textType);
			return getTranslate(textType);
		}
    /// <summary>
    /// Convenience overload that binds the lookup to UserLanguage as it stands at this call.
    /// </summary>
    public static string getTranslate(TextType type)
    {
        return getTranslate(type, UserLanguage);
    }

    /// <summary>
    /// Selects exactly one table from lang and reads the key from it. A key missing from that table
    /// is not looked up in any other table.
    /// </summary>
    public static string getTranslate(TextType key, Language lang)
    {
        // TryGetValue sets text to null when the key is missing, overwriting this empty string.
        // Callers therefore receive null, never an empty string, for an absent entry.
        string text = string.Empty;

        // The final else covers any integer cast to Language that matches none of the four
        // members, and reads EnglishText for it.
        if (lang == Language.English)
            EnglishText.TryGetValue(key,out text);
        else if (lang == Language.French)
            FrenchText.TryGetValue(key, out text);
        else if (lang == Language.Russian)
            RussianText.TryGetValue(key, out text);
        else if (lang == Language.Ukrainian)
            UkrainianText.TryGetValue(key, out text);
        else
			EnglishText.TryGetValue(key,out text);

        // This returns the same string instance stored in the table, which is whatever value the
        // matching loader passed to Add.
        return text;
    }
}
