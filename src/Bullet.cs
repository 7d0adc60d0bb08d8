/*
 * Moves a projectile from where it starts toward a set target, one step per physics tick, adding a
 * sideways sine or cosine wobble for energy and flash bullets. After five seconds the object is
 * deactivated.
 */
using UnityEngine;

public class Bullet : MonoBehaviour
{

	public enum BulletType
	{
		energy,
		fire,
		freeze,
		laser,
		missile,
	    flash
	};

    private Vector3 _target;
    private float distance;
    private float Speed = 2;
    private Vector3 startPosition;
    public BulletType Type;
    private float range;
    private int level;
    private int Damage;
    private int number;
    private Transform T;
    public int reflection_count = 0;
    private Vector3 tempPosition = new Vector3();

    void Awake()
    {
        T = transform;
        // This picks sine or cosine for the wobble at random; SetNumber can override it.
        if (Random.value > 0.5)
        {
            number = 1;
        }
        else
        {
            number = 0;
        }
    }


	void Start ()
    {                
        Invoke("DestroyBullet", 5);
        startPosition = T.position;
        if (Type == BulletType.missile)
        {
            Speed = 1.5f;
        }
        
	}
	
    void FixedUpdate()
    {

			// Only x and y are set, so z stays 0.
			tempPosition.x = Mathf.Lerp(startPosition.x, _target.x, distance);
			tempPosition.y = Mathf.Lerp(startPosition.y, _target.y, distance);
			float n=0;
		    float k=0;
			if (Type==BulletType.energy){
				// Energy bullets wobble across whichever target coordinate has the larger absolute
				// value.
				if(Mathf.Abs(_target.x)>Mathf.Abs(_target.y)){
					if(number==0){
						n=Mathf.Sin(tempPosition.x*0.5f)*3;}
					else{
						n= Mathf.Cos(tempPosition.x*0.5f)*3;}
					tempPosition.y+=n;}
				else{
					if(number==0){
						k=Mathf.Sin(tempPosition.y*0.5f)*5;}
					else{
						k=Mathf.Cos(tempPosition.y*0.5f)*5;}
					tempPosition.x+=k;}}
				if (Type==BulletType.flash){
					if(number==0){
						// This wobble is scaled by distance, so it grows along the path.
						n=Mathf.Sin(tempPosition.x*0.5f)*20*distance;}
					else{
						n= Mathf.Cos(tempPosition.x*0.5f)*20*distance;}
					tempPosition.y+=n;
				}
				// Lerp clamps to 1, so at speed 2 (0.02 per tick) the bullet reaches the target
				// after 50 ticks and stays there.
				distance += Speed * 0.01f;
				T.position = tempPosition;
		
		
    }

    public void SetNumber(int c)
    {
        number = c;
    }

    public void setTarget(Vector3 v) {
		_target = v;
	}

	public void setDamage(int damage) {
		Damage = damage;
	}

	public int getDamage()
	{
		return Damage;
	}

    public void SetLevel(int l)
    {
        level = l;
    }

    public int GetLevel()
    {
        return level;
    }

    public void setRange(float r)
    {
        range = r;
    }

    void DestroyBullet()
    {
        gameObject.SetActive(false);
    }
}
