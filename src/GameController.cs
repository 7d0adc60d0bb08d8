/*
 * Runs the level loop for one scene: SetLevel picks the planet's LevelEditor config, sublevel and
 * difficulty, and InitLevel then resets counters and schedules callbacks with Invoke and
 * InvokeRepeating. Those callbacks keep the level going: NewWave, CreateEnemy, CreateSpaceFlood,
 * ControlWaves, AddEnergy and SayRandom spawn ships and asteroids and advance waves, until
 * endLevel or GameOver cancels them by name. Because InitLevel reads LevelConfig, planet and
 * sublevel, SetLevel has to run first. Enemy types are drawn from cumulative percentage
 * thresholds, and IncreaseDifficulty moves share away from the first type on every wave. Live
 * ships and asteroids sit in lists that targeting, WaveDamage and ClearScreen read. Much of the
 * state is static, so other components read it through the class or through Instance, which Awake
 * sets.
 */
using UnityEngine;
using System.Collections.Generic;

public class GameController : MonoBehaviour {
	//enenemies
	public List<GameObject> EnemyStorage;
	public List<GameObject> SpaceSpheres;
	public List<GameObject> PlanetList;
	public List<GameObject> PlanetPrefabs;
	public List<GameObject> SpeakList;
	public List<GameObject> ShipGroups;
	/// <summary>
	/// Visited by RefreshTurrels on each InitLevel and by both RefreshBuildInterface overloads.
	/// </summary>
	public List<TurrelPlace> TurrelArray;
	/// <summary>
	/// Indexed by planet-1 in InitLevel to choose the Generator's particle object; Start also reads
	/// each entry's material tint into ColorTable.
	/// </summary>
	public List<GameObject> HexagonsList;
	public List<Color> ColorsList;
	public GameObject PlanetPlace;
	public GameObject SpacePlace;
	/// <summary>
	/// Maps a Hexagon ID to the material's starting _TintColor so ResetHexColor can restore it. It
	/// is filled by Dictionary.Add in Start, so two hexagons with the same ID would throw there.
	/// </summary>
	Dictionary<int,Color> ColorTable = new Dictionary<int, Color>();
	GameObject CurrentSky;
	GameObject RageSky;
	/// <summary>
	/// -1 means no sky has been built yet, so the first SetBackground call always instantiates one.
	/// </summary>
	int sky_index = -1;
	/// <summary>
	/// Live enemies, including the boss. Targeting and WaveDamage read this list, and once the last
	/// wave is done ControlWaves ends the level when it becomes empty.
	/// </summary>
	List<GameObject> ShipList = new List<GameObject> ();
	List<GameObject> AsteroidList = new List<GameObject> ();
	List<GameObject> LootsList = new List<GameObject>();
	public List<GameObject> ComponentList = new List<GameObject>();
	List<string> UnlockedComponents = new List<string>();
	/// <summary>
	/// Index 0 is the lower and index 1 the upper Y bound for ship and asteroid spawns.
	/// </summary>
	public float[] SpawnLimitsY = new float[2];
	public static float[] ScreenBounds = new float[]{-50f, 50f, 87f};
	public static bool end_level = false;
	public static bool game_start = true;
	/// <summary>
	/// Interval passed to InvokeRepeating for CreateEnemy. In Survival it is set from SpawnMaxTime
	/// and drops by 0.1 on every third wave.
	/// </summary>
	private float SpawnTime = 3f;
	private float FloodSpawnTime = 4f;
	private bool enableSound = true;
	public static int LevelTime = 100;		//seconds
	public static int EnemyCount = 0;
	public static int EnemyKilled = 0;
	public static int AsteroidCount = 0;
	public static int AsteroidKilled = 0;
	public static int MaxWaveNumber = 3;
	/// <summary>
	/// Per-wave spawn quota. InitLevel resets it to 10 and every NewWave adds 1 before spawning, so
	/// the first wave allows 11 ships, the second 12, and so on.
	/// </summary>
	public static int MaxWaveEnemies = 10;
	public static int WaveEnemyCount = 0;
	public static int LevelsCount = 16;
	/// <summary>
	/// Red crystal cost of the next paid revive. It is reset to 5 per level and grows by 5 after
	/// each one, so it goes 5, 10, 15.
	/// </summary>
	public static int RevivePrice = 5;
	public static int ReviveWatchCount = 0;
	public static int ReviveCount = 0;
	public int WaveTime = 30;
	public int WaveDelay = 10;
	public int StartDelay = 3;
	private int GroupSpawn = 10;
	/// <summary>
	/// -1 forces SetPlanet to instantiate a planet on its first call.
	/// </summary>
	private int planet_index = -1;
	public int DefautLevelTime = 100;
	/// <summary>
	/// Length of ShipChances. InitLevel sets it from the number of config ship types, or 8 in
	/// Survival.
	/// </summary>
	public static int ShipsNumber = 8;
	/// <summary>
	/// One Wave per planned wave, indexed by wave_count in NewWave before the count is incremented.
	/// </summary>
	List<Wave> NowLevel = new List<Wave>();
	public static bool allowControls = true;
	public AudioSource MusicPlayer;
	public static bool HexagonEnabled = true;
	public AudioListener GlobalSound;
	public GameObject GameOverSpeak;

	/// <summary>
	/// Cumulative pick thresholds from 0 to 100, one per ship type, read by generateEnemyType.
	/// </summary>
	float[] ShipChances = new float[ShipsNumber];
	/// <summary>
	/// Per-type percentage shares that calculateChances turns into ShipChances; IncreaseDifficulty
	/// shrinks and can remove the first entry.
	/// </summary>
	List<float> ChancesList = new List<float>(ShipsNumber);
	public static GameController Instance;
	public Vector2 SpawnLine;
	public bool slowMotion;
	public bool isWaiting = false;
	//player
	public bool gameover;
	public float start_time;
	public float start_wave_time;
	public static int TurretCount;
	public List<GameObject> AlienAvatars;
	/// <summary>
	/// Set to 2 after a group spawn, so the next two CreateEnemy ticks spawn nothing.
	/// </summary>
	private int group_delay = 0;
	GameObject Boss;
	public static bool allowStream = false;
	//level
	public int wave_count;
	int level;
	int sublevel;
	int planet;
	/// <summary>
	/// True from the moment a wave's quota is reached until the next NewWave. It keeps NextWave
	/// from being scheduled twice and stops asteroid spawns outside boss levels.
	/// </summary>
	bool end_wave;
	/// <summary>
	/// True once the final wave's quota is reached; ControlWaves then waits for ShipList to empty
	/// and calls endLevel.
	/// </summary>
	bool stop_wave;
	int difficulty_level;
	/// <summary>
	/// Set by SetLevel; when it is 0, CreateEnemy never spawns groups.
	/// </summary>
	int difficulty;
	float enter_time;
	LevelEditor LevelConfig;
	ParticleSystem Stars;
	GameObject Alien;
	GameObject CurrentPlanet;
	public Material IceMaterial;
	public Material FireMaterial;
	GameObject DeathAnimation;
	GameObject LevelText;
	public GameObject AlienPlace;
	/// <summary>
	/// Keeps GameOver from starting a second death animation before the player revives or the level
	/// restarts.
	/// </summary>
	bool isDeathAnim = false;
	//Oscilator hexagon crystals
	public GameObject MatrixController;
	public static bool WaitingForBless = false;
	public static bool StopTime = false;
	public bool BetaVersion = false;
	public bool isMobile = false;
	public static bool Mobile;
	public bool SimulateMobile = false;
	public static bool isPauseMode = false;

	/// <summary>
	/// Instance is assigned in Awake, which Unity runs before any Start, so other components can
	/// use it from their own Start.
	/// </summary>
	void Awake () {
		//levels
		Instance = this;
		Mobile = isMobile;
	}

	void Start () {
		// Snapshots each hexagon material's tint once, before anything changes it, so
		// ResetHexColor can put it back later.
		if(HexagonEnabled){
			for (int i = 0; i < HexagonsList.Count; i++) {
				GameObject obj = HexagonsList[i];
				Hexagon hex = obj.GetComponent<Hexagon>();
				if(obj.renderer.sharedMaterial.HasProperty("_TintColor")){
					Color col = obj.renderer.sharedMaterial.GetColor("_TintColor");
					Color default_color = new Color(col.r,col.g,col.b,col.a);
					ColorTable.Add(hex.ID,default_color);
				}
			}
		}
		// Sends one screenview hit for the start screen with the current resolution.
		Analytics.gua.beginHit(GoogleUniversalAnalytics.HitType.Screenview);
		Analytics.gua.addScreenResolution(Screen.width,Screen.height);
		Analytics.gua.addScreenName("StartScreen");
		Analytics.gua.sendHit(); //send to Google Analytics
	}

	/// <summary>
	/// Switches the static hexagon flag and the hexagon matrix object together; the other hexagon
	/// code checks the flag before touching Oscilator or Generator.
	/// </summary>
	public void ChangeQuality(bool value){
		if(value){
			HexagonEnabled = true;
			MatrixController.SetActive(true);
		}else{
			HexagonEnabled = false;
			MatrixController.SetActive(false);
		}
	}

	/// <summary>
	/// Moves both reference times forward by t, so elapsed-time checks such as the boss timer in
	/// getResult leave those t seconds out.
	/// </summary>
	public void OffsetTime(float t){
		start_time +=t;
		start_wave_time +=t;
	}

	public void Replay(){
		// showRevive freezes time with timeScale 0, so time has to be resumed before the level
		// restarts.
		Time.timeScale = 1f;
		start_time = Time.time;
		gameover = false;
		Interface.Instance.HideMenu();
		Interface.Instance.HideFinal();
		StatsController.Instance.RefreshAll();
		ClearScreen();
		PlayerController.Instance.RestoreShip();
		end_level = false;
		game_start = false;
		// BossLevel must come after InitLevel, because InitLevel calls ClearScreen, which destroys
		// everything in ShipList.
		InitLevel();
		if(isBoss()){
				BossLevel();
		}
	}

	/// <summary>
	/// Rebuilds the sky only when the index changes and is inside SpaceSpheres; otherwise the
	/// current sky stays. For example, level 3 on planet 2 calls this with 2.
	/// </summary>
	public void SetBackground(int l){
		if(sky_index != l && l < SpaceSpheres.Count){
			if(CurrentSky!=null){
				Destroy(CurrentSky);
			}
			if(RageSky!=null){
				// The rage sky is hidden so the new normal sky is the one that shows.
				RageSky.SetActive(false);
			}
			GameObject prefab = SpaceSpheres[l];
			CurrentSky = (GameObject)Instantiate(prefab, prefab.transform.position, Quaternion.identity);
			CurrentSky.transform.localRotation = prefab.transform.localRotation;
			CurrentSky.transform.parent = SpacePlace.transform;
			CurrentSky.SetActive(true);
			sky_index = l;
		}
	}

	/// <summary>
	/// Builds the rage sky once, from SpaceSpheres[20], so that list needs at least 21 entries.
	/// While it is on, star playback runs at double speed and the normal sky is hidden.
	/// </summary>
	public void SetRageSky(bool value){
		if(RageSky == null){
			GameObject prefab = SpaceSpheres[20];
			RageSky = (GameObject)Instantiate(prefab, prefab.transform.position, Quaternion.identity);
			RageSky.transform.localRotation = prefab.transform.localRotation;
			RageSky.transform.parent = SpacePlace.transform;
		}
		if(Stars!=null){
			if(value){
				Stars.playbackSpeed = 2f;
			}else{
				Stars.playbackSpeed = 1f;
			}
		}
		RageSky.SetActive(value);
		if(CurrentSky!=null){
			CurrentSky.SetActive(!value);
		}
	}

	/// <summary>
	/// l is 1-based: planet 1 uses PlanetList[0] and PlanetPrefabs[0]. Every planet object is
	/// deactivated first, and the prefab instance is rebuilt only when the index changes or the old
	/// instance is gone.
	/// </summary>
	public void SetPlanet(int l){	
		foreach (GameObject o in PlanetList) {
			o.SetActive(false);
		}
		if(l <= PlanetList.Count){
			PlanetList[l-1].SetActive(true);
		}
		if(planet_index != l-1 || CurrentPlanet == null){
			if(CurrentPlanet!=null){
				Destroy(CurrentPlanet);
			}
			GameObject prefab = PlanetPrefabs[l-1];
			CurrentPlanet = (GameObject)Instantiate(prefab, prefab.transform.position, prefab.transform.localRotation);
			CurrentPlanet.transform.parent = PlanetPlace.transform;
			CurrentPlanet.transform.localPosition = prefab.transform.localPosition;
			CurrentPlanet.SetActive(true);
			planet_index = l-1;
		}else{
			CurrentPlanet.SetActive(true);
		}
	}

	/// <summary>
	/// Restarts the level without the menu, stats and ship resets that Replay does, and without
	/// spawning a boss.
	/// </summary>
	public void Return(){
		Time.timeScale = 1f;
		gameover = false;
		InitLevel();
	}

	/// <summary>
	/// Works only when the player has enough red crystals. Revive runs before the price goes up, so
	/// its analytics event reports the price just paid.
	/// </summary>
	public void TryRevive(){
		if(StatsController.RedCrystals >= RevivePrice){
			StatsController.Instance.SpendRedCrystals(RevivePrice);
			Revive();
			RevivePrice += 5;
			ReviveCount++;
		}
	}

	public void Revive(){
		isDeathAnim = false;
		// The heal effect is always spawned at the fixed point (0, -54, 0).
		GameObject effect = ObjectStorage.Instance.GetObject("HealEffect");
		Instantiate(effect, new Vector3(0f,-54f,0f), Quaternion.identity);
		Interface.Instance.ShowBlackPlane(false,0f);
		StatsController.Instance.HealPlayer();
		StatsController.Instance.RestorePlanet();
		Interface.Instance.showPlayInterface(true);
		Interface.Instance.ShowPause(true);
		Interface.Instance.ReviveReturn();
		PlayerController.Instance.RestoreShip();
		// Shows the current planet again, since death may have changed it.
		SetPlanet(planet);
		end_level = false;
		gameover = false;
		StatsController.GameOverWait = false;
		if(DeathAnimation!=null){
			Destroy(DeathAnimation);
		}
		Analytics.gua.sendEventHit("LevelRevive", "l:"+planet+" sub"+sublevel+" price"+RevivePrice, "Revive",1);
	}
	
	/// <summary>
	/// Only sets the reward mode and shows an ad; this method does not revive.
	/// </summary>
	public void TryReviveVideo(){
		StatsController.RewardMode = RewardType.Bless;
		Interface.Instance.ShowAds();
	}
	
	public void SkipRevive(){
		// Ignored while an ad is still playing, so the player cannot skip out of a revive during
		// the video.
		if(!AdController.isWatching){
			GameOverFinal();
			Interface.Instance.HideRevive();
		}
	}
	
	/// <summary>
	/// The boss gets a Clear message first. DontRequireReceiver means there is no error if nothing
	/// on it handles that message.
	/// </summary>
	public void ClearScreen(){
		if(Boss!=null){
			Boss.SendMessage("Clear", SendMessageOptions.DontRequireReceiver);
		}
		foreach (GameObject item in ShipList) {
			// Destroyed Unity objects compare equal to null, so entries already destroyed
			// elsewhere are skipped.
			if(item!=null){
				Destroy(item);
			}
		}
		foreach (GameObject item in AsteroidList) {
			if(item!=null){
				Destroy(item);
			}
		}
		// The lists are replaced after the loops, so objects removed with RemoveEnemy or
		// RemoverAsteroid before this are not destroyed here.
		ShipList = new List<GameObject>();
		AsteroidList = new List<GameObject>();
		if(DeathAnimation!=null){
			Destroy(DeathAnimation);
		}
		ObjectStorage.Instance.CleanTrash();
	}

	public void EnableControl(){
		allowControls = true;
	}

	/// <summary>
	/// Stops the spawn, speech and wave-control callbacks, but a pending NewWave and the AddEnergy
	/// tick keep running.
	/// </summary>
	public void Pause(){
		CancelInvoke ("CreateEnemy");
		CancelInvoke ("SayRandom");
		CancelInvoke ("ChangeDifficulty");
		CancelInvoke ("CreateSpaceFlood");
		CancelInvoke ("ControlWaves");
		if(HexagonEnabled){
			if(Oscilator.Instance!=null){
				Oscilator.Instance.Stop();
			}
			if(Generator.Instance!=null){
				ResetHexColor();
			}
		}
		isWaiting = true;

	}

	public void InitLevel(){
		isWaiting = false;
		stop_wave = false;
		isDeathAnim = false;
		// Controls stay off until EnableControl runs. That is scheduled only when the tutorial key
		// is already set, and this method sets the key later on planet 1 sublevel 1, so the first
		// tutorial run schedules nothing here.
		allowControls = false;
		RevivePrice = 5;
		ReviveCount = 0;
		// Every named callback is cancelled first, so restarting a level never leaves two copies
		// of the same repeating timer running.
		CancelInvoke ("CreateEnemy");
		CancelInvoke ("SayRandom");
		CancelInvoke ("ChangeDifficulty");
		CancelInvoke ("CreateSpaceFlood");
		CancelInvoke ("ControlWaves");
		CancelInvoke ("NewWave");
		CancelInvoke ("AddEnergy");
		if(PlayerPrefs.GetInt("tutorial",0) != 0){
			Invoke("EnableControl", 1f);
		}
		HideAlien();
		Interface.Instance.HideRevive();
		Interface.Instance.ShowPause(true);
		Interface.Instance.ShowInventory(false);
		StatsController.GameOverWait = false;
		ReviveWatchCount = 0;
		EnemyCount = 0;
		AsteroidCount = 0;
		EnemyKilled = 0;
		AsteroidKilled = 0;
		wave_count = 0;
		TurretCount = 0;
		MaxWaveEnemies = 10;
		StatsController.turret_upgrades = 0;
		StatsController.MegaReward = 0;
		StatsController.ComboSequence = 0;
		StatsController.LastKill = 0f;
		// Every level starts with 300 green crystals and the configured starting energy.
		StatsController.GreenCrystals = 300;
		StatsController.Energy = StatsController.StartEnergy;
		Interface.Instance.ShowBlackPlane(false,0f);
		RefreshTurrels();
		ClearScreen();
		if(LevelConfig != null){
			LevelTime = LevelConfig.LevelTime;
			if(!StatsController.Survival){
				// A positive LevelWaves entry for this sublevel overrides the config's WaveNumber.
				// Sublevel 4, the boss level, leaves MaxWaveNumber as it was, because ControlWaves
				// never runs waves there.
				if(sublevel <= 3){
					if(LevelConfig.LevelWaves[sublevel-1] > 0){
						MaxWaveNumber = LevelConfig.LevelWaves[sublevel-1];
					}else{
						MaxWaveNumber = LevelConfig.WaveNumber;
					}
				}
				// The number of config ship types sets the size of the chance tables; Survival
				// always uses 8 types and up to 100 waves.
				ShipsNumber = LevelConfig.ShipTypes.Count;
			}else{
				MaxWaveNumber = 100;
				ShipsNumber = 8;
			}
			ShipChances = new float[ShipsNumber];
			ChancesList = new List<float>(ShipsNumber);
			// Types start with equal shares. With 4 types, chance is 25, so ShipChances is 25, 50,
			// 75, 100 and ChancesList is 25, 25, 25, 25.
			float chance = 100 / (float)ShipsNumber;
			for (int i=0;i<ShipChances.Length;i++){
				ShipChances[i] = i * chance + chance;
				ChancesList.Add(chance);
			}
			NowLevel = new List<Wave>();
			float spawn;
			// Sublevels 1 to 3 can set their own spawn interval. A value of 0 or less falls back
			// to SpawnMaxTime.
			if(sublevel >= 1 && sublevel < 4){
					spawn = LevelConfig.SubLevelsStartSpawn[sublevel-1];
					if(spawn <=0){
						spawn = LevelConfig.SpawnMaxTime;
					}
			}else{
					spawn = LevelConfig.SpawnMaxTime;
			}
			if(StatsController.Survival){
				SpawnTime = LevelConfig.SpawnMaxTime;
			}else{
				// Every planned wave gets the same start interval.
				for (int i=0;i<MaxWaveNumber;i++){
					NowLevel.Add(new Wave(spawn,0f));
				}
			}
			StatsController.EarthHP = StatsController.Instance.calculatePlanetDefence();
			HintController.Instance.HideHeartHint();
			Stars = LevelConfig.Stars;
			if(HexagonEnabled){
				Oscilator.Instance.Deep = LevelConfig.HexWaveHeight;
				Oscilator.Instance.RandomMode = LevelConfig.HexRandomWave;
				Oscilator.Instance.ReverseCircles = LevelConfig.HexReverseWaves;
				Oscilator.Instance.RandomChance = LevelConfig.HexRandomChance;
			}
		}
		// In normal levels the first wave starts after StartDelay, ControlWaves checks the quota
		// once per second, and asteroids start after 5 seconds.
		if(!isBoss()){
			Interface.Instance.EnableBossMode(false);
			SoundController.Instance.PlayMusic();
			Invoke("NewWave",StartDelay);
			InvokeRepeating("ControlWaves", 0f, 1f);
			InvokeRepeating("CreateSpaceFlood", 5f, LevelConfig.AsteroidSpawnTime);
			AlienPlace.SetActive(false);
		}else{
			Interface.Instance.EnableBossMode(true);
			// The planet 3 boss level spawns no asteroids.
			if(planet != 3){
				InvokeRepeating("CreateSpaceFlood", 5f, LevelConfig.AsteroidSpawnTime);
			}
			SoundController.Instance.PlayMusic();
			// The alien avatar for the planet replaces any earlier one, and SayRandom shows a
			// random speech every 20 seconds, starting after 3 seconds.
			if(planet > 0 && planet <= AlienAvatars.Count){
				if(Alien!=null){
					Destroy(Alien);
				}
				GameObject prefab = AlienAvatars[planet-1];
				Alien = (GameObject)Instantiate(prefab, prefab.transform.position, Quaternion.identity);
				Alien.transform.parent = AlienPlace.transform;
				Alien.transform.localPosition = prefab.transform.localPosition;
				AlienPlace.SetActive(true);
			}
			InvokeRepeating("SayRandom", 3f, 20f);
		}
		if(planet > 0 && planet <= PlanetList.Count){
			SetPlanet(planet);
		}
		if(planet == 1 && sublevel == 1){
			PlayerPrefs.SetInt("tutorial",1);
			Interface.Instance.ShowPauseMenu(false,true);
			Interface.Instance.StartTutorial();
		}else{
			Interface.Instance.showPlayInterface(true);
			Interface.Instance.ShowBuildMode(false);
			Interface.Instance.ShowPauseMenu(false,false);
		}
		if(HexagonEnabled){
			// Picks the hexagon set for the planet before the Generator reloads, then restores
			// that set's saved tint.
			if(planet <= HexagonsList.Count){
				GameObject hex = HexagonsList[planet-1];
				if(hex != null){
					Generator.Instance.setParticleObject(hex);
				}
			}
			Generator.Instance.Reload();
			ResetHexColor();
			Oscilator.Instance.Run();
		}

		string control;
		if(StatsController.isAutoControl()){
			control = "auto_fire";
		}else{
			control = "manual_fire";
		}
		// Energy is added once per second of scaled time, so it stops while timeScale is 0.
		InvokeRepeating("AddEnergy", 1f,1f);
		Analytics.gua.beginHit(GoogleUniversalAnalytics.HitType.Screenview);
		Analytics.gua.addScreenName("PlayLevel:"+planet+", sublevel:"+sublevel);
		Analytics.gua.sendHit(); //send to Google Analytics
	}

	public void AddEnergy(){
		// Nothing is added in build mode or at full energy. With generation 10 and turret
		// generation on with 3 turrets, 10 + 15 = 25 is added.
		if(!Interface.BuildMode){
			if(StatsController.Energy < StatsController.MaxEnergy){
				float percent = StatsController.EarthHP / StatsController.getPlanetMaxHP();
				int Bonus = 0;
				if(PlayerController.turrel_generation){
					Bonus = 5 * TurretCount;
				}
				StatsController.AddEnergy(StatsController.EnergyGeneration+Bonus);
				
				// An active shield that is not the revive shield spends the base generation plus
				// ShieldCost. In the example above the net gain is 25 - 10 - ShieldCost.
				if(StatsController.isShield && !PlayerController.ReviveShield){
					StatsController.SpendEnergy(StatsController.EnergyGeneration + StatsController.ShieldCost);
				}
			}
		}
	}

	public bool isLevelEnd(){
		return end_level;
	}
	//level features
	public void endLevel(){
		// Cancels every callback and clears the screen before any rewards are worked out, so
		// nothing spawns during the results.
		end_level = true;
		CancelInvoke("CreateEnemy");
		CancelInvoke ("SayRandom");
		CancelInvoke ("ChangeDifficulty");
		CancelInvoke ("CreateSpaceFlood");
		CancelInvoke ("ControlWaves");
		CancelInvoke ("NewWave");
		CancelInvoke ("AddEnergy");
		ClearScreen();
		// Rewards are given on a win, and also after death in Survival. A non-Survival loss, which
		// GameOverFinal marks with gameover, only shows the menu.
		if(!gameover || StatsController.Survival){
			StatsController.DeathCount = 0;
			// level is raised only up to 4.
			if(level <= 3){
				level++;
			}
			PlayerPrefs.SetFloat("BlueCrystals",StatsController.BlueCrystals);
			if(isBoss()){
				StatsController.MegaReward = 1000*planet;
			}
			// Example: result grade 4 with 3 waves gives 400 + 300 = 700 invaders reward.
			int result = getResult()*100;
			int wave = wave_count * 100;
			StatsController.InvadersReward = result+wave;
			StatsController.TurretReward = StatsController.turret_upgrades * 200;
			// Remaining planet HP as a fraction of 1000: half HP gives 500. The total is then
			// scaled by reward_bonus and truncated to an int.
			StatsController.AlcoholReward = (int)((StatsController.EarthHP / StatsController.getPlanetMaxHP()) * 1000);
			StatsController.TotalReward = (int)((StatsController.InvadersReward+StatsController.TurretReward+StatsController.AlcoholReward+StatsController.MegaReward) * StatsController.reward_bonus);
			int record = PlayerPrefs.GetInt("RecordWaves",0);
			int score = PlayerPrefs.GetInt("BestScore",0);
			if(StatsController.TotalReward > score){
				PlayerPrefs.SetInt("BestScore",StatsController.TotalReward);
			}
			bool isrecord = false;
			if(wave_count > record){
				PlayerPrefs.SetInt("RecordWaves",wave_count);
				isrecord = true;
			}
			// Only Survival reports a new wave record to the results screen; the record is saved
			// in every mode.
			if(StatsController.Survival){
				Interface.Instance.ShowResult(isrecord,wave_count);
			}else{
				Interface.Instance.ShowResult(false,wave_count);
			}
			StatsController.addBlueCrystals(StatsController.TotalReward);
			if(!StatsController.Survival){
				// Linear progress index with 4 sublevels per planet; for example, planet 2
				// sublevel 3 gives 7.
				int full_progress = (planet-1) * 4 + sublevel;
				StatsController.Instance.SetProgress(full_progress);
				//Unlocking achievements
				if (sublevel==4){
					if(planet==1) {
						Achievements.Unlock (Achievements.Absintium);
						Achievements.Unlock (Achievements.Survivalist);
					}else if(planet==2){
						Achievements.Unlock (Achievements.Beerius);
					}else if(planet==3){
						Achievements.Unlock (Achievements.Vodkarium);
					}else if(planet==4){
						Achievements.Unlock (Achievements.Wineus);
					}else if(planet==5){
						Achievements.Unlock (Achievements.Rumium);
					}else if(planet==6){
						Achievements.Unlock (Achievements.Curacaus);
					}
				}
		
			}
		}else{
			Interface.Instance.ShowMenu();
		}

		// Runs on every path, win or loss.
		PlayerController.Instance.Finilize();
	}

	public int getLevel(){
		return level;
	}

	//waves and difficuty 
	public void NormalMode () {
		// Checked once per second. end_wave makes sure the quota is handled only once per wave.
		// wave_count already counts the current wave, so with MaxWaveNumber 3 the quota of the
		// third wave stops spawning instead of queueing a fourth.
		if(WaveEnemyCount >= MaxWaveEnemies && !end_wave){
			end_wave = true;
			if(wave_count < MaxWaveNumber){
				NextWave();
			}else{
				if(!stop_wave){
					CancelInvoke("ChangeDifficulty");
					CancelInvoke("SayRandom");
					CancelInvoke("CreateEnemy");
					CancelInvoke ("CreateSpaceFlood");
					stop_wave = true;
				}
			}
		}
	}

	//waves and difficuty 
	public void SurvivalMode () {
		// Survival has no final wave: each filled quota queues the next one.
		if(WaveEnemyCount >= MaxWaveEnemies && !end_wave){
			end_wave = true;
			NextWave();
		}
	}

	public void ControlWaves () {
		// Boss sublevels skip wave control entirely. wave_count > 0 waits for the first NewWave
		// before the quota is checked.
		if(sublevel != 4){
			if(!stop_wave){
				if(wave_count > 0){
					if(!StatsController.Survival){
						NormalMode();
					}else{
						SurvivalMode();
					}
				}
			}else{
				if(ShipList.Count == 0){
					endLevel();
				}
			}

		}
	}

	/// <summary>
	/// Spawning stops at once, and the next wave begins after WaveDelay seconds.
	/// </summary>
	public void NextWave(){
		CancelInvoke("CreateEnemy");
		Invoke ("NewWave",WaveDelay);
	}

	public void NewWave(){
		WaveEnemyCount = 0;
		end_wave = false;
		if(!StatsController.Survival){
			// wave_count is read before it is incremented at the end of this method, so it works
			// as a 0-based index into NowLevel.
			Wave wave = NowLevel[wave_count];
			SpawnTime = wave.StartSpawn;
			MaxWaveEnemies++;
			IncreaseDifficulty(4f);
		}else{
			MaxWaveEnemies++;

			// Wave 0 passes the modulo test too, so the first Survival wave already takes 0.1 off.
			// Spawning stops speeding up once the interval falls below 1.
			if(wave_count % 3 == 0 && SpawnTime >= 1f){
				SpawnTime -= 0.1f;
			}
			IncreaseDifficulty(4f);
		}
		start_wave_time = Time.time;
		// A delay of 0 spawns the first ship at once; InitLevel and the other stop paths cancel
		// this timer by name.
		InvokeRepeating("CreateEnemy", 0f, SpawnTime);
		WaveText();
		MakeWaveEffect();
		wave_count++;
	}

	void WaveText(){
		// Runs before the increment, so the text is 1-based: "wave 1 !" for the first wave.
		ShowText("wave "+(wave_count+1)+" !");
	}

	public bool isBoss(){
		if(sublevel == 4){
			return true;
		}
		return false;
	}

	/// <summary>
	/// The text is created at (0.5, 0.6) under the game screen, and positionTo is given 1.8 and a
	/// target at Y 1.2.
	/// </summary>
	void ShowText(string t){
		GameObject prefab = ObjectStorage.Instance.GetObject("LevelText");
		LevelText = (GameObject)Instantiate(prefab, new Vector3(0.5f,0.6f,0f), Quaternion.identity) as GameObject;
		LevelText.transform.parent = Interface.Instance.GameScreen.transform;
		LevelText.guiText.text = t;
		LevelText.transform.positionTo(1.8f, new Vector3(0.5f,1.2f,0f));
	}

	public int getResult(){
		// Kill-ratio grades: 18 of 20 killed is 0.9, which gives 4. If no enemy was counted and
		// none killed, 0/0f is NaN, every comparison is false and r stays 0.
		float res = (float)EnemyKilled/EnemyCount;
		int r = 0;
		if(res >= 0.95){
			r = 5;
		}else if(res >= 0.9){
			r = 4;
		}else if(res >= 0.85){
			r = 3;
		}else if(res >= 0.7){
			r = 2;
		}else if(res < 0.7){
			r = 1;
		}
		// On boss levels, time since start_time replaces the kill grade: 45 seconds gives 4, and
		// more than 70 gives 1.
		if(isBoss()){
			float boss_time = (Time.time-start_time);
			if(boss_time <= 40f){
				r = 5;
			}else if(boss_time <= 50f){
				r = 4;
			}else if(boss_time <= 60f){
				r = 3;
			}else if(boss_time <= 70f){
				r = 2;
			}else{
				r = 1;
			}
		} 
		return r;
	}
	
	public void MuteSound(bool value){
		if(value){
			SoundController.Instance.MuteSound(true);
		}else{
			SoundController.Instance.MuteSound(false);
		}
	}
	
	void SayRandom () {
		// The integer Random.Range excludes its upper bound, so any SpeakList index can come up.
		int i = Random.Range(0, SpeakList.Count);
		GameObject random = SpeakList[i];
		Say(random);
	}
	
	void createGroup(){
		if(ShipGroups.Count > 0){
			GameObject GroupPatern;
			if(!StatsController.Survival){
				// Normal mode uses the planet's group pattern, or the last one for higher planets;
				// Survival picks a random pattern.
				if(planet<=ShipGroups.Count){
					GroupPatern = ShipGroups[planet-1];
				}else{
					GroupPatern = ShipGroups[ShipGroups.Count-1];
				}
			}else{
				int groupid = Random.Range(0,ShipGroups.Count);
				GroupPatern = ShipGroups[groupid];
			}
			// Each child of the pattern supplies a position, Modifier and MovementType, and a ship
			// type is drawn separately for each child.
			for (int i=0;i<GroupPatern.transform.childCount;i++){
				Enemy e = GroupPatern.transform.GetChild(i).gameObject.GetComponent<Enemy>();
				GameObject enemy;
				if(!StatsController.Survival){
					int r_index = generateEnemyType();
					// Config ship types are 1-based ids into EnemyStorage; Survival uses the drawn
					// index directly.
					int ShipType =  LevelConfig.ShipTypes[r_index];
					enemy = EnemyStorage[ShipType-1];
				}else{
					int r_index = generateEnemyType();
					enemy = EnemyStorage[r_index];
				}
				Vector3 pos = e.transform.position;
				pos.z = 0f;
				GameObject ship = (GameObject )Instantiate(enemy,pos,enemy.transform.localRotation);
				Enemy new_enemy = ship.GetComponent<Enemy>();
				new_enemy.Speed = 1.5f;
				new_enemy.Modifier = e.Modifier;
				new_enemy.MovementType = e.MovementType;
				ShipList.Add(ship);
				ship.transform.parent = Interface.Instance.GameScreen.transform;
				// Every child counts toward the wave quota. The quota is not checked inside this
				// loop, so a group can take WaveEnemyCount past MaxWaveEnemies.
				EnemyCount++;
				WaveEnemyCount++;
			}
		}
	}

	void Say (GameObject speakObj) {
		if(speakObj!=null){
			if(AlienPlace!=null){
				AlienPlace.SetActive(true);
			}
			Interface.Instance.ShowText(true);
			Instantiate(speakObj, Vector3.zero,Quaternion.identity);
			// The alien and its text are hidden 5 seconds later.
			Invoke("HideAlien",5);
		}
	}

	public void ShowDeathAnim(){
		Interface.Instance.ShowBlackPlane(true,3f,130f);
		DeathAnimation = ObjectStorage.Instance.GetObject("EndExplosion");
		DeathAnimation = (GameObject)Instantiate(DeathAnimation,Vector3.zero,Quaternion.identity);
		DeathAnimation.transform.parent = Interface.Instance.GameScreen.transform;
		// The planet collapses only if the death came from planet HP reaching 0.
		if(StatsController.EarthHP <= 0){
			EarthController.Instance.FinalCollapse();
		}
		// Invoke follows scaled time; timeScale is still 1 here, and showRevive then sets it to 0.
		Invoke("showRevive", 3.5f);
	}

	public void showRevive(){
		Interface.Instance.ShowReviveMenu();
		Time.timeScale = 0f;
	}
	
	public void GameOver(){
		// && binds tighter than ||, so a revive is offered when ReviveWatchCount < 3, or when
		// RevivePrice is below the red crystals and fewer than 3 revives were bought.
		if(ReviveWatchCount < 3 || RevivePrice < StatsController.RedCrystals && ReviveCount<3){
			Interface.Instance.showPlayInterface(false);
			StatsController.GameOverWait = true;
			if(!isDeathAnim){
				ShowDeathAnim();
				isDeathAnim = true;
			}
		}else{
			Interface.Instance.ShowBlackPlane(true,3f);
			GameOverFinal();
		}
		Interface.Instance.ShowPause(false);
		StatsController.DeathCount ++;
		// DeathCount goes back to 0 only after a win in endLevel, so 3 deaths in a row unlock the
		// achievement.
		if(StatsController.DeathCount >= 3){
			Achievements.Unlock (Achievements.WalkingDead);
		}
		
	}

	public void GameOverFinal(){
		Time.timeScale = 1f;
		// gameover is set before endLevel, so outside Survival endLevel skips the rewards and
		// shows the menu.
		gameover = true;
		endLevel();
		Interface.Instance.showPlayInterface(false);
		Interface.Instance.ShowCatHint(true,1);
		StatsController.Instance.removePowerUp();
		if(StatsController.EarthHP <= 0 && EarthController.Instance!=null){
			EarthController.Instance.FinalCollapse();
		}
		int revive_time = (int)(Time.time - start_time);
		Analytics.gua.sendEventHit("LevelLoose", "l:"+planet+" sub"+sublevel, "Loose",1);
	}

	public void SetLevel(int planet, int l){
		wave_count = 0;
		level = l;
		//LevelConfig
		if(planet>0 && planet<=PlanetList.Count){
			GameObject p = PlanetList[planet-1];
			LevelEditor le = p.GetComponent<LevelEditor>();
			if(le != null){
				LevelConfig = le;
			}
		}
		// Maps the level number 1 to 24 onto sublevel 1 to 4 and a difficulty. Cases 4, 8 and 12
		// keep the difficulty from the previous call, and numbers above 24 use l as the sublevel.
		switch(level){
		case 1: sublevel = 1; difficulty = 0; break;
		case 2: sublevel = 2; difficulty = 0; break;
		case 3: sublevel = 3; difficulty = 1; break;
		case 4: sublevel = 4; break;//boss
		case 5: sublevel = 1; difficulty = 2; break;
		case 6: sublevel = 2; difficulty = 2; break;
		case 7: sublevel = 3; difficulty = 2; break;
		case 8: sublevel = 4; break;//boss
		case 9: sublevel = 1; difficulty = 3; break;
		case 10: sublevel = 2; difficulty = 3; break;
		case 11: sublevel = 3; difficulty = 3; break;
		case 12: sublevel = 4; break;//boss
		case 13: sublevel = 1; difficulty = 4; break;
		case 14: sublevel = 2; difficulty = 4; break;
		case 15: sublevel = 3; difficulty = 4; break;
		case 16: sublevel = 4; difficulty = 4; break;//boss
		case 17: sublevel = 1; difficulty = 5; break;
		case 18: sublevel = 2; difficulty = 5; break;
		case 19: sublevel = 3; difficulty = 5; break;
		case 20: sublevel = 4; difficulty = 5; break;
		case 21: sublevel = 1; difficulty = 6; break;
		case 22: sublevel = 2; difficulty = 6; break;
		case 23: sublevel = 3; difficulty = 6; break;
		case 24: sublevel = 4; difficulty = 6; break;
		default: sublevel = l; difficulty = 7; break;
		}
		if(level>0){
			// Planet 5 hides the sky. Planets 1 to 4 use sky level-1, and planet 6 and up use
			// level-5: planet 6 level 5 gives sky 0. Survival picks a random sky.
			if(planet!=5){
				if(!StatsController.Survival){
					if(planet<6){
						SetBackground(level-1);
					}else{
						SetBackground(level-5);
					}
				}else{
					SetBackground(Random.Range(0,SpaceSpheres.Count));
				}
			}else{
				if(CurrentSky != null){
					CurrentSky.SetActive(false);
				}
			}
		}
		// The parameter hides the field, so the field is assigned through this, after the sky is
		// chosen.
		this.planet = planet;
		
	}

	/// <summary>
	/// Hides the floating wave text while paused and shows it again afterwards.
	/// </summary>
	public void PauseMode(bool value){
		if(LevelText!=null){
			if(value){
				LevelText.SetActive(false);
			}else{
				LevelText.SetActive(true);
			}
		}
	}

	public void HideAlien(){
		if(AlienPlace!=null){
			AlienPlace.SetActive(false);
		}
		Interface.Instance.ShowText(false);
	}

	public void CreateSpaceFlood () {
		if(Interface.BuildMode){
			return;
		}
		// No asteroids spawn in build mode or between waves, except on boss levels.
		if(!end_wave || isBoss()){
			// The integer range 1 to 4 yields 1, 2 or 3, which picks the asteroid prefab name.
			int r_index = Random.Range(1, 4);
			GameObject obj;
			if(StatsController.ShipMode != ShipType.Miner){
				obj = ObjectStorage.Instance.GetObject("Asteroid"+r_index+"M"); //new asteroid version
			}else{
				if(Random.value > 0.5f){
					obj = ObjectStorage.Instance.GetObject("mine_asteroid1");
				}else{
					obj = ObjectStorage.Instance.GetObject("mine_asteroid2");
				}
			}
			Vector3 pos = new Vector3(SpawnLine.x,Random.Range (SpawnLimitsY[0],SpawnLimitsY[1]),0f);
			float Ypos = Random.Range(-1f,1f);
			// A random sign picks the bottom or the top band. The band is 20 units from that Y
			// limit, or 10 on boss levels.
			if(!isBoss()){
				if(Ypos < 0){
					Ypos = Random.Range(SpawnLimitsY[0],SpawnLimitsY[0]+20);
				}else{
					Ypos = Random.Range(SpawnLimitsY[1],SpawnLimitsY[1]-20);
				}
			}else{
				if(Ypos < 0){
					Ypos = Random.Range(SpawnLimitsY[0],SpawnLimitsY[0]+10);
				}else{
					Ypos = Random.Range(SpawnLimitsY[1],SpawnLimitsY[1]-10);
				}
			}

			pos = new Vector3(SpawnLine.x,Ypos,0f);
			GameObject shot = (GameObject )Instantiate(obj,pos,obj.transform.rotation);
			// Asteroids are tracked so that trash targeting and ClearScreen can reach them.
			AsteroidList.Add(shot);
			shot.transform.parent = Interface.Instance.GameScreen.transform;
			AsteroidCount++;
		}
	}

	public int getPlanet(){
		return planet;
	}

	//Creating chances array
	public void CreateEnemy () {
		// Build mode and a full wave quota both skip the tick without cancelling the timer.
		if(Interface.BuildMode){
			return;
		}
		if(WaveEnemyCount >= MaxWaveEnemies){
			return;
		}
		if(EnemyStorage.Count > 0){
			bool spawn_group = false;
			// A group replaces the single ship when EnemyCount is a multiple of the config's
			// GroupSpawn, more than 9 ships have spawned, and difficulty is above 0. With
			// GroupSpawn 5 that happens at 10, 15 and so on.
			if(EnemyCount % LevelConfig.GroupSpawn == 0 && EnemyCount>9 && difficulty>0){
				spawn_group = true;
			}
			if(!spawn_group){
				if(group_delay > 0){
					group_delay--;
				}else{
					int r_index = 0;
					int ShipType = 1;
					if(!StatsController.Survival){
						r_index = generateEnemyType();
						ShipType =  LevelConfig.ShipTypes[r_index];
					}else{
						r_index = generateEnemyType();
						// In Survival, type ids are the drawn index plus 1, so enemy_index is the
						// drawn index itself.
						ShipType = r_index + 1;
					}
					int enemy_index = ShipType-1;
					GameObject enemy = EnemyStorage[enemy_index];
					// Single ships spawn on the spawn line at a uniform random height between the
					// two limits.
					Vector3 pos = new Vector3(SpawnLine.x,Random.Range (SpawnLimitsY[0],SpawnLimitsY[1]),0f);
					GameObject ship = (GameObject )Instantiate(enemy,pos,enemy.transform.rotation);
					ShipList.Add(ship);
					ship.transform.parent = Interface.Instance.GameScreen.transform;
					EnemyCount++;
					WaveEnemyCount++;
				}
			}else{
				createGroup();
				group_delay = 2;
			}
		}
	}
	
	public void IncreaseDifficulty(float percent){
		float OferChance = 0f;
		bool r_remove = false;
		// With 4 types at 25 and percent 4, the first share becomes 21 and each other share
		// (100-21)/3 = 26.33. When the first share reaches 0, the others split 100 and the first
		// entry is removed. With a single type left, only difficulty_level changes.
		if(ChancesList.Count > 1){
			for(int i=0 ;i < ChancesList.Count;i++){
				if(i == 0){
					ChancesList[i] -= percent;
					if(ChancesList[i] <= 0){
						ChancesList[i] = 0;
						r_remove = true;
					}
					OferChance = (100-ChancesList[i])/(ChancesList.Count-1);
				}else{
					ChancesList[i] = OferChance;
				}
			}
		}
		if(r_remove){
			ChancesList.RemoveAt(0);
		}
		calculateChances();
		difficulty_level++;
	}

	/// <summary>
	/// Rebuilds ShipChances as running totals from the top down, so the last slot is always 100.
	/// Each lower slot is the slot above minus that type's share from ChancesList. When ChancesList
	/// is shorter than ShipChances, because types were removed, the lowest slots are set to 0. A
	/// seed is never 0 or less, so those types are never picked. For example, shares 21, 26.33,
	/// 26.33, 26.33 give 21, 47.33, 73.67, 100.
	/// </summary>
	public void calculateChances(){
		int ChancesIndex = ChancesList.Count-1;
		float cur_chance = 100f;
		for(int i=ShipChances.Length -1;i>=0;i--){
			if(ChancesIndex>=0)
			{
				ShipChances[i] = cur_chance;
				// Slot 0 keeps what is left; that equals the first share when the shares add up to
				// 100.
				if(i>0)
				{
					cur_chance -= ChancesList[ChancesIndex];
					ChancesIndex--;
				}
			}
			else
				ShipChances[i] = 0;
		}
	}

	/// <summary>
	/// Picks a ship type index from the cumulative thresholds in ShipChances. It draws a seed from
	/// 1 to 100 and starts the search at the middle slot. It steps up while the seed is above the
	/// current threshold and steps down while the seed is not above the previous one. It stops at
	/// the first index i where ShipChances[i-1] &lt; seed &lt;= ShipChances[i]. For example, with
	/// thresholds 25, 50, 75, 100, the search starts at index 2, and a seed of 60 returns 2 at
	/// once. A seed of 10 steps down to index 0. If the last slot is reached and the seed is still
	/// above it, the last index is returned.
	/// </summary>
	public int generateEnemyType()
	{
		int res = 0;
		// The integer range gives a seed from 1 to 100.
		int seed = Random.Range(1,101);
		int statistic_count = ShipChances.Length/2;
		bool found = false;
		int res_count=0;
		while(statistic_count < ShipChances.Length && !found)
		{
			if(seed<=ShipChances[statistic_count])
			{
				if(statistic_count>0)
				{
					if(seed>ShipChances[statistic_count-1])
					{
						res=statistic_count;
						found=true;
					}
					else
					{
						statistic_count--;
					}
				}
				else
				{
					found=true;
					res=statistic_count;//0 or 1
				}
			}
			else
				if(statistic_count+1 < ShipChances.Length)
			{
				statistic_count++;
			}
			else
			{
				res = statistic_count;
				found=true;
			}
			res_count++;

		}
		return res;
	}

	/// <summary>
	/// Returns the first prefab with that name, or null if there is none.
	/// </summary>
	public GameObject GetShip(string name){
		foreach (var o in EnemyStorage)
		{
			if(o.name == name){
				return o;
			}
		}
		return null;
	}

	/// <summary>
	/// Matches on the prefab's Enemy ID and returns null if none matches.
	/// </summary>
	public GameObject GetShip(int id){
		foreach (var o in EnemyStorage)
		{
			if(o.GetComponent<Enemy>().ID == id){
				return o;
			}
		}
		return null;
	}

	/// <summary>
	/// Removes the ship from tracking and deactivates it. After this, ControlWaves no longer counts
	/// it and ClearScreen no longer destroys it.
	/// </summary>
	public void RemoveEnemy(GameObject obj){
		ShipList.Remove (obj);
		obj.SetActive(false);
	}

	public void RemoverAsteroid(GameObject obj){
		AsteroidList.Remove (obj);
		obj.SetActive(false);
	}

	public void AddEnemy(GameObject ship){
		ShipList.Add (ship);
	}

	/// <summary>
	/// Removes the ship from tracking only; the object stays active.
	/// </summary>
	public void Deactivate(GameObject obj){
		ShipList.Remove (obj);
	}

	public void AddExplosion(GameObject obj){
		// The object goes to ObjectStorage's trash, which ClearScreen empties with CleanTrash.
		ObjectStorage.Instance.AddTrash(obj);
	}

	/// <summary>
	/// Returns the nearest ship, or null when there is none. Vector2.Distance drops z, a range of 0
	/// means nothing has been chosen yet, and on equal distance the later ship wins.
	/// </summary>
	public GameObject GetTarget(Vector3 pos){
		float range = 0f;
		GameObject target = null;
		
		foreach (var o in ShipList) {
			float r = Vector2.Distance(pos, o.transform.position);
			if(r <= range || range == 0f){
				target = o;
				range = r;
			}
		}
		return target;
	}

	/// <summary>
	/// Same nearest search, but skipping the object with the given instance ID.
	/// </summary>
	public GameObject GetTargetExclude(Vector3 pos, int id){
		float range = 0f;
		GameObject target = null;
		
		foreach (var o in ShipList) {
			if(o.GetInstanceID() != id){
				float r = Vector2.Distance(pos, o.transform.position);
				if(r <= range || range == 0f){
					target = o;
					range = r;
				}
			}
		}
		return target;
	}

	public GameObject GetTarget(Vector3 pos, string type){
		float range = 0f;
		GameObject target = null;
		// "ship" searches enemies and "trash" searches asteroids; any other type returns null.
		if(type == "ship"){
			foreach (var o in ShipList) {
				float r = Vector2.Distance(pos, o.transform.position);
				if(r <= range || range == 0f){
					target = o;
					range = r;
				}
			}
		}else if(type == "trash"){
			foreach (var o in AsteroidList) {
				float r = Vector2.Distance(pos, o.transform.position);
				if(r <= range || range == 0f){
					target = o;
					range = r;
				}
			}
		}
		return target;
	}

	public void WaveDamage(Vector3 pos, float range){
		// Runs from the end, so a ship that leaves ShipList while handling the message does not
		// shift the entries still to visit.
		for (int i=ShipList.Count-1; i>=0; i--) {
			GameObject ship = ShipList[i];
			if(ship != null && ship.activeInHierarchy){
				float distance = Vector2.Distance(pos, ship.transform.position);
				if(distance <= range){
					ship.SendMessage("WaveDamage");
				}
			}
		}
	}

	public void BossLevel()
	{
		// Planets 1 to 6 each have their own boss prefab; any other planet gets no boss.
		Boss = null;
		if (planet == 1)
			Boss = ObjectStorage.Instance.GetObject("Destroyer");
		if (planet == 2)
			Boss = ObjectStorage.Instance.GetObject("BeerBoss");
		if (planet == 3)
			Boss = ObjectStorage.Instance.GetObject("Boss3");
		if (planet == 4)
			Boss = ObjectStorage.Instance.GetObject("Boss4");
		if (planet == 5)
			Boss = ObjectStorage.Instance.GetObject("Boss5");
		if (planet == 6)
			Boss = ObjectStorage.Instance.GetObject("Boss6");
		if(Boss!=null){
			Boss = (GameObject )Instantiate(Boss,Boss.transform.position,Boss.transform.localRotation);
			// The boss joins ShipList, so targeting, WaveDamage and ClearScreen include it.
			ShipList.Add(Boss);
		}
	}
	
	public void Crack(GameObject g){
	}
	
	public void MakeExplosion(Vector3 p){
		
	}
	
	public void MoveExploder(Vector3 p){
		
	}
	
	public void LockExplosion(bool locker){
		
	}
	
	public void Explode(){
	}

	public void SaveFragments(){
	}
	
	public GameObject getIngridient(string i_name){
		foreach (GameObject o in ComponentList) {
			if(o.name == i_name){
				return o;
			}
		}
		return null;
	}

	/// <summary>
	/// Collects the indexes of ingredients that are still locked and picks one at random. When all
	/// are unlocked, Random.Range(0,0) returns 0, the bound check fails and null is returned.
	/// </summary>
	public Ingridient getRandomIngridient(){
		Ingridient i = null;
		List<int> r_indexes = new List<int>();
		int n = 0;
		foreach (var o in ComponentList) {
			Ingridient i_obj = o.GetComponent<Ingridient>();
			string type = i_obj.type;
			if(!isUnlocked(type)){
				r_indexes.Add (n);
			}
			n++;
		}
		int r = Random.Range(0,r_indexes.Count);
		if(r < r_indexes.Count){
			int r_index = r_indexes[r];
			if(r_index< ComponentList.Count && r_index < ComponentList.Count){
				GameObject obj = ComponentList[r_index];
				i = obj.GetComponent<Ingridient>();
			}
		}
		return i;
	}

	public void unlockComponent(Ingridient i){
		// The key and value are both the type; loadIngridients checks only whether the key exists.
		PlayerPrefs.SetString(i.type,i.type);
		UnlockedComponents.Add(i.type);
	}

	public void cheatAllComponents(){
		foreach (var o in ComponentList) {
			unlockComponent(o.GetComponent<Ingridient>());
		}
	}

	/// <summary>
	/// UnlockedComponents starts empty, so this returns false until loadIngridients or
	/// unlockComponent has added the type.
	/// </summary>
	public bool isUnlocked(string type){
		if(UnlockedComponents.Contains(type)){
			return true;
		}
		return false;
	}

	/// <summary>
	/// Calling this again appends duplicates, which Contains still handles correctly.
	/// </summary>
	public void loadIngridients(){
		foreach (GameObject o in ComponentList) {
			Ingridient i = o.GetComponent<Ingridient>();
			string type = i.type;
			if(PlayerPrefs.HasKey(type)){
				UnlockedComponents.Add(type);
			}
		}
	}

	/// <summary>
	/// Removes the saved keys and the in-memory list, so every ingredient counts as locked again.
	/// </summary>
	public void cleanComponents(){
		foreach (GameObject o in ComponentList) {
			Ingridient i = o.GetComponent<Ingridient>();
			string type = i.type;
			PlayerPrefs.DeleteKey(type);
		}
		UnlockedComponents.Clear();
	}

	/// <summary>
	/// Does nothing when the current particle ID has no saved tint, for example when hexagons were
	/// off during Start.
	/// </summary>
	public void ResetHexColor(){
		if(Generator.Instance!=null){
			int ParticleID = Generator.Instance.getParticleId();
			if(ColorTable.ContainsKey(ParticleID)){
				Color c = ColorTable[ParticleID];
				Generator.Instance.ResetColor(c);
			}
		}
	}

	/// <summary>
	/// Restores the hexagon tint and sends the skill use counters as one analytics event.
	/// </summary>
	void OnApplicationQuit() {
		NGUITools.ExitFlag = true;
		ResetHexColor();
		Analytics.gua.sendEventHit("Skills"," slowmo:"+Interface.slow_mo_count+" shield:"+Interface.shiled_count+" missile:"+Interface.missile_count+" heal:"+Interface.heal_count, "Skills",1);
	}

	/// <summary>
	/// Widens the hexagon wave to 6 for 4 seconds; StopWaveEffect then sets it to 5.
	/// </summary>
	public void MakeWaveEffect(){
		if(HexagonEnabled){
			Oscilator.Instance.setCircleScreen(Screen.width,Screen.height/2f);
			Oscilator.Instance.waveRange = 6f;
			Oscilator.Instance.isEnergyLoss = true;
			Invoke("StopWaveEffect", 4f);
		}
	}
	

	
	public void StopWaveEffect(){
		if(HexagonEnabled){
			Oscilator.Instance.waveRange = 5f;
			Oscilator.Instance.isEnergyLoss = true;
		}
	}
	
	public void RefreshTurrels(){
		foreach(TurrelPlace obj in TurrelArray){
			obj.RefreshTurrel();
		}
	}
	
	public void RefreshBuildInterface(){
		foreach(TurrelPlace obj in TurrelArray){
			obj.HideUpgrades();
			obj.ShowTurretIcons(false);
		}
	}

	/// <summary>
	/// Closes upgrades and icons on every turret place except the one whose ID matches.
	/// </summary>
	public void RefreshBuildInterface(int turret){
		foreach(TurrelPlace obj in TurrelArray){
			if(turret != obj.ID){
				obj.HideUpgrades();
				obj.ShowTurretIcons(false);
			}
		}
	}
	
	//Loot
	public void AddLoot(GameObject loot){
		LootsList.Add(loot);
	}

	public void RemoveLoot(GameObject loot){
		LootsList.Remove(loot);
	}

	public void MagnetLoot(Vector3 pos, float range){
		// Destroyed loot may still be in the list, so null entries are skipped. Each item inside
		// the range is magnetized once.
		foreach (GameObject o in LootsList) {
			if(o != null){
				if(Vector2.Distance(pos, o.transform.position) < range){
					Item i = o.GetComponent<Item>();
					if(!i.magnited){
						i.EnableMagnet();
					}
				}
			}
		}
	}
	
	public void EnableStream(bool value){
		if(value){
			// Streaming is switched on only when the network is reachable; switching it off always
			// applies.
			if(Application.internetReachability != NetworkReachability.NotReachable){
				allowStream = true;
				MusicStream.Instance.EnableStream(true);
			}
		}else{
			allowStream = false;
			MusicStream.Instance.EnableStream(false);
		}
	}
}
