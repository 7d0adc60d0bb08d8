/*
 * Drives one enemy ship. Each physics step moves it along a sine, straight or bouncing diagonal
 * path. Trigger contacts from bullets, missiles, asteroids, the player and hazard zones all feed
 * one damage routine. That routine adds random and critical damage, batches the numbers shown on
 * screen, and recolours the health bar and hull. On death it counts the kill, spawns effects and
 * loot, then retires the ship. Repeating timers started in Start watch for the ship reaching the
 * planet and for ships far off screen, and Destroy cancels them before handing the object to
 * ObjectStorage.AddTrash.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class Enemy : MonoBehaviour
{
    public enum TrajectoryType
    {
        Sin,
        Line,
        Diagonal,
        Boss
    }

    // Шкала шагов движения
    private Vector3 _target;
    /// <summary>
    /// Percent chance, compared against a 0 to 100 roll, that a kill drops a pickup; Start lowers
    /// it to 1 in survival mode.
    /// </summary>
    private int DropChance = 3;
    private int MinEnergy = 10;
    private int MaxEnergy = 20;

    public float Speed;
    public float Modifier;
    //Насколько отличаться должны от 45градусов траектории // Число должно  быть  положительным
    public float DiagonalCooficient = 2;

    /// <summary>
    /// Speed saved before a freeze so UnFreeze can restore it.
    /// </summary>
    private float InitialSpeed;

    public Vector2 Direction;

    public int MaxHealth = 100;
    public TrajectoryType MovementType;
    private Color ship_color = Color.white;
    public GameObject DestructionMin;
    public Material NormalMaterial;

    GameObject Explosion;
    GameObject DamageFire;
    GameObject StealEffect;
    GameObject IceBoom;
    GameObject StealInstance;
    GameObject FireRing;

    /// <summary>
    /// Current hit points, set to MaxHealth in Start; at zero or below the ship counts as dead and
    /// DemageEnemy ignores later hits.
    /// </summary>
    int Health;
    int demagelevel;

    private bool stealed;
    private int steal_count;

    float last_hit;
    /// <summary>
    /// Damage gathered before showDamage runs; total_damage stays true while that call is pending,
    /// so hits landing within 0.05 seconds show as one number.
    /// </summary>
    int SumDamage;
    bool total_damage;
    GameObject damagetext;
    bool critical;
    /// <summary>
    /// Time of the latest Freeze call, which UnFreeze compares against.
    /// </summary>
    float freeze_time;
    float FreezeMaxTime = 1f;
    bool damaged_by_asteroid;

    public List<GameObject> ShipParts;
    public float[] DiagonalSize = new float[2];
    Transform T;

    float positionZ;
    Vector3 tempPosition = new Vector3();
    Vector3 stepPosition = new Vector3();
    float smooth_speed = 0.5f,smooth_value;
    UISprite HPBar;

    /// <summary>
    /// Indices 0, 1 and 2 for red, green and blue: the strongest and second strongest channel of
    /// the colour given to setColor, used to tint damaged hulls.
    /// </summary>
    int main_color, second_color;
    /// <summary>
    /// Starts with all channels at zero; DemageEnemy writes only the two chosen channels, so the
    /// third stays 0.
    /// </summary>
    Color tempColor = new Color();

    Color colorCritical = new Color(1, 0, 0, 0.7f);
    Color colorNormal = new Color(1, 1, 1, 0.7f);

    Vector3 CorrectionVector;
    int HellDamage;
    public bool frozen;
    public bool fired;
    public bool static_color;

    public Vector2 HP_offset;

    Color iceColor = new Color(0, 0.72f, 1, 1);

    GameObject BulletPrefab;
	
	bool damaged;

    public int ID;
    public bool DiscreteMove;

	#region Unity Methods
	
	private void Awake ()
	{
		T = transform;
	}

    void Start()
    {
        Health = MaxHealth;
        if (StatsController.Survival)
        {
            DropChance = 1;
        }
        // After normalising, a direction with almost no x or y part (under 0.1) is replaced by
        // (-1, 1), which is not unit length.
        Direction.Normalize();
        if (Mathf.Abs(Direction.x) < 0.1f || Mathf.Abs(Direction.y) < 0.1f)
        {
            Direction = new Vector2(-1, 1);
        }

        //Выбор произвольного направления для диагонального полёта
        if (MovementType == TrajectoryType.Diagonal)
        {
            int rand = UnityEngine.Random.Range(0, 2);
            if (rand == 0)
                rand = -1;
            // Diagonal ships keep their x part and take a y of +1 or -1 at random; FixedUpdate
            // later flips it at the DiagonalSize bounds.
            Direction.Set(Direction.x, rand);
        }
		
        positionZ = T.position.z;
        tempPosition.z = T.position.z;

        // _target starts at the spawn point; FixedUpdate rewrites its x and y each step, while z
        // keeps the spawn depth.
        _target = new Vector3(T.position.x, T.position.y, T.position.z);
		
		//Destroy enemy's ships that are not show during game
        InvokeRepeating("DestroyEnemy", 3, 2);
        // Checks once a second whether the ship has crossed x = -20, where stealing starts.
        InvokeRepeating("CheckEarthPoint", 0.0f, 1f);

        if (GameController.Mobile)
            Explosion = ObjectStorage.Instance.GetObject("ExplosionM");
        else
            Explosion = ObjectStorage.Instance.GetObject("ExplosionE");
        IceBoom = ObjectStorage.Instance.GetObject("ExplosionA");
		
		//Gets gameObjects that are show near ship during firing
        DamageFire = ObjectStorage.Instance.GetObject("DamageFire");
        damagetext = ObjectStorage.Instance.GetObject("DamageText");
        StealEffect = ObjectStorage.Instance.GetObject("aliensteal");
        FireRing = ObjectStorage.Instance.GetObject("RingEffect");
        GameObject p = ObjectStorage.Instance.GetObject("ShipHP");
        BulletPrefab = ObjectStorage.Instance.GetObject("SimpleBullet");

        //Spawn hp bar under ship
        Vector3 pos = T.position;

        // A zero y offset is treated as unset, so the bar goes 7 units above the ship by default.
        if (HP_offset.y == 0)
        {
            pos.y += 7;
        }
        else { pos.y += HP_offset.y; }
        pos.x += HP_offset.x;
        pos.z -= 2;

        //Hp bar is a child of ship
        GameObject temp = (GameObject)Instantiate(p, pos, Quaternion.identity);
        // Parenting makes the bar follow the ship and hide when the ship is disabled.
        temp.transform.parent = T;
        HPBar = temp.GetComponent<UISprite>();
        InitialSpeed = Speed;
    }

    void WaveDamage()
    {
        // 100 base damage that still gets the random bonus and the critical roll.
        DemageEnemy(T.position, 100);
    }


    //Получить повреждение наносимое юниту
    void DemageEnemy(Vector3 pos, int damage)
    {
        DemageEnemy(pos, damage, true);
    }

    //Индикация здоровья корабля противника
    void DemageEnemy(Vector3 pos, int damage, bool allowCritical)
    {
        if (Health > 0)
        {
            critical = false;
            if (allowCritical)
            {
                // Adds 0 to 9 points, then a 0 to 99 roll at or below critical_chance multiplies
                // by the truncated 2 * bonus_critical; with a total of 45, a bonus_critical of 1.0
                // gives 90, and 1.2 gives int(2.4) = 2 and also 90.
                damage += UnityEngine.Random.Range(0, 10);
                if (UnityEngine.Random.Range(0, 100) <= PlayerController.critical_chance)
                {
                    critical = true;
                    damage *= (int)(2 * PlayerController.bonus_critical);
                }
            }
            // Numbers are shown only on non-mobile builds. showDamage reads critical when it runs,
            // so callers that set critical after this call still get a red number.
            if (!GameController.Mobile)
            {

                //Назначаем количество повреждаемого здоровья
                last_hit = Time.time;
                SumDamage += damage;
                if (!total_damage)
                {
                    total_damage = true;
                    Invoke("showDamage", 0.05f);
                }
            }

            Health -= damage;

            //Шкала здоровья
            float fillAmount = (float)Health / MaxHealth;
            HPBar.fillAmount = fillAmount;

            //Перебирание цвета при изменении здоровья
            if (fillAmount <= 0.66f&&fillAmount>=0.33f)
            HPBar.color = Color.yellow;
            else if(fillAmount<0.33f)
            HPBar.color = Color.red;
            demagelevel++;

            if (Health > 0)
            {
                // The tint grows as health falls: the main channel is 1 - fill and the second is
                // half that, so red main, blue second and fill 0.4 give rgb (0.6, 0, 0.3). If
                // setColor never ran, both indices are 0 and red ends at the half value.
                if (!static_color)
                {
                    //Устанавливаем цветовую индикацию повреждённости корпуса корабля
                    if (main_color == 0)
                    { tempColor.r = 1 - fillAmount; }
                    else if (main_color == 1)
                    { tempColor.g = 1 - fillAmount; }
                    else
                    {
                        tempColor.b = 1 - fillAmount;
                    }
                    if (second_color == 0)
                        tempColor.r = (1 - fillAmount) * 0.5f;
                    else if (second_color == 1)
                        tempColor.g = (1 - fillAmount) * 0.5f;
                    else
                    {
                        tempColor.b = (1 - fillAmount) * 0.5f;
                    }

                    ship_color = tempColor;

                    foreach (GameObject k in ShipParts)
                    {
                        k.renderer.material.color = tempColor;
                    }
                }
            }
            else
            {
                // Runs once, because Health is now at or below zero and the guard above skips
                // every later hit.
                GameController.EnemyKilled++;
                // A kill within ComboTimeout seconds of the previous one extends the combo;
                // LastKill is updated either way.
                if ((Time.time - StatsController.LastKill) <= StatsController.ComboTimeout)
                    StatsController.ComboSequence++;
                StatsController.LastKill = Time.time;

                if (StealInstance != null)
                    StealInstance.SetActive(false);

                HPBar.gameObject.SetActive(false);
                // The ship leaves GameController's list now, but Destroy retires it only one
                // second later.
                GameController.Instance.RemoveEnemy(gameObject);

                //Effects: explosion, effectRing
                GameObject expe = (GameObject)Instantiate(Explosion, T.position, Quaternion.identity);
                GameController.Instance.AddExplosion(expe);
                SoundController.Instance.ExplosionSound();
                GameObject fire = (GameObject)Instantiate(FireRing, T.position, Quaternion.identity);
                fire.GetComponent<Effect>().setScale(75, 2);

                if (GameController.HexagonEnabled)
                {
                    // The hexagon effect takes screen pixels, so the world position is converted
                    // first.
                    Vector3 v = Camera.main.WorldToScreenPoint(T.position);
                    Oscilator.Instance.setCircleScreen(v.x, v.y);
                }
                // Parented to the game screen rather than the ship, so it stays when the ship is
                // disabled.
                GameObject temp = (GameObject)Instantiate(DestructionMin, T.position, DestructionMin.transform.rotation);
                temp.transform.parent = Interface.Instance.GameScreen.transform;
                DropLoot();
                Invoke("Destroy", 1f);
            }
        }
    }

    public void setColor(Color c)
    {
        if (static_color)
            return;
        foreach (GameObject k in ShipParts)
        {
            k.renderer.material.SetColor("_Emission", c);
        }

        // The dominant channel becomes main_color and the larger of the other two becomes
        // second_color; exact ties between top channels fall to the last branch, which makes blue
        // the main channel.
        if (c.r > c.b && c.r > c.g)
        {
           main_color=0; 
            if (c.b > c.g)
            {
                second_color = 2;
            }
            else
                second_color = 1;

        }
        else if (c.g > c.b && c.g > c.r)
        {
           main_color = 1;

            if (c.b > c.r)
            {
                second_color = 2;
            }
            else
                second_color = 0;
        }

        else
        {
           main_color = 2;
            if (c.r > c.g)
            {
                second_color = 0;
            }
            else
                second_color = 1;
        }
    }

    /// <summary>
    /// Every part gets GameController's ice material; UnFreeze swaps NormalMaterial back in.
    /// </summary>
    public void IceColor(Color c)
    {
        foreach (GameObject k in ShipParts)
        {
            k.renderer.material =GameController.Instance.IceMaterial;
        }
    }

    /// <summary>
    /// Plays the death explosion and retires the ship with no delay, without damage, kill counting
    /// or loot.
    /// </summary>
    void Simulate()
    {
        GameObject expe = (GameObject)Instantiate(Explosion, T.position, Quaternion.identity);
        GameController.Instance.AddExplosion(expe);
        SoundController.Instance.ExplosionSound();
        Invoke("Destroy", 0);

        GameObject fire = (GameObject)Instantiate(FireRing, T.position, Quaternion.identity);
        fire.GetComponent<Effect>().setScale(80, 2.5f);
    }

    //Вывод информации о повреждении корабля противника 
    void showDamage()
    {
        // Maps the world position to GUIText viewport coordinates: x = 0 lands at 0.5 and x = 85
        // at 1.0, with y scaled by 1/110; the text then drifts up toward y = 1.2.
        Vector3 pos = new Vector3(T.position.x / 170 + 0.5f, T.position.y / 110 + 0.51f, 0);
        GameObject obj = (GameObject)Instantiate(damagetext, pos, Quaternion.identity);
        obj.guiText.text = SumDamage.ToString();
        obj.GetComponent<SmoothMove>().setTarget(new Vector3(pos.x, 1.2f, 0));
        if (!critical)
            obj.GetComponent<GUIText>().color = colorNormal;
        else
        {
            obj.GetComponent<GUIText>().color = colorCritical;
            obj.GetComponent<GUIText>().fontSize = 30;
        }
        // Clearing the batch lets the next hit schedule a new number.
        SumDamage = 0;
        total_damage = false;
    }

    void showGold(int gold)
    {
        Vector3 pos = new Vector3(T.position.x / 170 + 0.5f, T.position.y / 110 + 0.51f, 0);
        GameObject obj = (GameObject)Instantiate(damagetext, pos, Quaternion.identity);
        obj.guiText.text = gold.ToString();
        obj.GetComponent<SmoothMove>().setTarget(new Vector3(pos.x, 1.2f, 0));
        obj.GetComponent<GUIText>().color = Color.yellow;

    }

    void CheckEarthPoint()
    {
        if (!stealed)
            if (T.position.x <= (-20))
        {
            stealed = true;
            GameObject temp = (GameObject)Instantiate(StealEffect, T.position, StealEffect.transform.localRotation);
            StealInstance = temp;

            if (EarthController.Instance != null)
            {
                float h = Mathf.Abs(T.position.y - EarthController.Instance.getPosition().y);
                // Beam height follows the vertical gap to the planet: a gap of 35 units gives a y
                // scale of 2, and 70 gives 4.
                temp.transform.localScale = new Vector3(temp.transform.localScale.x, 2 * (h / 35), temp.transform.localScale.z);
                temp.transform.parent = T;
                InvokeRepeating("Steal", 0.0f, 0.5f);
            }
        }
    }

    void Steal()
    {
        if (GameController.StopTime)
            return;
        // A ship drains the planet ten times at most, and stops early when it is dead or protected.
        if (steal_count < 10 && StatsController.EarthHP > 0 && !StatsController.isProtected())
        {
            steal_count++;
            StatsController.AttackEarth(2f);
        }
        else
        {
            // Cancelling both timers ends stealing for this ship for good.
            CancelInvoke("Steal");
            CancelInvoke("CheckEarthPoint");
        }
    }

    //Задание траектории полёта корабля
    void FixedUpdate()
    {
        if (GameController.StopTime)
            return;
        // stepPosition is where the ship is and _target where it should go; the last lines ease
        // between the two.
        stepPosition.x = T.position.x;
        stepPosition.y = T.position.y;
        // Each step aims Direction.x further along x; Line and Boss ships change only x.
        float new_x = T.position.x + Direction.x;
        float new_y = T.position.y;
		
        //Различные траектории полёта
        if (MovementType == TrajectoryType.Sin)
        {
            // The wave is driven by the previous target x, which grows by Direction.x each step;
            // for example Modifier 2 adds a y offset between -2 and 2 on top of the current y.
            float y_move = Modifier * Mathf.Sin(_target.x);
            
            //Движется по дискретным координатам 
            if (DiscreteMove)
            {
                y_move = Mathf.Round(y_move);
            }
            new_y += y_move;
          
        }
        else if (MovementType == TrajectoryType.Diagonal)
        {
            //Диагональный полёт
            if (new_y < DiagonalSize[0])
                Direction.Set(Direction.x, 1);
            if (new_y > DiagonalSize[1])
                Direction.Set(Direction.x, -1);
            new_y += DiagonalCooficient * Direction.y;

        }

        _target.x = new_x;
        _target.y = new_y;
         // Lerp clamps its factor to 1. With a 0.02 second step and Speed 1 the factor is 0.4, so
         // the ship covers 40% of the gap; at Speed 2.5 or more it reaches the target each step.
         // Freezing lowers Speed and so slows this easing.
         tempPosition = Vector3.Lerp(stepPosition,_target, Time.deltaTime * Speed * 20);
        T.position =tempPosition;
    }

    public Vector3 getCorrection()
    {
        // Built from the unit vector of the target position, scaled by four times Speed, and
        // returned in a reused field.
        CorrectionVector.x = _target.normalized.x * Speed * 4;
        CorrectionVector.y = _target.normalized.y * Speed * 4;
        return CorrectionVector;
    }

	//Повреждение корабля
    void OnTriggerEnter(Collider col)
    {
        if (col.tag == "bullet")
        {
            // Outside rage mode, a bullet deals Damage times bonus_attack and is disabled unless
            // it is a flash bullet; in rage mode it deals missilePower and stays active.
            if (!StatsController.RageMode)
            {
                DemageEnemy(col.transform.position, (int)(StatsController.Instance.Damage * PlayerController.bonus_attack));
                if (col.GetComponent<Bullet>().Type != Bullet.BulletType.flash)
                {
                    col.gameObject.SetActive(false);
                }
            }
            else
                DemageEnemy(col.transform.position, StatsController.missilePower);
        }
        else if (col.tag == "turrel")
        {
            // Turret shots carry their own damage and skip the random bonus and the critical roll.
            int damage = col.GetComponent<Bullet>().getDamage();
            DemageEnemy(col.transform.position, damage,false);
            col.gameObject.SetActive(false);
        }

        else if (col.tag == "bomb")
        {
            Missile proj = col.GetComponent<Missile>();
           
            if (proj.TypeOfMissile == MissileType.player)
            {
                // MaxHealth damage plus the random bonus exceeds any health up to MaxHealth, so
                // this kills outright; critical is set afterwards and still colours the pending
                // number.
                DemageEnemy(col.transform.position, MaxHealth);
                critical = true;
                Destroy(col.gameObject);
                if (PlayerController.missile_massive)
                {
                    GameController.Instance.WaveDamage(T.position, 40);
                }
            }
        }
        else if (col.tag=="player")
        {
            // Ramming hurts the ship only while the player's shield is on.
            if (PlayerController.Instance.ShieldEnabled)
            {
                DemageEnemy(col.transform.position, 50);
            }
        }
        else if (col.tag == "trash")
        {
            Asteroid asteroid = col.gameObject.GetComponent<Asteroid>();
            if (asteroid != null)
            {
                if (asteroid.isIce())
                {
                    // Ice asteroids set Speed to 0.5 on every touch without saving InitialSpeed;
                    // the freeze, the kill and the ice blast happen only if the ship was not
                    // already frozen.
                    Speed = 0.5f;
                    if (!frozen)
                    {
                        frozen = true;
                        IceColor(iceColor);
                        DemageEnemy(col.transform.position, MaxHealth);
                        IceExplosion(col.transform.position);
                    }
                }
                else if (asteroid.isFire())
                {
                    DemageEnemy(col.transform.position, MaxHealth);
                }
                else if (asteroid.isAgressive())
                {
                    DemageEnemy(col.transform.position, MaxHealth);
                    critical = true;
                }
            }
        }
    }

    void OnTriggerStay(Collider col)
    {
        // Runs every physics step inside a zone, so freeze_time keeps refreshing and HellDamage
        // stays current for the running burn.
        if (col.tag=="freeze")
        {
            Freeze();
        }
        else if (col.tag == "hell")
        {
            HellDamage = (int)col.GetComponent<IceZone>().getDamage();
            FireUp();
        }
    }

    void OnTriggerExit(Collider col)
    {
        if (col.tag == "freeze")
        {
            // UnFreeze thaws only if no Freeze call came in the last 0.4 seconds; leaving at 10.0
            // thaws at 10.5, but a stay at 10.3 moves freeze_time and keeps the ship frozen.
            Invoke("UnFreeze", 0.5f);
        }
    }

    void FireDamage()
    {
        DemageEnemy(T.position, HellDamage, false);
    }

    public void FireUp()
    {
        if (!fired)
        {
            fired = true;
            // The burn starts at once and deals damage every second until Destroy cancels it;
            // fired stops a second repeat.
            InvokeRepeating("FireDamage", 0, 1);
        }

    }

    public void Freeze()
    {
        // freeze_time is refreshed on every call; speed is saved and lowered only on the first.
        freeze_time = Time.time;
        if (!frozen)
        {
            InitialSpeed = Speed;
            Speed = 0.8f;
            frozen = true;
            freeze_time = Time.time;
            IceColor(iceColor);
        }
    }

    public void UnFreeze()
    {
        if ((Time.time - freeze_time) >= 0.4f)
        {
            frozen = false;
            Speed = InitialSpeed;

            foreach (GameObject k in ShipParts)
            {
                k.renderer.material = NormalMaterial;
            }
        }
    }

    void IceExplosion(Vector3 pos)
    {
        GameObject obj = (GameObject)Instantiate(IceBoom, T.position, Quaternion.identity);
        GameController.Instance.AddExplosion(obj);
        SoundController.Instance.ExplosionSound();

        GameObject fire = (GameObject)Instantiate(FireRing, T.position, Quaternion.identity);
        fire.GetComponent<Effect>().setScale(75, 2);
        if (GameController.HexagonEnabled)
        {
            Vector3 v = Camera.main.WorldToScreenPoint(pos);
            Oscilator.Instance.setCircleScreen(v.x, v.y);
        }
    }

	#endregion
    void DropLoot()
    {
        string type = string.Empty;

        // The first roll, at DropChance percent, gives a pickup: a value of 0..3 picks energy up
        // to 1, rage up to 2 and health above that, and survival mode rolls 0..2, so it never
        // picks health. Failing that, a 25% roll gives a crystal, or a diamond in Miner mode.
        if ((UnityEngine.Random.value * 100) <= DropChance)
        {
            float chance = UnityEngine.Random.value * 3;
            if (StatsController.Survival)
            {
                chance = UnityEngine.Random.value * 2;
            }
            if (chance <= 1)
            {
                type = "Item_energy";
            }
            else if (chance <= 2)
            {
                type = "Item_rage";
            }
            else if (chance <= 3)
            {
                type = "Item_hp";
            }
        }
        else if (UnityEngine.Random.value < 0.25f)
        {
            if (StatsController.ShipMode != ShipType.Miner)
            {
                if (Application.isMobilePlatform)
                {
                    type = "GreenCrystalM";
                }
                else
                {
                    type = "GreenCrystal";
                }
            }
            else
            {
                type = "Diamond";
            }
        }

        // An empty type means nothing dropped.
        if (type != string.Empty)
        {
            GameObject loot = ObjectStorage.Instance.GetObject(type);
            Vector3 pos = new Vector3(T.position.x, T.position.y, T.position.z);
            GameObject temp = (GameObject)Instantiate(loot, pos, loot.transform.localRotation);
            temp.transform.parent = Interface.Instance.GameScreen.transform;
        }
    }
	
	//Уничтожает корабли от которых не получается уйти 
    void DestroyEnemy()
    {
        // Ships that drift to x = -100 are removed and retired without counting a kill.
        if (T.position.x <= -100)
        {
            GameController.Instance.RemoveEnemy(gameObject);
            gameObject.SetActive(false);
            Destroy();
        }
    }

    void Destroy()
    {
        // Cancels the repeating timers started by Start, CheckEarthPoint and FireUp before handing
        // the object to ObjectStorage.
        gameObject.SetActive(false);
        CancelInvoke("Steal");
        CancelInvoke("CheckEarthPoint");
        CancelInvoke("FireDamage");
        CancelInvoke("DestroyEnemy");
        ObjectStorage.Instance.AddTrash(gameObject);
    }
}
