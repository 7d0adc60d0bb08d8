/*
 * Runs the player's ship: it loads the skin model and the bullet and missile prefabs, sets the
 * static booster values that other code reads, turns input into movement and shots, and handles
 * damage, death, revival and item pickup. Awake publishes Instance and caches the transform. Load
 * has to run before shots can spawn, because Fire needs ShipModel and the prefab fields that Load
 * fills. Shots go through manualFire or DirectFire, which throttle by reload_time on mobile and
 * skip touches on the skill panel before calling Fire. Fire aims each bullet along fire_target.
 */
using UnityEngine;

public class PlayerController : MonoBehaviour {
	/// <summary>
	/// Minimum seconds between shots on mobile. SlowMotion overwrites it with min_reload or half of
	/// min_reload, so 0.2 holds only until SlowMotion is first called; slow motion gives
	/// 0.166*0.5=0.083.
	/// </summary>
	private static float reload_time = 0.2f;
	/// <summary>
	/// These booster statics are shared with other classes. LoadBoosters resets every one of them
	/// to these defaults and then raises some, based on the current cocktail.
	/// </summary>
	public static float bonus_speed=1f;
	public static float bonus_attack=1f;
	public static float bonus_critical=1f;
	public static int critical_chance = 10;
	private static int basic_crit = 10;
	public static float rage_bonus = 1f;
	
	public static float missile_bonus=1f;
	public static float shield_attack_bonus=1f;
	public static float missile_bonus_power=1f;
	public static float crystal_bonus = 1f;
	public static float shield_radius = 1f;
	public static float heal_power = 0.5f;
	
	private static float max_reload = 0.4f;
	/// <summary>
	/// SlowMotion derives reload_time from this value.
	/// </summary>
	private static float min_reload = 0.166f;
	
	public Transform StartPosition;
	private MovementController m;
	/// <summary>
	/// Set in Awake, so each newly awakened controller replaces the previous one.
	/// </summary>
	public static PlayerController Instance;

	public Material NormalMaterial;
	
	/// <summary>
	/// Load fills these. DefaultBullet and PowerBullet always end up holding the same prefab.
	/// </summary>
	private GameObject FlashBullet;
	private GameObject DefaultBullet;
	private GameObject PowerBullet;
	public GameObject RageBullet;
	public GameObject ShipModel;
	
	public GameObject RaycastPlane;

	public GameObject SkillPanel;


	private GameObject Missile;
	
	/// <summary>
	/// Stops Freeze from stacking or restarting its 3-second timer while the ship is already
	/// slowed.
	/// </summary>
	private bool frozen = false;
	private bool dead = false;
	private float BombTime = 0f;
	
	/// <summary>
	/// Stays false until FixedUpdate sees that 0.5 seconds have passed since Start, so Fire does
	/// nothing during that time.
	/// </summary>
	private bool fireEnabled = false;
	public bool ShieldEnabled = false;
	/// <summary>
	/// Unit direction that bullets and missiles travel. RotateShip and RotateToTarget set it, and
	/// DirectFire resets it to (1,0).
	/// </summary>
	public Vector2 fire_target;
	public System.Collections.Generic.List<GameObject> ShipParts;

	private float start_time=0f;
	private float last_shoot =0;
	private bool auto_fire;
	public float item_pick_time = 0;
	public static int bonus_power = 0; //0-default, 1-molnia
	public static float slowmo_bonus = 0; // 1 - delayed effect
	public static bool missile_massive = false; // armagedon
	public static bool rocket_master = false;
	public static bool kamikadze = false;
	public static bool heal_bonus = false;
	public static bool turrel_generation = false;
	public static bool auto_loot = false; // auto cash 
	
	private bool _play = true; //control vector
	/// <summary>
	/// Start replaces this with the ship's real position. RestoreShip and NextRound move the ship
	/// back to it.
	/// </summary>
	private Vector3 _startPos = new Vector3(-67f,0f,0f);
	
	private GameObject BulletPrefab;
	private System.Collections.Generic.List<GameObject> BulletArray = new System.Collections.Generic.List<GameObject>();
	
	private int lockedFinger = -1;
	//JOYSTICK
	private bool useJoystick = false; //true = joystick; false = steplike
	/// <summary>
	/// When true, Update aims and fires at the first touch. When false on mobile, Update fires
	/// straight right every frame.
	/// </summary>
	public static bool isJoystickControl;
	private Vector2 joystickCenter;
	private float joystickRadius = 5f;
	
	//JOYSTICK SMOOTH
	private Vector3 RotationVector = new Vector3(1,0,0);
	private Vector3 CorrectionVector;
	/// <summary>
	/// Lerp factor per second in RotateToTarget: at 60 fps each frame moves 20/60, about a third,
	/// of the way toward the target direction.
	/// </summary>
	private float smoothSpeed = 20f;
	
	private BarController.CocktailRecipe BonusCocktail;

	
	//TARGET ATACK RAYs
	private Rect TouchArea;
	private RaycastHit hitResult;
	private GameObject TargetEnemy;
	private float lastHit =0;
	private bool isTargeted = false;
	private float tempAngle = 0;
	public GameObject TargetPrefab;
	private GameObject TargetCircle;
	
	//INACTIVE HIDE
	private bool PlayerActive = false;
	//TARGET TYPE
	private int target_type = 0;//0 - ship, 1- meteor
	
	/// <summary>
	/// Time of the last touch or simulated mouse fire. Update marks the ship inactive once 0.1
	/// seconds pass without one.
	/// </summary>
	private float lastActivity;
	public enum FireMode
	{
		laser = 0,
		flash = 1,
		rage = 2
	}
	private Transform T;
	//revive
	public static bool ReviveShield = false;
	/// <summary>
	/// Starts at -1, so the first Load always builds a model.
	/// </summary>
	private int CurrentSkin = -1;
	void Awake()
	{
		Instance = this;
		T = transform;
	}
	void Start () {	
		m = GetComponent<MovementController>();
		_startPos = T.position;
		start_time = Time.time;	
		lastActivity = Time.time;
	}
	/// <summary>
	/// Runs on first activation and again each time RestoreShip reactivates the object, giving a
	/// 2-second shield that also raises ReviveShield until DisableShield clears it.
	/// </summary>
	void OnEnable() //revived
	{
		ReviveShield = true;
		Shield(2f);
	}
	/// <summary>
	/// Called every second while AutoLoot is active. It pulls loot within 50 units of the ship
	/// toward it.
	/// </summary>
	void Magnet()
	{
		if (!isDead())
		{
			GameController.Instance.MagnetLoot(T.position,50f);
		}
	}
	public void Load()
	{
		// Fetched again here because Load may run before Start has set m.
		m = GetComponent<MovementController>();
		
		//load skin
		if (CurrentSkin != StatsController.SkinID) //if skin changed
		{
			if (ShipModel != null)
				Destroy(ShipModel); //delete old skin
			//set model
			GameObject SkinPrefab = ObjectStorage.Instance.GetShip(StatsController.SkinID);
			// The transform values are copied after parenting, so the prefab's offsets apply
			// relative to the ship.
			ShipModel = (GameObject)Instantiate(SkinPrefab,transform.position,SkinPrefab.transform.rotation);
			ShipModel.transform.parent = T;
			ShipModel.transform.localScale = SkinPrefab.transform.localScale;
			ShipModel.transform.localPosition = SkinPrefab.transform.localPosition;
			ShipModel.transform.localRotation = SkinPrefab.transform.localRotation;	
			CurrentSkin = StatsController.SkinID;
		}
		
		//load bullets
		if (StatsController.ShipMode == ShipType.Ufo)
		{
			DefaultBullet = ObjectStorage.Instance.GetObject("ufo_bullet");
			PowerBullet = DefaultBullet;			
		}
		else
		{
			DefaultBullet = ObjectStorage.Instance.GetObject("SimpleBullet");
			PowerBullet = DefaultBullet;
		}
		if (StatsController.ShipMode == ShipType.FlappyFighter)
		{
			Missile = ObjectStorage.Instance.GetObject("flappymissile");
			RageBullet = ObjectStorage.Instance.GetObject("flappy3d");
		}
		else
		{
			Missile = ObjectStorage.Instance.GetObject("ice_missile");	
			RageBullet = ObjectStorage.Instance.GetObject("SnowBullet");
		}
		
		FlashBullet = ObjectStorage.Instance.GetObject("FlashBullet");
		
		LoadBoosters();
		// setSpeed multiplies by bonus_speed, which LoadBoosters has just set.
		setSpeed(StatsController.Instance.getSpeed()); //set speed
	}
	/// <summary>
	/// Resets every booster, then applies one effect for each ingredient found in the cocktail.
	/// Where two ingredients write the same field, the check that comes later wins.
	/// </summary>
	public void LoadBoosters()
	{
		var cocktail = StatsController.getPowerUp();
		{
			BonusCocktail = (BarController.CocktailRecipe)cocktail;
			
			//reset all boosters
			bonus_speed = 1f;
			bonus_attack = 1f;
			bonus_critical = 1f;
			critical_chance = basic_crit;
			bonus_power = 0;
			slowmo_bonus = 0f;
			missile_bonus = 1f;
			shield_attack_bonus = 1f; 
			missile_bonus_power = 1f;
			rage_bonus = 1f;
			crystal_bonus = 1f;
			heal_power = 0.5f;
			missile_massive = false;
			kamikadze = false;
			heal_bonus = false;
			rocket_master = false;
			turrel_generation = false;
			auto_loot = false;
			StatsController.FireTurretDiscount = 0f;
			StatsController.IceTurretDiscount = 0f;
			StatsController.FireTurretPower = 1f;
			StatsController.IceTurretPower = 1f;
			
			
			shield_radius = 1f;
			StatsController.reward_bonus = 1f;
			
			// Stops the repeating Magnet from an earlier load, so AutoLoot never runs two repeats
			// at once.
			CancelInvoke("Magnet");
			// With no power-up the boosters stay as reset above.
			if (cocktail == null)
				return;
			
			//speed
			if (BonusCocktail.Contains(BonusType.SpeedUp)) {
				bonus_speed=1.5f;			
			}
			//attack
			if (BonusCocktail.Contains(BonusType.DamageUp1)) {
				bonus_attack=1.3f;				
			}
			// Checked after DamageUp1, so a cocktail holding both ends at 1.5.
			if (BonusCocktail.Contains(BonusType.DamageUp2)) {
				bonus_attack=1.5f;				
			}
			if (BonusCocktail.Contains(BonusType.CriticalDamage)) {
				bonus_critical=1.5f;				
			}
			if (BonusCocktail.Contains(BonusType.RageUp)) {
				rage_bonus=1.5f;				
			}
			//critical
			if (BonusCocktail.Contains(BonusType.Critical1)) {
				// With basic_crit 10 this gives (int)12.5=12. Critical2 gives 15 and Critical3
				// gives 25, and Critical3 wins because it is checked last.
				critical_chance= (int)(basic_crit*1.25f);				
			}
			if (BonusCocktail.Contains(BonusType.Critical2)) {
				critical_chance= (int)(basic_crit*1.5f);				
			}
			// missiles
			if (BonusCocktail.Contains(BonusType.MissileDamage)) {
				missile_bonus_power=2f;				
			}
			if (BonusCocktail.Contains(BonusType.Kamikadze)) {
				kamikadze=true;				
			}
			if (BonusCocktail.Contains(BonusType.Armagedon)) {
				missile_massive= true;
			}
			if (BonusCocktail.Contains(BonusType.Critical3)) {
				critical_chance= (int)(basic_crit*2.5f);		
			}
			if (BonusCocktail.Contains(BonusType.EffectSlowMo)) {
				slowmo_bonus= 1.5f;		
			}
			if (BonusCocktail.Contains(BonusType.CrystalsBonus)) {
				crystal_bonus = 1.5f;		
			}
			//heal
			if (BonusCocktail.Contains(BonusType.HealBonus)) {
				heal_bonus= true;
				heal_power =  0.5f;	
			}
			// Checked after HealBonus, so when both are present heal_power ends at 1.
			if (BonusCocktail.Contains(BonusType.HealUp)) {
				heal_bonus= true;
				heal_power =  1f;	
			}
			if (BonusCocktail.Contains(BonusType.RocketMaster)) {
				rocket_master= true;
			}
			if (BonusCocktail.Contains(BonusType.TurrelGeneration)) {
				turrel_generation= true;
			}
			if (BonusCocktail.Contains(BonusType.AutoLoot)) {
				auto_loot= true;
				InvokeRepeating("Magnet",1f,1f);			
			}
			if (BonusCocktail.Contains(BonusType.HpUp)) {
				// Unlike the other values, UniversalHP is not part of the reset above; it is set
				// straight to 5 here.
				StatsController.UniversalHP= 5;				
			}
			if (BonusCocktail.Contains(BonusType.FireCost)) {
				StatsController.FireTurretDiscount= 0.5f;				
			}
			if (BonusCocktail.Contains(BonusType.FireDamage)) {
				StatsController.FireTurretPower= 1.5f;				
			}
			if (BonusCocktail.Contains(BonusType.IceCost)) {
				StatsController.IceTurretDiscount= 0.5f;				
			}
			if (BonusCocktail.Contains(BonusType.IceDamage)) {
				StatsController.IceTurretPower= 1.5f;				
			}
			if (BonusCocktail.Contains(BonusType.ShieldRadius)) {
				shield_radius = 2f;				
			}
			if (BonusCocktail.Contains(BonusType.CrystalsRew)) {
				StatsController.reward_bonus =1.2f;				
			}
		}
	}	
	/// <summary>
	/// Speed drops to 40% of base for 3 seconds, for example 10 becomes 4 before bonus_speed is
	/// applied. OnTriggerStay calls this every physics step inside boss ice, and the frozen flag
	/// ignores the repeated calls.
	/// </summary>
	public void Freeze()
	{
		if (!frozen)
		{
			setSpeed(StatsController.Instance.getSpeed()*0.4f);
			frozen = true;
			if (ShipModel!=null)
				ShipModel.SendMessage("Freeze",SendMessageOptions.DontRequireReceiver);
			Invoke("UnFreeze",3f);
		}
	}
	/// <summary>
	/// Restores the full base speed with bonus_speed applied and tells the model to drop its frozen
	/// look.
	/// </summary>
	public void UnFreeze()
	{
		frozen = false;
		setSpeed(StatsController.Instance.getSpeed());
		if (ShipModel!=null)
			ShipModel.SendMessage("Unfreeze",SendMessageOptions.DontRequireReceiver);
	}
	public void RestoreShip()
	{
			// dead is cleared before SetActive so that the Shield call in OnEnable passes its
			// check for a living ship.
			dead = false;
			gameObject.SetActive(true); //включить
			T.position = _startPos;
	}
	
	/// <summary>
	/// Plays the explosion once: the effect prefab, the sound, a hexagon ripple at the ship's
	/// screen point, and the model's Explode message. Then it deactivates the object. dead is set
	/// even when the ship was already dead.
	/// </summary>
	public void DestroyShip()
	{
		if (!dead)
		{
			GameObject ExplosionPrefab;
			if (GameController.Mobile)
				ExplosionPrefab = ObjectStorage.Instance.GetObject("ExplosionM");
			else
				ExplosionPrefab = ObjectStorage.Instance.GetObject("ExplosionE");
			Instantiate(ExplosionPrefab,T.position,Quaternion.identity);
			SoundController.Instance.ExplosionSound();
			//oscilator
			if (GameController.HexagonEnabled)
			{
				Vector3 screen_point = Camera.main.WorldToScreenPoint(T.position);
				Oscilator.Instance.setCircleScreen(screen_point.x,screen_point.y);
			}
			if (ShipModel != null)
				ShipModel.SendMessage("Explode");
			gameObject.SetActive(false); //выключить
		}
		dead = true;
	}
	public void setSpeed(float value)
	{
		// For example, 10 with SpeedUp becomes 15.
		m.setAcceleration(value*bonus_speed);
	}
	public Vector3 GetPosition()
	{
		return T.position;
	}
	public bool isDead()
	{
		return dead;
	}
	public void NextRound()
	{
		T.position = _startPos;
	}
	public static void setRageMode(bool value)
	{
	}
	/// <summary>
	/// Desktop, or mobile simulation, moves with D, A, W and S. Input is skipped in build mode and
	/// after the level ends.
	/// </summary>
	void FixedUpdate()
	{
		if (Interface.BuildMode) return;
		if	(!GameController.end_level)
		{
			if (!fireEnabled)
			{
				if (Time.time - start_time>0.5f)
					fireEnabled = true;
			}	
			if	(!GameController.Mobile || GameController.Instance.SimulateMobile)
			{
				m.UpdateController(Input.GetKey(KeyCode.D),Input.GetKey(KeyCode.A),Input.GetKey(KeyCode.W),Input.GetKey(KeyCode.S));
			}
		}
	}

	public void setJoystickRadius(Vector2 center, float r)
	{
		joystickCenter.x = center.x;
		// Converts a top-origin y to Unity's bottom-origin screen y and adds 50; on a 720-pixel
		// screen, y 100 becomes 670.
		joystickCenter.y = Screen.height - center.y+50f;
		joystickRadius = r;
	}
	void Update()
	{
		// Reset every frame, and set again only when touch or mouse input is seen.
		PlayerActive = false;
		if (Interface.BuildMode)
		{
			// When build mode is on, not paused and no boss is present, only Button5 is handled
			// and the method returns before the activity timer. If paused or during a boss, it
			// falls through.
			if (!Interface.Instance.isPause() && !GameController.Instance.isBoss())
			{
				MovementController.ShipActive = true;
				//MOVE LOCATION
				if (Input.GetButtonDown("Button5"))
				{
					Interface.Instance.PressBuild();		
				}
				return;
			}
		}
		if (!GameController.end_level && !dead && !Interface.Instance.isPause())
		{			
			if (!isJoystickControl && GameController.Instance.isMobile)
				DirectFire(Vector3.zero);
			if (Input.touchCount>0)
			{
				PlayerActive = true;
				lastActivity = Time.time;
				if (isJoystickControl)
					manualFire(Input.GetTouch(0).position);
			}
			// In mobile simulation the mouse and the numbered buttons stand in for touches and
			// skill buttons.
			if (GameController.Instance.SimulateMobile)
			{
				if (Input.GetButton("Fire1") || Input.GetMouseButton(1))
				{
					PlayerActive = true;
					lastActivity = Time.time;
					DirectFire(Input.mousePosition);
				}
				//BOMB
				if (Input.GetButtonDown("Button1"))
				{
					Interface.Instance.PressBomb();		
				}
				//ShIELD
				if(Input.GetButtonDown("Button2"))
				{
					Interface.Instance.PressShield();
				}
				//SLOWMO
				if(Input.GetButtonDown("Button3"))
				{
					Interface.Instance.PressSlowMo();
				}
				//HEAL
				if(Input.GetButtonDown("Button4"))
				{
					Interface.Instance.PressHeal();
				}
				//MOVE LOCATION
				if (!GameController.Instance.isBoss())
					if (Input.GetButtonDown("Button5"))
					{
						Interface.Instance.PressBuild();		
					}
			}
		}
		if (Time.time - lastActivity >=0.1f)
		{
			MovementController.ShipActive = false;
		}
		else
		{
			MovementController.ShipActive = true;
		}
	}
	/// <summary>
	/// Rotates toward the touch every call, even during reload or over the skill panel. It fires
	/// only when the reload has passed and the touch misses SkillPanel, and it updates lastHit only
	/// on a real shot.
	/// </summary>
	public void manualFire(Vector3 touch_position)
	{
		RotateShip(touch_position);
		bool horde = true;
		if (GameController.Mobile)
		{
			if (Time.time - lastHit < reload_time)				
				horde = false;
		}
		if (horde)
		{
			//test skill panel
			Ray checkRay = Camera.main.ScreenPointToRay(touch_position);
			RaycastHit checkHit;
			if ((SkillPanel!=null) && (SkillPanel.collider.Raycast(checkRay,out checkHit, 200)))
			{
				return;
			}
			Fire();
			lastHit  = Time.time;
		}
	}
	/// <summary>
	/// Resets the aim to +x. touch_position serves only to check whether the touch lies on
	/// SkillPanel.
	/// </summary>
	public void DirectFire(Vector3 touch_position)
	{
		bool horde = true;
		if (GameController.Mobile) 
		{
			if (Time.time - lastHit < reload_time)				
				horde = false;
		}
		if (horde)
		{
			fire_target = Vector3.right;
			//test skill panel
			Ray checkRay = Camera.main.ScreenPointToRay(touch_position);
			RaycastHit checkHit;
			if ((SkillPanel!=null) && (SkillPanel.collider.Raycast(checkRay,out checkHit, 200)))
			{
				return;
			}
			Fire();
			lastHit  = Time.time;
		}
	}
	/// <summary>
	/// Every hit tagged ship or trash overwrites the previous one, so the last qualifying hit in
	/// the array wins. RaycastAll returns hits in no set order. target_type becomes 0 for ship and
	/// 1 for trash.
	/// </summary>
	public void setTarget(Vector3 touch_position)
	{
		Ray checkRay = Camera.main.ScreenPointToRay(touch_position);
		RaycastHit[] checkHits = Physics.RaycastAll(checkRay);
		string curTag;
		if (checkHits.Length >0)
		{
			foreach (RaycastHit rHit in checkHits)
			{
				curTag = rHit.collider.tag;
				if (curTag == "ship" || curTag == "trash")
				{
					TargetEnemy = rHit.collider.gameObject;
					TargetCircle.transform.position = TargetEnemy.transform.position;
					TargetCircle.SetActive(true);
					isTargeted = true;
					if (curTag == "ship")
						target_type = 0;
					else
						target_type = 1;			
				}
			}	
		}
	}
	public bool hasTarget()
	{
		return isTargeted;
	}
	public void LockFinger(int id)
	{
		lockedFinger = id;
	}
	
	
	
	/// <summary>
	/// Projects the screen point onto RaycastPlane and points the ship from its position toward
	/// that point. Vector2.Angle gives 0 to 180, so below the x axis it is mirrored: direction
	/// (1,-1) gives 45, then 315. If the ray misses the plane, checkHit stays default and the point
	/// is the world origin.
	/// </summary>
	private void RotateShip(Vector3 targetPoint)
	{	//default version
		Ray checkRay = Camera.main.ScreenPointToRay(targetPoint);
		RaycastHit checkHit;
			RaycastPlane.collider.Raycast(checkRay,out checkHit, 200);
			Vector3 point = checkHit.point;
			
			Vector2 anglevector = new Vector2(point.x-T.position.x,point.y-T.position.y);
			anglevector.Normalize();
			fire_target = anglevector;
			float StraferAngle = Vector2.Angle(new Vector2(1,0),anglevector);
			if (anglevector.y<0)
				StraferAngle = 360-StraferAngle;
			Quaternion tempRot = Quaternion.identity;			
			tempRot.eulerAngles = new Vector3(0,0,StraferAngle);
		T.localRotation = tempRot;
	}
	private void RotateToTarget() //joystick
	{
		Vector3 targetPoint;
		Vector2 anglevector;
		// Aims at the target plus CorrectionVector while the target is active. Otherwise it falls
		// back to straight right.
		if (TargetEnemy != null && TargetEnemy.activeSelf)
		{
			targetPoint = TargetEnemy.transform.position;
			anglevector = new Vector2(targetPoint.x-T.position.x+CorrectionVector.x,targetPoint.y-T.position.y+CorrectionVector.y);
		}
		else
			anglevector = new Vector2(1,0);
		
		//Safe
		RotationVector = Vector3.Lerp(RotationVector,anglevector,Time.deltaTime*smoothSpeed);
		RotationVector.Normalize();
		fire_target = RotationVector;
		float StraferAngle = Vector2.Angle(new Vector2(1,0),RotationVector);
		if (RotationVector.y<0)
			StraferAngle = 360-StraferAngle;
		Quaternion tempRot = Quaternion.identity;			
		tempRot.eulerAngles = new Vector3(0,0,StraferAngle);
		T.localRotation = tempRot;
	}
	
	/// <summary>
	/// Slow motion doubles m.SlowModifier and halves the reload. Turning it off restores both.
	/// </summary>
	public void SlowMotion(bool value)
	{
		if (value)
		{
			m.SlowModifier = 2f;
			reload_time = min_reload*0.5f;
		}
		else
		{
			m.SlowModifier = 1;
			reload_time = min_reload;
		}			
	}

	/// <summary>
	/// The shield blocks all of this. Otherwise the hit costs HP, destroys the ship, and with
	/// kamikadze deals a 100 wave at the wreck. Then it either schedules RestoreShip in 3 seconds
	/// while HP remains or ends the game.
	/// </summary>
	public void DamageShip() //on boss shell collide
	{
		if (!ShieldEnabled)
		{
			StatsController.Instance.DamagePlayer();
			DestroyShip();
			if (kamikadze)
			{
				GameController.Instance.WaveDamage(T.position, 100f);
			}
			if (StatsController.UniversalHP>0)
			{
				Invoke("RestoreShip",3f);
			}
			else
			{
				GameController.Instance.GameOver();
			}
		}
	}
	
	void OnTriggerEnter(Collider col)
	{
		if (GameController.Instance.isLevelEnd())
			return;
		// Collisions with enemies, trash or a boss hurt the ship. Items are applied, play the
		// pickup sound and are destroyed, and an item of any other type still plays the sound and
		// is destroyed.
		if (col.tag == "ship" || col.tag == "trash" || col.tag == "boss")
		{
			if (!GameController.Instance.isLevelEnd())
				DamageShip();
		}
		else
		if (col.tag == "item")
		{
			Item item = col.GetComponent<Item>();
			switch (item.Type)
			{
			case ItemType.hp:
			{
				StatsController.UniversalHP++;
				break;
			}
			case ItemType.energy:
			{
				StatsController.Energy = (int)StatsController.MaxEnergy;
				break;
			}
			case ItemType.rage:
			{
				StatsController.Instance.EnableRage();
				break;
			}
			case ItemType.crystal:
			{
				// For example, a price of 10 with CrystalsBonus gives (int)15=15.
				StatsController.addGreenCrystals((int)(StatsController.CrystalPrice*crystal_bonus));
				break;
			}
			}
			SoundController.Instance.PickSound();
			Destroy(col.gameObject);
		}
	}
	
	void OnTriggerStay(Collider col)
	{
		// Boss ice freezes only during a boss fight.
		if (GameController.Instance.isBoss())
			if (col.tag == "boss_ice")
			{
				Freeze();
			}
	}
	/// <summary>
	/// Adds 1 per call, or 2 in slow motion, plus 1 more within 5 seconds of an item pick when
	/// bonus_power is 1. The limit is checked before adding, so from MagazineSize-1 the charge can
	/// reach MagazineSize+2.
	/// </summary>
	private void ChargeBullets()
	{
		if (StatsController.Charge<StatsController.MagazineSize)
		{
			if (!GameController.Instance.slowMotion)
				StatsController.Charge++;
			else
				StatsController.Charge+=2;
			if (bonus_power == 1)
				if (Time.time - item_pick_time<5)
				StatsController.Charge++;
		}
	}
	/// <summary>
	/// Spawns nothing unless the game is unpaused, the start delay has passed, the charge is
	/// positive and a model exists. Rage mode spawns one RageBullet. Otherwise damage below 2
	/// spawns one bullet, 2 to below 4 spawns two at y±1, and 4 or more spawns three at y+2, 0 and
	/// -2, with the offsets in world space.
	/// </summary>
	public void Fire()	{	
		if (!Interface.Instance.isPause() && fireEnabled)
			if (StatsController.Charge>0) 
				if ((ShipModel!=null))
				{
					Vector3 NewFirePosition;
					NewFirePosition = new Vector3(T.position.x,T.position.y,0);
					// A fresh list each shot, so only this shot's bullets get aimed below.
					BulletArray = new System.Collections.Generic.List<GameObject>();
					if	(StatsController.FireType == PlayerController.FireMode.flash)
					{		
						BulletPrefab = FlashBullet;				
					}
					else
						BulletPrefab = DefaultBullet; //default store type
				
					if (StatsController.RageMode) //special shoot
					{
						GameObject newBullet = (GameObject)Instantiate(RageBullet,NewFirePosition,T.localRotation);
						// The FlappyFighter rage bullet keeps its prefab rotation instead of the
						// ship's.
						if (StatsController.ShipMode != ShipType.FlappyFighter)
							newBullet.transform.localRotation = T.localRotation;
						else
							newBullet.transform.localRotation = RageBullet.transform.localRotation;
						BulletArray.Add(newBullet);
					}
					else
					if (StatsController.Instance.getDamage() <2)
					{	
						GameObject newBullet = (GameObject)Instantiate(BulletPrefab,NewFirePosition,T.localRotation);
						BulletArray.Add(newBullet);
					}
					else
					if (StatsController.Instance.getDamage() >=2 && StatsController.Instance.getDamage()<4)
					{			
						GameObject newBullet = (GameObject)Instantiate(BulletPrefab,NewFirePosition+new Vector3(0f,1f),T.localRotation);
						BulletArray.Add(newBullet);
						newBullet = (GameObject)Instantiate(BulletPrefab,NewFirePosition+new Vector3(0f,-1f),T.localRotation);
						BulletArray.Add(newBullet);
					}
					else
					if (StatsController.Instance.getDamage() >=4)
					{			
					GameObject newBullet = (GameObject)Instantiate(BulletPrefab,NewFirePosition+new Vector3(0f,2f),T.localRotation);
						BulletArray.Add(newBullet);
						newBullet = (GameObject)Instantiate(BulletPrefab,NewFirePosition+new Vector3(0f,0f),T.localRotation);
						BulletArray.Add(newBullet);
						newBullet = (GameObject)Instantiate(BulletPrefab,NewFirePosition+new Vector3(0f,-2f),T.localRotation);
						BulletArray.Add(newBullet);
					}	
					foreach (GameObject go in BulletArray)
					{	
						if (go!=null)
						{	
							Bullet m_bul = go.GetComponent<Bullet>();
						// Aims at a point 200 units along fire_target. From a ship at (5,0) with
						// fire_target (0,1), the point is (5,200).
						Vector3 fireDir = (Vector3)(fire_target*200);
							fireDir = new Vector3(T.position.x + fireDir.x,T.position.y+fireDir.y,0);
							m_bul.setTarget(fireDir);
						}
						
					}
					if (!StatsController.RageMode)
						SoundController.Instance.LaserSound();
					else
						SoundController.Instance.MissileSound();	
				}
	}
	/// <summary>
	/// Returns true only when the ship is alive and GameController finds a target. The missile gets
	/// that target plus a point 50 units along fire_target as its starting direction.
	/// </summary>
	public bool Bomb() //true false
	{
		if (!dead)
		{   //find target
			Vector3 NewFirePosition;
			NewFirePosition = new Vector3(T.position.x,T.position.y,0);
			GameObject target = GameController.Instance.GetTarget(T.position);
			if (target != null)
			{
				GameObject newMissile = (GameObject)Instantiate(Missile,NewFirePosition,Missile.transform.localRotation);
				newMissile.transform.localRotation = Missile.transform.localRotation;
				Missile _missile = newMissile.GetComponent<Missile>();
				//test target GO
				Vector3 fireDir = (Vector3)(fire_target*50);
				fireDir = new Vector3(T.position.x + fireDir.x,T.position.y+fireDir.y,0);
				_missile.SetTarget(target);
				_missile.SetDirection(fireDir);
				SoundController.Instance.MissileSound();
			}
			else
			{	//no target 
				return false;
			}
		}
		else
		{ 
			return false;
		}
		return true;
	}
	public void Shield(float time)
	{
		// Ignored while dead. The model shows the shield through SendMessage and needs no
		// receiver.
		if (!dead)
		{
			ShieldEnabled = true;
			if (ShipModel != null)
				ShipModel.SendMessage("EnableShield",true,SendMessageOptions.DontRequireReceiver);
			// A negative time leaves the shield on until DisableShield is called. A timer left
			// pending from an earlier call is replaced, so it cannot end a later, longer shield.
			CancelInvoke("DisableShield");
			if (time>=0)
				Invoke("DisableShield",time);
		}
	}
	public void DisableShield()
	{ //REVIVEBONUS reset
		// Ending any shield also ends the revive shield status.
		ReviveShield = false;
		ShieldEnabled = false;
		if (ShipModel != null)
			ShipModel.SendMessage("EnableShield",false,SendMessageOptions.DontRequireReceiver);
		SoundController.Instance.DisableShield();
	}
	/// <summary>
	/// Changes only the RGB of each part and keeps its current alpha, so a partly transparent part
	/// stays so.
	/// </summary>
	public void setColor(Color c)
	{
		foreach (GameObject go in ShipParts)
		{
			if (go!=null)
			{
				Color last = go.renderer.material.color;
				go.renderer.material.color = new Color(c.r,c.g,c.b,last.a);
			}
		}
	}
	/// <summary>
	/// Fires only while the ship is alive.
	/// </summary>
	public void Atack() //alt attack
	{
		if (!dead)
		{
			Fire();
		}
	}
	public void UseJoystick(bool use)
	{
		useJoystick = use;
	}
	
	public void Finilize()
	{
	}

}
