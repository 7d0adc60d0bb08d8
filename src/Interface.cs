/*
 * Switches between the levels, shop, bar and stage screens, fills the stage's panels and result
 * labels, and passes each skill button on to PlayerController, StatsController and GameController.
 * Static fields keep state outside any one stage: the build-mode flag, the last free-reward time
 * and the session's skill counters. Each skill button checks its own last-use time against a delay
 * and checks the player's energy. Timed effects end through Invoke on this component, so they
 * follow scaled time and wait while the game is paused. A finished video goes through
 * GetRewardForVideo, which either revives the player or rains crystals.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// Shows and hides the game's panels and labels, and hands each button's action to the class that
/// does it. Instance is set in Awake, so other scripts can use it from their Start.
/// </summary>
public class Interface : MonoBehaviour {

	public static Interface Instance;
	/// <summary>
	/// BuildMode is changed only through ShowBuildMode, which sets GameController.StopTime to the
	/// same value.
	/// </summary>
	public static bool BuildMode = false;
	/// <summary>UTC time of the last free reward; ShopController counts the timeout from it.</summary>
	public static DateTime RewardLastTime = DateTime.MinValue;
	public static bool laser_enabled = true;
	// skill uses in this session, sent to analytics on quit
	public static int slow_mo_count = 0;
	public static int shiled_count = 0;
	public static int missile_count = 0;
	public static int heal_count = 0;

	// screens
	public GameObject LevelsScreen;
	public GameObject ShopScreen;
	public GameObject BarScreen;
	public GameObject GameScreen;
	// stage panels
	public GameObject PlayInterface;
	public GameObject PauseButton;
	public GameObject PauseMenu;
	public GameObject LoseMenu;
	public GameObject ResultScreen;
	public GameObject ReviveMenu;
	public GameObject BuildInterface;
	public GameObject BuildButton;
	public GameObject InventoryScreen;
	public GameObject BossHP;
	public UISprite BossHPBar;
	public GameObject AlienText;
	public GameObject BlackPlane;
	public GameObject TutorialPrefab;
	public HintPanel CatHint;
	public GameObject SellTag;
	public AdController Ads;
	// result screen
	public UILabel InvadersLabel;
	public UILabel TurretsLabel;
	public UILabel AlcoholLabel;
	public UILabel BossLabel;
	public UILabel TotalLabel;
	public UILabel WavesLabel;
	public GameObject RecordLabel;
	public UILabel RevivePriceLabel;
	// rewards: a free treasure is one of these (kind 0 red crystals, 1 blue crystals)
	public int[] RewardKinds = new int[] { 1, 1, 0 };
	/// <summary>
	/// RewardAmounts is paired by index with RewardKinds: index 1 gives 1000 blue crystals and
	/// index 2 gives 5 red crystals.
	/// </summary>
	public int[] RewardAmounts = new int[] { 500, 1000, 5 };
	public GameObject RainCrystal;
	public GameObject RainCounter;
	public List<Sprite> ShakeIcons;
	// skills: the heal's values; the others are in StatsController
	public int HealCost = 300;
	public float HealDelay = 15f;
	public float HealPower = 30f;
	public float SlowMoTime = 5f;

	/// <summary>
	/// This mirrors the pause menu. SlowMoOff reads it so that ending slow motion does not restart
	/// time under the open menu.
	/// </summary>
	bool paused;
	GameObject TutorialObject;
	/// <summary>
	/// -1 means no reward has been picked. GetRandomReward stores its pick here so the next video
	/// pays that same reward.
	/// </summary>
	int reward_index = -1;
	List<GameObject> RainList = new List<GameObject>();
	/// <summary>
	/// This holds the Time.time of each skill's last use. Starting at -100 makes the gap at least
	/// 100 seconds, so any skill whose delay is 100 seconds or less is ready at once.
	/// </summary>
	float bomb_time = -100f;
	float shield_time = -100f;
	float slowmo_time = -100f;
	float heal_time = -100f;

	void Awake () {
		Instance = this;
	}

	public void StartLevel(int planet, int sublevel, bool survival){
		StatsController.Survival = survival;
		LevelsScreen.SetActive(false);
		GameScreen.SetActive(true);
		// Sublevels are numbered in fours across planets: planet 2, sublevel 3 is level (2-1)*4+3
		// = 7. The level is set before the player loads and the stage replays.
		GameController.Instance.SetLevel(planet, (planet-1)*4+sublevel);
		PlayerController.Instance.Load();
		GameController.Instance.Replay();
	}

	/// <summary>The survival button: endless waves on the newest planet opened.</summary>
	public void StartSurvival(){
		// Progress is split in fours, like the levels: a progress of 9 gives planet 9/4+1 = 3. Any
		// result above 6 is held at 6.
		int planet = StatsController.progress/4 + 1;
		if(planet > 6){
			planet = 6;
		}
		StartLevel(planet, 1, true);
	}

	public void ToLevels(){
		// Time and the pause flags are reset first, so leaving from the pause menu or slow motion
		// does not leave the level screen frozen.
		Time.timeScale = 1f;
		paused = false;
		GameController.isPauseMode = false;
		GameController.Instance.Pause();
		GameController.Instance.CancelInvoke();
		GameController.Instance.ClearScreen();
		GameController.end_level = true;
		ShowBuildMode(false);
		HideAll();
		GameScreen.SetActive(false);
		ShopScreen.SetActive(false);
		BarScreen.SetActive(false);
		LevelsScreen.SetActive(true);
		StatsController.Instance.LoadProgress();
	}

	void HideAll(){
		PauseMenu.SetActive(false);
		LoseMenu.SetActive(false);
		ResultScreen.SetActive(false);
		ReviveMenu.SetActive(false);
		InventoryScreen.SetActive(false);
		BossHP.SetActive(false);
		AlienText.SetActive(false);
		BlackPlane.SetActive(false);
		CatHint.Close();
		HintController.Instance.HideHeartHint();
		// A new tutorial object is instantiated on each start, so it is destroyed here rather than
		// hidden.
		if(TutorialObject != null){
			Destroy(TutorialObject);
		}
	}

	public bool isPause(){
		return paused;
	}

	/// <summary>The pause button: pauses the stage or resumes it.</summary>
	public void PressPause(){
		// This toggles from the current paused flag. The tutorial argument is false, so the play
		// interface is left as it is.
		ShowPauseMenu(!paused, false);
	}

	public void ShowPause(bool value){
		PauseButton.SetActive(value);
	}

	/// <summary>
	/// The pause menu stops time; closing it lets time run again. On the tutorial stage the menu
	/// stays closed and only the stage's play interface is hidden until the tutorial ends.
	/// </summary>
	public void ShowPauseMenu(bool show, bool tutorial){
		paused = show;
		GameController.isPauseMode = show;
		PauseMenu.SetActive(show);
		GameController.Instance.PauseMode(show);
		// A time scale of 0 also holds every pending Invoke of this class, so shield and
		// slow-motion timers stop while the game is paused.
		Time.timeScale = show ? 0f : 1f;
		if(tutorial){
			showPlayInterface(false);
		}
	}

	public void ShowMenu(){
		LoseMenu.SetActive(true);
	}

	public void HideMenu(){
		LoseMenu.SetActive(false);
		CatHint.Close();
	}

	public void HideFinal(){
		ResultScreen.SetActive(false);
	}

	public void ShowResult(bool isRecord, int waves){
		// The play interface and pause button are hidden first, so neither can be pressed over the
		// result screen.
		showPlayInterface(false);
		ShowPause(false);
		InvadersLabel.text = StatsController.InvadersReward.ToString();
		TurretsLabel.text = StatsController.TurretReward.ToString();
		AlcoholLabel.text = StatsController.AlcoholReward.ToString();
		BossLabel.text = StatsController.MegaReward.ToString();
		TotalLabel.text = StatsController.TotalReward.ToString();
		WavesLabel.text = waves.ToString();
		RecordLabel.SetActive(isRecord);
		ResultScreen.SetActive(true);
	}

	public void showPlayInterface(bool value){
		PlayInterface.SetActive(value);
	}

	public void ShowBuildMode(bool value){
		BuildMode = value;
		GameController.StopTime = value;
		BuildInterface.SetActive(value);
		HintController.Instance.ShowBuildHint(value, 0);
		// Only leaving build mode refreshes GameController's build interface.
		if(!value){
			GameController.Instance.RefreshBuildInterface();
		}
	}

	public void PressBuild(){
		ShowBuildMode(!BuildMode);
	}

	public void ShowInventory(bool value){
		InventoryScreen.SetActive(value);
	}

	/// <summary>A boss stage has no build mode; its HP bar shows when the boss arrives.</summary>
	public void EnableBossMode(bool value){
		// Boss mode hides the build button. The HP bar stays hidden until showBossHP shows it at a
		// fill of 1.
		BuildButton.SetActive(!value);
		BossHP.SetActive(false);
	}

	public void showBossHP(){
		BossHP.SetActive(true);
		SetBossHP(1f);
	}

	public void SetBossHP(float value){
		BossHPBar.fillAmount = value;
	}

	public void ShowText(bool value){
		AlienText.SetActive(value);
	}

	public void ShowBlackPlane(bool value, float time){
		BlackPlane.SetActive(value);
	}

	public void ShowBlackPlane(bool value, float time, float alpha){
		ShowBlackPlane(value, time);
	}

	public void ShowReviveMenu(){
		RevivePriceLabel.text = GameController.RevivePrice.ToString();
		ReviveMenu.SetActive(true);
	}

	public void HideRevive(){
		ReviveMenu.SetActive(false);
	}

	public void ReviveReturn(){
		HideRevive();
		// Closing the revive menu sets time to full speed, whatever the scale was before.
		Time.timeScale = 1f;
	}

	public void ShowAds(){
		Ads.ShowAd();
	}

	/// <summary>A finished video revives (Bless) or gives the free treasure (Crystals).</summary>
	public void GetRewardForVideo(){
		// Bless counts the watched video before it revives. Any other reward mode pays crystals
		// and starts the reward timeout.
		if(StatsController.RewardMode == RewardType.Bless){
			GameController.ReviveWatchCount++;
			GameController.Instance.Revive();
		}else{
			SetRewardTime();
			// A reward already picked by GetRandomReward is paid; otherwise one is picked now. The
			// index then goes back to -1, so the next video picks again.
			int index = reward_index >= 0 ? reward_index : GetRandomReward();
			reward_index = -1;
			ShowCrystalRain(RewardKinds[index], RewardAmounts[index], 5);
		}
	}

	public void SetRewardTime(){
		RewardLastTime = DateTime.UtcNow;
		// The time is saved in the sortable "s" pattern, so the timeout still counts after a
		// restart.
		PlayerPrefs.SetString("RewardTime", RewardLastTime.ToString("s"));
	}

	public int GetRandomReward(){
		// Random.Range with ints excludes the upper bound, so the pick is always a valid index
		// from 0 to Length-1.
		reward_index = UnityEngine.Random.Range(0, RewardAmounts.Length);
		return reward_index;
	}

	/// <summary>
	/// Credits the crystals at once; a counter counts them up, and the pieces are scattered for show
	/// and picked by a click.
	/// </summary>
	public void ShowCrystalRain(int kind, int amount, int pieces){
		// Kind 0 gives red crystals; every other kind counts as blue.
		if(kind == 0){
			StatsController.addRedCrystals(amount);
		}else{
			StatsController.addBlueCrystals(amount);
		}
		GameObject counter = (GameObject)Instantiate(RainCounter, RainCounter.transform.position, Quaternion.identity);
		TextCounter count = counter.GetComponent<TextCounter>();
		count.SetReward(kind, amount);
		// The counter counts up by amount/20 and never by less than 1: 1000 crystals count by 50,
		// and 5 crystals count by 1.
		count.SetSpeed(Mathf.Max(1, amount / 20));
		count.FinishFunction = (type) => Destroy(counter);
		// Pieces from an earlier rain are removed first, so list positions match the IDs 0 to
		// pieces-1 that PressReward uses.
		CleanRainReward();
		for(int i = 0; i < pieces; i++){
			Vector3 pos = new Vector3(UnityEngine.Random.Range(-60f, 60f), UnityEngine.Random.Range(-30f, 40f), -20f);
			GameObject piece = (GameObject)Instantiate(RainCrystal, pos, Quaternion.identity);
			piece.GetComponent<RewardBox>().ID = i;
			RainList.Add(piece);
		}
	}

	public void CleanRainReward(){
		foreach(GameObject piece in RainList){
			if(piece != null){
				Destroy(piece);
			}
		}
		RainList.Clear();
	}

	public void PressReward(int id){
		// The id is used directly as a list index. A taken piece stays in the list as a destroyed
		// entry until CleanRainReward clears the list.
		if(RainList[id] != null){
			Destroy(RainList[id]);
		}
	}

	public void PressBomb(){
		if(Time.time - bomb_time >= StatsController.BombDelay && StatsController.Energy >= StatsController.MissileCost){
			// Energy is spent and the cooldown starts only when PlayerController.Bomb reports a
			// launch.
			if(PlayerController.Instance.Bomb()){
				StatsController.SpendEnergy(StatsController.MissileCost);
				bomb_time = Time.time;
				missile_count++;
			}
		}
	}

	/// <summary>The shield drains ShieldCost a second while it is up (GameController.AddEnergy).</summary>
	public void PressShield(){
		// No energy is spent here; the shield needs enough energy to start and a living player.
		if(Time.time - shield_time >= StatsController.ShieldDelay && StatsController.Energy >= StatsController.ShieldCost && !PlayerController.Instance.isDead()){
			float time = StatsController.Instance.ShieldTime;
			PlayerController.Instance.Shield(time);
			StatsController.isShield = true;
			// Invoke counts scaled time, so slow motion or a pause lengthens the real duration of
			// the shield.
			Invoke("ShieldOff", time);
			shield_time = Time.time;
			shiled_count++;
		}
	}

	void ShieldOff(){
		StatsController.isShield = false;
	}

	public void PressSlowMo(){
		if(Time.time - slowmo_time >= StatsController.SlowMoDelay && StatsController.Energy >= StatsController.SlowMoCost){
			StatsController.SpendEnergy(StatsController.SlowMoCost);
			GameController.Instance.slowMotion = true;
			PlayerController.Instance.SlowMotion(true);
			// Half speed also doubles Invoke's real delay: SlowMoTime 5 with no bonus ends after 5
			// game seconds, about 10 real seconds.
			Time.timeScale = 0.5f;
			// A bonus of 0 or less means no booster, so the factor is 1. A bonus of 1.5 gives 7.5
			// game seconds.
			float bonus = PlayerController.slowmo_bonus > 0 ? PlayerController.slowmo_bonus : 1f;
			Invoke("SlowMoOff", SlowMoTime * bonus);
			slowmo_time = Time.time;
			slow_mo_count++;
		}
	}

	void SlowMoOff(){
		GameController.Instance.slowMotion = false;
		PlayerController.Instance.SlowMotion(false);
		if(!paused){
			Time.timeScale = 1f;
		}
	}

	public void PressHeal(){
		// The heal uses this component's own cost and delay, and it works only below the planet's
		// max HP, so a full planet loses no energy.
		if(Time.time - heal_time >= HealDelay && StatsController.Energy >= HealCost && StatsController.EarthHP < StatsController.getPlanetMaxHP()){
			StatsController.SpendEnergy(HealCost);
			StatsController.HealEarth(HealPower);
			heal_time = Time.time;
			heal_count++;
		}
	}

	public void StartTutorial(){
		if(TutorialObject != null){
			Destroy(TutorialObject);
		}
		TutorialObject = (GameObject)Instantiate(TutorialPrefab, TutorialPrefab.transform.position, Quaternion.identity);
		// The tutorial is placed under GameScreen, so it hides along with that screen.
		TutorialObject.transform.parent = GameScreen.transform;
	}

	public void EndTutorial(){
		showPlayInterface(true);
		// This shows the play interface that ShowPauseMenu's tutorial case hid, then hands control
		// back through GameController.
		GameController.Instance.EnableControl();
	}

	/// <summary>
	/// CatTips is indexed by code, so any code outside 0 to 4 throws IndexOutOfRangeException.
	/// </summary>
	static Translation.TextType[] CatTips = new Translation.TextType[] {
		Translation.TextType.CatTipWiseCat, Translation.TextType.CatTipPlayAgain, Translation.TextType.CatTipWorry,
		Translation.TextType.CatTipSomeday, Translation.TextType.CatTipWait };

	/// <summary>The cat's hint by code, e.g. 1 after a loss.</summary>
	public void ShowCatHint(bool value, int code){
		if(value){
			ShowCatHint(Translation.getTranslate(CatTips[code]));
		}else{
			CatHint.Close();
		}
	}

	public void ShowCatHint(string text){
		CatHint.gameObject.SetActive(true);
		CatHint.setText(text);
	}

	public void SetEnglish(){
		SetLanguage(Translation.Language.English);
	}

	public void SetRussian(){
		SetLanguage(Translation.Language.Russian);
	}

	void SetLanguage(Translation.Language language){
		Translation.UserLanguage = language;
		// The bar's texts are reloaded first. Then every TranslateThis that FindObjectsOfType
		// returns gets the "Translate" message.
		BarController.LoadTranslation();
		foreach(TranslateThis label in FindObjectsOfType(typeof(TranslateThis))){
			label.SendMessage("Translate");
		}
	}

	public Sprite GetShakeIcon(int type){
		// The type indexes ShakeIcons directly, so it must be within the list's range.
		return ShakeIcons[type];
	}
}
