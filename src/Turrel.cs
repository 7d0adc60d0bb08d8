/*
 * A turret that polls GameController for a target five times a second. While that target stays
 * alive and within turrel_radius, it fires from FixedUpdate once fire_speed seconds have passed.
 * Energy turrets send a pair of bullets at the target and turn to face it; fire and freeze turrets
 * spawn a ring zone at most every two seconds. Upgrade swaps the visible model, shortens the
 * interval and refreshes damage from StatsController. Nothing fires while Interface.BuildMode is
 * true.
 */
using UnityEngine;

public class Turrel : MonoBehaviour {

	public TurretType Type;
	private bool hasTarget;
	private GameObject Target;
	/// <summary>
	/// Base firing interval; Start sets it to the type's speed and Upgrade always subtracts from
	/// it, so upgrades do not stack on each other.
	/// </summary>
	private float min_speed = 0.4f;
	private float fire_speed;
	public Transform InstallPlace;
	private float last_shot;
	public GameObject TurrelBullet;
	private Vector3 FireVector = Vector3.zero;
	private int shot_count;
	private SpriteRenderer sprite;
	
	private Vector3 direction;
	
	private GameObject CurrentModel;
	public GameObject[] UpgradeModels = new GameObject[5];
	public AnimationRenderer LightAnimation;
	
	public float turrel_radius = 75f;
	private int Damage = 10;
	private float EnergySpeed = 0.8f;
	private float IceSpeed = 0.8f;
	private float FireSpeed = 0.8f;
	
	private int level = 0;
	
	private int upgrade_level = 0;
	
	/// <summary>
	/// Added to the x offset before aiming, so energy shots aim 3 units left of the target's
	/// position.
	/// </summary>
	private float correction =-3f;
	
	private GameObject FreezeZone;
	private GameObject HellZone;
	
	private Vector3 posVector;
	
	/// <summary>
	/// Time of the last ring spawn, giving IceShot a two-second cooldown independent of fire_speed.
	/// </summary>
	private float FireTime;
	
	private Transform T;
	
	void Awake()
	{
	    T = transform;
	    
	}
	
	// Use this for initialization
	void Start () {
		GameObject model = UpgradeModels[0];
		CurrentModel = (GameObject)Instantiate(model,InstallPlace.position,Quaternion.identity);
		CurrentModel.transform.parent = InstallPlace;
		CurrentModel.transform.localPosition = Vector3.zero;
		CurrentModel.transform.localRotation = model.transform.localRotation;
		CurrentModel.transform.localScale = Vector3.one;
		
		FreezeZone = ObjectStorage.Instance.GetObject("IceRing");
		HellZone = ObjectStorage.Instance.GetObject("HellRing");
		
	

		// The search skips its work while hasTarget is true, so a new target is only looked for
		// after FixedUpdate drops the old one.
		InvokeRepeating("SearchTarget",0.2f,0.2f);
		if(Type == TurretType.energy)
		{
			fire_speed = EnergySpeed;
			min_speed = EnergySpeed;
		}
		else if(Type == TurretType.freeze)
		{
			fire_speed = IceSpeed;
			min_speed = IceSpeed;
		}
		else if(Type == TurretType.fire)
		{
			fire_speed = FireSpeed;
			min_speed = FireSpeed;
		}
	
		sprite = GetComponent<SpriteRenderer>();
		
		if(T.position.y>0)
			direction = new Vector3(0,-1,0);
		else
			direction = new Vector3(0,1,0);
		
		if(Type == TurretType.fire)
			Damage = (int)StatsController.Instance.getFireDamage(level);
		else if(Type == TurretType.energy)
			Damage = (int)StatsController.Instance.getTurretDamage(level);
		posVector = T.position;
		
		if(Type == TurretType.fire)
		{
		}
	}
	/// <summary>
	/// Each call advances the model index by one whatever l is, while the interval uses l directly:
	/// at l = 2 an energy turret fires every 0.8 - 0.2 = 0.6 s, a fire or freeze turret every 0.8 -
	/// 0.04 = 0.76 s.
	/// </summary>
	public void Upgrade(int l)
	{
		if(l<=5)
		{
			upgrade_level++;
			
			Destroy(CurrentModel);
			
			GameObject model = UpgradeModels[upgrade_level];
			CurrentModel = (GameObject)Instantiate(model,InstallPlace.position,Quaternion.identity);
			CurrentModel.transform.parent = InstallPlace;
			CurrentModel.transform.localPosition = Vector3.zero;
			CurrentModel.transform.localRotation = model.transform.localRotation;
			CurrentModel.transform.localScale = Vector3.one;
			if(Type == TurretType.energy)
				fire_speed = min_speed -l*0.1f;
			else
				if(Type == TurretType.freeze)
			
					fire_speed = min_speed -l*0.02f;
			else
				if(Type == TurretType.fire)
			
					fire_speed = min_speed -l*0.02f;
				
			
			// Freeze turrets keep their Damage; their level reaches the ring only through
			// setLevel.
			level = l;
			if(Type == TurretType.fire)
				Damage = (int)StatsController.Instance.getFireDamage(level);
			else
				if(Type == TurretType.energy)
				Damage = (int)StatsController.Instance.getTurretDamage(level);
		}
	}
	void FixedUpdate()
	{
		if(Interface.BuildMode == true)
			return;
		if(hasTarget == true)
			if(Time.time-last_shot>fire_speed )
		{
			
			// A destroyed, deactivated or out-of-range target clears hasTarget so the next
			// SearchTarget tick can replace it; last_shot is left unchanged then.
			if(isAlive( Target))
			{
				if(Vector2.Distance(T.position,Target.transform.position)<=turrel_radius)
				{
					if(Type == TurretType.energy)
						Fire();
					else
						if(Type == TurretType.fire)
							IceShot();
					else
						if(Type == TurretType.freeze)
					{
						IceShot();	
					}
					// Recorded even when IceShot skipped the spawn because of its own cooldown.
					last_shot = Time.time;
				}
				else
					hasTarget = false;
			}
			else
				hasTarget = false;
		}
	}
	
	private void IceShot()
	{
		
			
		
		
		if(Time.time - FireTime >= 2f)
		{
			FireTime = Time.time;
			
			if(Type == TurretType.freeze)
			{
				GameObject freeze= (GameObject)Instantiate(FreezeZone,T.position,Quaternion.identity);
				freeze.GetComponent<IceZone>().setLevel(level);
			}
			if(Type == TurretType.fire)
			{
				GameObject fire= (GameObject)Instantiate(HellZone,T.position,Quaternion.identity);
				fire.GetComponent<IceZone>().setLevel(level);
			}
		}
	}
	private void Fire()
	{
		FireVector.x = Target.transform.position.x-T.position.x+correction;
		FireVector.y = Target.transform.position.y-T.position.y;
		
		FireVector.Normalize();

		
		GameObject bullet = (GameObject)Instantiate(TurrelBullet,T.position,Quaternion.identity );
		GameObject bullet2 = (GameObject)Instantiate(TurrelBullet,T.position,Quaternion.identity );

		
		Bullet b = bullet.GetComponent<Bullet>();
		Bullet b2 = bullet2.GetComponent<Bullet>();
		
			Vector3 targetPosition = FireVector*200;
			targetPosition = new Vector3(T.position.x+targetPosition.x,T.position.y+targetPosition.y,0f);
			
		// Vector2.Angle gives 0 to 180 degrees, so downward shots are mirrored: straight down
		// gives 90, turned into 270.
		float ang = Vector2.Angle(new Vector2(1,0),FireVector);
		
		if(FireVector.y<0)
			ang = 360-ang;
		
			Quaternion q = Quaternion.identity;
			q.eulerAngles = new Vector3(0,0,ang);
			
					
			bullet.transform.localRotation = q;
			T.localRotation = q;
		
			b.setRange(turrel_radius);
			b.setTarget(targetPosition);
			b.setDamage(Damage);
			
			// Both bullets share target, range, damage and rotation and differ only in the number
			// passed to SetNumber.
			b.SetNumber(0);
			
			
			bullet2.transform.localRotation = q;
			
			b2.setRange(turrel_radius);
			b2.setDamage(Damage);
			b2.setTarget(targetPosition);
			b2.SetNumber(1);
		
	}
	
	/// <summary>
	/// Adds a unit offset at currAngle to direction and normalises, which halves the angle: for
	/// direction (0,1) and 75 degrees, dv = (0.97, 1.26), about 37.5 degrees off the axis. The
	/// seven shots therefore span roughly ±37.5 degrees.
	/// </summary>
	private void WideFire()
	{
		FireVector = direction;
		Vector3 dv = FireVector;
		
		float deltaAngle = 25f;
		float currAngle = deltaAngle*3f;
		
		for(int i = 0;i<7;i++)
		{
			float sin = Mathf.Sin(currAngle*Mathf.Deg2Rad);
			float cos = Mathf.Cos(currAngle*Mathf.Deg2Rad);
			if(direction.y<0)
				cos = -cos;
			dv.x = FireVector.x+sin;
			dv.y = FireVector.y+cos;
			dv.Normalize();
			
			GameObject bullet = (GameObject)Instantiate(TurrelBullet,T.position,Quaternion.identity );
			Bullet b = bullet.GetComponent<Bullet>();
			Vector3 targetPosition = dv*200;
			targetPosition = new Vector3(T.position.x+targetPosition.x,T.position.y+targetPosition.y,0f);
			
			b.setRange(turrel_radius);
			b.setTarget(targetPosition);
			
			
			currAngle-=deltaAngle;
		}
	}
	
	private bool isAlive(GameObject o)
	{
		if(o!=null && o.activeInHierarchy == true)
			return true;
		return false;
	}
	/// <summary>
	/// Both branches accept GameController's pick only if it is alive and within turrel_radius;
	/// otherwise the next tick retries.
	/// </summary>
	private void SearchTarget()
	{
		if(hasTarget == false)
		{
			if(Type == TurretType.energy )
			{
				GameObject t= GameController.Instance.GetTarget(T.position);
				if(isAlive(t) && Vector2.Distance(T.position,t.transform.position)<=turrel_radius)
				{
					Target = t;
					hasTarget = true;
				}
			}
			else
			{
				GameObject t= GameController.Instance.GetTarget(T.position);
				if(isAlive(t) && Vector2.Distance(T.position,t.transform.position)<=turrel_radius)
				{
					Target = t;
					hasTarget = true;
				}
			}
		}
	}
}
