/*
 * Moves a homing projectile each physics step and ends it with an explosion. Start fixes the aim
 * by type: player missiles chase the live Target, while boss and mine missiles aim at a point
 * taken from Target at launch, and each type schedules its own timed end. FixedUpdate blends the
 * launch Direction into that aim, moves and rotates through iTween, and asks GameController for a
 * new target or self-destructs when the target is gone. For the boss and mine types, SetTarget
 * must run before Start, because Start reads Target's position.
 */
using UnityEngine;

public class Missile : MonoBehaviour
{

    public float Speed = 10.0f;
    private Vector3 _target;
    private float _creationTime;
    private float _acceleration;
    public MissileType TypeOfMissile;
    public float Damage = 10.0f;
    private GameObject Target;
    private Vector3 Direction;
    private Vector3 StaticTarget;
    private float rotation;
    private GameObject Explosion;
    public int ExplosionType;
    private Transform T;
    Vector3 Angle = Vector3.zero;
    Vector3 Angle2 = Vector3.zero;
    Quaternion RotationAngle = Quaternion.identity;


    void Awake()
    {
        T = transform;
    }

    void Start()
    {
        _creationTime = Time.time;


        if (TypeOfMissile == MissileType.player)
        {
            _target = new Vector3(T.position.x, T.position.y, 0.0f);
            Invoke("AutoDestroy", 6.0f);
        }
        else if (TypeOfMissile == MissileType.boss)
        {
            _target = new Vector3(T.position.x, T.position.y, 0.0f);
            // Doubling the whole position vector doubles its distance from the world origin, so a
            // target at (10,5) gives an aim point of (20,10).
            StaticTarget = new Vector3(Target.transform.position.x, Target.transform.position.y, 0.0f) * 2.0f;
            Invoke("AutoDestroy", 3.0f);
        }

        if (TypeOfMissile == MissileType.mine)
        {
            _target = new Vector3(T.position.x, T.position.y, 0.0f);
            StaticTarget = new Vector3(Target.transform.position.x, Target.transform.position.y, 0.0f);
            Invoke("Detonate", 2.0f);
        }

        if (ExplosionType == 0)
        {
            Explosion = ObjectStorage.Instance.GetObject("ExplosionM");
        }
        else if (ExplosionType == 1)
        {
            Explosion = ObjectStorage.Instance.GetObject("EnergyExplosion");
        }

        // Every 3 seconds DestroyMissile checks the missile and removes it once it has fallen
        // below y -60.
        InvokeRepeating("DestroyMissile", 3.0f, 3.0f);

    }

    void Detonate()
    {
        AutoDestroy();


        GameObject temp = (GameObject)Instantiate(Explosion, T.position, Quaternion.identity);
        float size = 35.0f;

        // Type 0 gets the larger visual scale but the smaller damage radius, 35 units against 50.
        if (ExplosionType == 0)
        {
            temp.transform.localScale = new Vector3(6, 6, 6);
            size = 35.0f;
        }
        else
        {
            temp.transform.localScale = new Vector3(1, 1, 1);
            size = 50.0f;
        }

        GameController.Instance.AddExplosion(temp);

        if (Vector2.Distance(PlayerController.Instance.GetPosition(), T.position) <= size)
        {
            PlayerController.Instance.DamageShip();
        }
    }

    public void SetTarget(GameObject target)
    {
        Target = target;
    }

    public void SetDirection(Vector3 dir)
    {
        Direction = dir;
    }

    void FixedUpdate()
    {
        // _acceleration is the number of seconds since launch; it is later scaled by 0.7 and added
        // to Speed.
        _acceleration = Time.time - _creationTime;

        if (Target != null && Target.activeInHierarchy)
        {
            Vector2 blended;
            Vector3 direction;
            Vector3 _move;

            if (TypeOfMissile == MissileType.boss || TypeOfMissile == MissileType.mine)
            {
                _move = new Vector2(StaticTarget.x - T.position.x, StaticTarget.y - T.position.y);
            }
            else
            {
                _move = new Vector2(Target.transform.position.x - T.position.x, Target.transform.position.y - T.position.y);

            }

            if (Time.time - _creationTime > 0.2f)
            {
                if (TypeOfMissile == MissileType.player)
                {
                    direction = Target.transform.position;
                }
                else
                {
                    direction = StaticTarget;
                }
            }
            else
            {
                blended = Direction;
                direction = Direction;
            }

            // time reaches 1 after a third of a second. Until then the missile heads for the blend
            // doubled, and afterwards for the aim point itself. At 0.1 s, time is 0.3, so blended
            // is 70% Direction and 30% _move.
            float time = (Time.time - _creationTime) * 3;
            blended = Vector3.Lerp(Direction, _move, time);

            if (time > 1)
            {
                time = 1.0f;
                if (TypeOfMissile == MissileType.player)
                {
                    direction = Target.transform.position;
                }
                else
                {
                    direction = StaticTarget;
                }
            }
            else
            {
                direction = blended * 2.0f;
            }


            // Vector2.Angle only returns 0 to 180, so the sign of blended.y turns it into a signed
            // z heading.
            float heading = Vector2.Angle(Vector2.right, blended);
            if (blended.y < 0)
                heading = -heading;

            _acceleration = _acceleration * 0.7f;
            if (TypeOfMissile == MissileType.player)
            {
                // Player missiles speed up over time: at 2 s with Speed 10, _acceleration is 1.4
                // and the tween time is 1/11.4.
                iTween.MoveUpdate(gameObject, direction, 1.0f / (Speed + _acceleration));
            }
            else
            {
                iTween.MoveUpdate(gameObject, direction, (1.0f / Speed) * 0.9f);
            }


            // Mines spin 2 degrees further each step instead of facing their heading.
            rotation += 2f;

            Angle.z = heading;
            Angle2.z = rotation;

            if(TypeOfMissile!=MissileType.mine)
                iTween.RotateUpdate(gameObject, Angle, 0);
            else
                iTween.RotateUpdate(gameObject, Angle2, 0);
        }
        else
        {
            // With no live target, a new one is requested near the player's position; if none is
            // active, the missile explodes.
            GameObject NewTarget = GameController.Instance.GetTarget(PlayerController.Instance.GetPosition());

            if (NewTarget != null && NewTarget.activeInHierarchy)
            {
                Target = NewTarget;
            }
            else
            {
                AutoDestroy();
            }
        }

    }

    void DestroyMissile()
    {
        if (T.position.y < -60)
        {
            gameObject.SetActive(false);
            Destroy(gameObject);
        }
    }

    void AutoDestroy()
    {
        gameObject.SetActive(false);
        Destroy(gameObject);
        // T.position can still be read here because Unity destroys the object only at the end of
        // the frame.
        GameObject temp = (GameObject)Instantiate(Explosion, T.position, Quaternion.identity);
        GameController.Instance.AddExplosion(temp);

        if (GameController.HexagonEnabled)
        {
            Vector3 screenPos = Camera.main.WorldToScreenPoint(T.position);
            Oscilator.Instance.setCircleScreen(screenPos.x, screenPos.y);
        }
    }

    void Boom(Transform parent)
    {
        GameObject temp = (GameObject)Instantiate(Explosion, T.position, Quaternion.identity);
        GameController.Instance.AddExplosion(temp);


        if (parent != null && temp != null)
        {
            temp.transform.parent = parent;
        }

        // Spawns an explosion, attached to parent when one is given, and passes Damage to
        // StatsController.AttackEarth.
        StatsController.AttackEarth(Damage);

        gameObject.SetActive(false);
        Destroy(gameObject, 5.0f);
    }
}
