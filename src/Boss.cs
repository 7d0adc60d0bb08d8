/*
 * Runs a boss enemy. Each physics step it drifts by Direction and turns straight down or up at
 * fixed height limits. OnTriggerEnter takes damage from player bullets, player missiles and
 * aggressive asteroids, and every hit goes through DemageEnemy. DemageEnemy batches hits into one
 * popup through showDamage, updates the HP bar, knocks off crash parts as health falls and sends
 * the new damage level to other components as a ChangeBehaviour message. When Health reaches zero
 * it spawns the final explosions, awards crystals, records the boss as beaten in PlayerPrefs, ends
 * the level and destroys the object one second later.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class Boss : MonoBehaviour
{
  private Vector3 _target;

  public float Speed;

  public float Modifier;

  public Vector2 Direction;

  public int BossID;

  public float DiagonalCooficient = 2f;

  /// <summary>
  /// Offset from the boss where the hit ring spawns; Start sets it to zero for BossID 3 and to ten
  /// units along x for every other boss.
  /// </summary>
  private Vector3 BoomAnchor = new Vector3(0f, 0f, 0f);
  
  private float last_effect_time;

  private int DropChance = 10;

  private int MinGold = 3;

  private int MaxGold = 7;
  
  public GameObject Shield;

  private GameObject Explosion;

  private GameObject DamageFire;

  private GameObject RingEffect;

  public int MaxHealth = 100;

  private int Health;

  /// <summary>
  /// Index of the next crash part to knock off. It only rises, by at most one step per hit, and on
  /// death it picks which ExplosionParts entry is played.
  /// </summary>
  private int demagelevel;

  public bool StaticColor;

  private bool _bombDropped;

  private GameObject damagetext;

  public List<GameObject> ShipParts;

  public List<GameObject> CrashParts;

  public List<GameObject> ExplosionParts;

  private float last_hit;

  /// <summary>
  /// Damage added up since the last popup; showDamage displays it and then resets it to zero.
  /// </summary>
  private int SumDamage;

  /// <summary>
  /// True while a popup is pending, from the first hit of a batch until showDamage runs 0.05 s
  /// later.
  /// </summary>
  private bool total_damage;

  private bool critical;

  private Color ship_color = Color.white;

  private Color colorCritical = new Color(1f, 0f, 0f, 0.7f);

  private Color colorNormal = new Color(1f, 1f, 1f, 0.7f);

  private float damageFireTimeout = 0.3f;
  
  float bombSpeed;
  
  /// <summary>
  /// Vertical bounds: FixedUpdate points the boss straight down above UpLimit and straight up below
  /// DownLimit.
  /// </summary>
  private float  UpLimit    = 30f;

  private float  DownLimit  = -30f;

  /// <summary>
  /// Captured in Start; for BossID 4 and up, ExplosePart uses it to move part explosions along with
  /// the boss.
  /// </summary>
  private Vector3 StartPosition;
  
  private Transform T;
  
  private void Awake () {
    T = transform;
  }

  private void Start()
  {
    StartPosition = T.position;
    demagelevel = 0;
    Health = MaxHealth;
    // Normalising makes each FixedUpdate target exactly one unit away, so Speed alone sets the
    // travel rate.
    Direction.Normalize();
    _target = new Vector3(T.position.x, T.position.y, T.position.z);

    Explosion = ObjectStorage.Instance.GetObject("ExplosionM");
    if (GameController.Mobile) {
      DamageFire = ObjectStorage.Instance.GetObject("BossDamageM");
    } else {
      DamageFire = ObjectStorage.Instance.GetObject("BossDamageM");
    }

    damagetext = ObjectStorage.Instance.GetObject("DamageText");
    RingEffect = ObjectStorage.Instance.GetObject("RingEffect");
    T.parent = Interface.Instance.GameScreen.transform;
    if (BossID == 3) {
      BoomAnchor = new Vector3(0, 0, 0);
    } else {
      BoomAnchor = new Vector3(10, 0, 0);
    }
    if (GameController.Mobile) {
      damageFireTimeout = 0.5f;
    } else {
      damageFireTimeout = 0.3f;
    }
    Interface.Instance.showBossHP();
  }

  private void ExplosePart(GameObject part) {
    var exp_obj = (GameObject)Instantiate(part, T.position, part.transform.rotation);
    exp_obj.transform.parent = Interface.Instance.GameScreen.transform;
    if (BossID >= 4) {
      // Shifts the spawned part by how far the boss has moved since Start; for example, a boss now
      // 5 units below its start moves the part 5 units below the prefab's own position.
      exp_obj.transform.position = T.position - StartPosition + part.transform.position;
    }
      
    var boom = (GameObject)Instantiate(Explosion, T.position, Quaternion.identity);
    GameController.Instance.AddExplosion(boom);
    if (GameController.HexagonEnabled) {
      var pos = Camera.main.WorldToScreenPoint (T.position);
      Oscilator.Instance.setCircleScreen(pos.x, pos.y);
    }

    // Three overlapping explosion sounds, a quarter second apart.
    Invoke ("ExplosionSound", 0.0f); 
    Invoke ("ExplosionSound", 0.25f); 
    Invoke ("ExplosionSound", 0.5f); 
  }

  private void ExplosionSound() {
    SoundController.Instance.BossExplosionSound();
  }

  private void DemageEnemy(Vector3 pos,int damage)
  {
    // Once Health is zero or less, every later hit is ignored, so the death branch below runs only
    // once.
    if (Health > 0) {
      damage += UnityEngine.Random.Range(0, 10);
      last_hit = Time.time; 
      SumDamage += damage; 
      // Hits that arrive before showDamage runs are summed into SumDamage and shown as one popup;
      // each hit subtracts its own damage from Health.
      if (!total_damage) {
        total_damage = true; 
        critical = false;
        // Range(0, 100) yields 0 to 99, so with critical_chance 10 the eleven values 0 to 10 pass,
        // an 11% chance.
        if (UnityEngine.Random.Range(0, 100) <= PlayerController.critical_chance) {
          critical = true;
          // The multiplier is cut to an int: bonus_critical 1.3 gives 2.6, so the damage is
          // doubled, not multiplied by 2.6. Only SumDamage as it stands now, which is this first
          // hit of the batch, is scaled.
          SumDamage *= (int)(2.0f * PlayerController.bonus_critical);
        }
        Invoke("showDamage", 0.05f);
        Health -= SumDamage;
      } else {
        Health -= damage;
      }
      // Fraction of health left (40 of 100 gives 0.4); it drives both the HP bar and the part
      // thresholds below.
      float health_share = (float)Health / MaxHealth;
      Interface.Instance.SetBossHP (health_share);
      if (Health > 0) {
        // Breakpoints are evenly spaced. With 4 crash parts the step is 0.2, so levels 0, 1 and 2
        // break off at 0.8, 0.6 and 0.4 of health. The guard below stops advancing once
        // demagelevel + 1 reaches Count, here at level 3. The else-if chain advances at most one
        // level per hit, so thresholds crossed by one big hit are handled on later hits.
        float damageStep = 1f / (CrashParts.Count + 1);
        if (demagelevel + 1 < CrashParts.Count) {

          if (demagelevel == 3)
          {
            if (health_share <= 1f - damageStep * 4f)
            {
              var part = CrashParts [demagelevel];
              part.SetActive (false);
              ExplosePart (ExplosionParts [demagelevel]);
              demagelevel = 4;
            }
          }
          else if (demagelevel == 2)
          {
            if (health_share <= 1f - damageStep * 3f)
            {
              var part = CrashParts [demagelevel];
              part.SetActive (false);
              ExplosePart (ExplosionParts [demagelevel]);
              demagelevel = 3;
            }
          }
          else if (demagelevel == 0)
          {
            if (health_share <= 1f - damageStep)
            {
              var part = CrashParts [demagelevel];
              part.SetActive (false);
              ExplosePart (ExplosionParts [demagelevel]);
              demagelevel = 1;
            }
          }
          else if (demagelevel == 1) {
            if (health_share <= 1f - damageStep * 2f)
            {
              var part = CrashParts [demagelevel];
              part.SetActive (false);
              ExplosePart (ExplosionParts [demagelevel]);
              demagelevel = 2;
            }
          }
          // Sent on every hit inside the guard, even when the level did not change. Boss6Behaviour
          // uses it to switch off cannons, and components without a receiver ignore it.
          this.gameObject.SendMessage ("ChangeBehaviour", demagelevel, SendMessageOptions.DontRequireReceiver);
        }

        // Fire and ring effects are throttled to at most one pair every 0.5 s, however fast hits
        // arrive.
        if (Time.time - last_effect_time > 0.5f) {
          var damageEfect = (GameObject)Instantiate (DamageFire, T.position + new Vector3 (10f, 0, -10), Quaternion.identity);
          damageEfect.transform.parent = T;
          var ring = (GameObject)Instantiate (RingEffect, this.transform.position + BoomAnchor, Quaternion.identity);
          ring.transform.parent = T;
          // The ring is a child of the boss, so dividing by the boss's x scale keeps the ring's
          // size the same however the boss is scaled.
          ring.GetComponent<Effect> ().setScale (70.0f / T.localScale.x, 2.0f);
          last_effect_time = Time.time;
          if (GameController.HexagonEnabled) {
            var screen_pos = Camera.main.WorldToScreenPoint (T.position);
            Oscilator.Instance.setCircleScreen (screen_pos.x, screen_pos.y);
          }
        }
      } else {
        var boom = (GameObject)Instantiate(Explosion, T.position, Quaternion.identity);
        GameController.Instance.AddExplosion(boom);
        ExplosePart(ExplosionParts[demagelevel]);
        var ring = (GameObject)Instantiate(RingEffect, T.position, Quaternion.identity);
        ring.GetComponent<Effect>().setScale(100.0f, 2.0f);
        CancelInvoke("Bomb");
        GameController.Instance.RemoveEnemy(gameObject);
        // Calls this class's parameterless Destroy after one second, so the death effects can
        // start before the object is removed.
        Invoke("Destroy", 1f);
        if (GameController.HexagonEnabled) {
          var screen_pos = Camera.main.WorldToScreenPoint (T.position);
          Oscilator.Instance.setCircleScreen (screen_pos.x, screen_pos.y);
        }
        // The reward grows with the boss number; BossID 3 adds 1500.
        StatsController.addBlueCrystals(500 * BossID);
        SaveProgress();
        GameController.Instance.endLevel();
      }
    }
  }

  private void SaveProgress() {
    // Only the key's presence matters, since isCompleted checks HasKey and not the stored value.
    PlayerPrefs.SetInt("boss" + BossID, 1);
  }

  private bool isCompleted() {
    return PlayerPrefs.HasKey("boss" + BossID);
  }

  private void showDamage() {
    // GUIText positions are in viewport units, so world x and y are scaled down and offset toward
    // the screen centre; a boss at the origin gets (0.5, 0.51).
    Vector3 posToCreate = new Vector3(T.position.x/170.0f + 0.5f,T.position.y/110.0f + 0.51f,0);
    var dmg = (GameObject)Instantiate (damagetext, posToCreate, Quaternion.identity);
    dmg.guiText.text = SumDamage.ToString();
    // Aims above the top of the viewport (y 1.8), so the number drifts up and off screen.
    dmg.GetComponent<SmoothMove>().setTarget(new Vector3(posToCreate.x, 1.8f, 0.0f));
    if (!critical) {
      dmg.GetComponent<GUIText>().color = colorNormal;
    } else {
      dmg.GetComponent<GUIText>().color = colorCritical;
      dmg.GetComponent<GUIText>().fontSize = 30;
    }
    // Clearing both ends the batch, so the next hit starts a new popup and a new critical roll.
    SumDamage = 0; 
    total_damage = false; 
  }

  private void FixedUpdate()
  {

    if (T.position.y > UpLimit)
    {
      Direction.x = 0f;
      Direction.y = -1f;
    }
    if (T.position.y < DownLimit)
    {
      Direction.x = 0f;
      Direction.y = 1f;
    }
    float x = T.position.x + Direction.x;
    float y = T.position.y + Direction.y;
    _target.Set(x, y, T.position.z);
    // Re-aims the tween each step at a point one Direction step ahead, with a duration of 1/Speed
    // seconds.
    iTween.MoveUpdate(gameObject, this._target, 1f / Speed);
  }

  private void OnTriggerEnter(Collider col)
  {
    if (col.tag == "bullet")
    {
      if (!StatsController.RageMode) {
        this.DemageEnemy(col.transform.position, (int)(StatsController.Instance.Damage*PlayerController.bonus_attack));
        // Outside rage mode the bullet is switched off after the hit; in rage mode it stays active
        // and deals missilePower instead.
        col.gameObject.SetActive(false);
      } else {
        this.DemageEnemy(col.transform.position, StatsController.missilePower);
      }
    }
    else if (col.tag == "bomb")
    {
      Missile missile = col.GetComponent<Missile>();
      if (missile.TypeOfMissile == MissileType.player)
      {
        this.DemageEnemy(col.transform.position, (int)(StatsController.missilePower * PlayerController.missile_bonus_power));
        // Overrides the roll made in DemageEnemy, so the pending popup is shown in the critical
        // style.
        this.critical = true;
        Destroy(col.gameObject);
      }
    } else if (col.tag == "trash") {
      Asteroid asteroid = col.gameObject.GetComponent<Asteroid>();
      // Only aggressive asteroids hurt the boss; other trash is left untouched.
      if (asteroid != null && asteroid.isAgressive()) {
        this.DemageEnemy(col.transform.position, StatsController.missilePower);
        this.critical = true;
        Destroy(col.gameObject);
      }
    }
  }

  void Destroy() {
    Destroy(gameObject);
  } 
}
