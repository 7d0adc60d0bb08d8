/*
 * Slides the object's x and y from its start position toward a target given to setTarget, adding
 * speed times 0.1 to the interpolation fraction on each fixed step.
 */
using UnityEngine;

public class SmoothMove : MonoBehaviour
{
	
	Vector3 target;
	bool hasTarget = false;
	Vector3 startPosition;
	Vector3 moveVector = new Vector3();
	float smooth = 0;
	public float speed = 1.0f;
	
	float smoothSpeed = 0.0f;
	
	//for faster access
	Transform T;
	
	void Awake ()
	{
		T   = this.transform;
	}
	void Start()
	{
		startPosition = T.position;
		smoothSpeed = speed * 0.1f;
	}
	void FixedUpdate()
	{			
		// startPosition is captured once in Start, so every new target is approached from there
		// rather than from the current position. With speed 1 the move ends after about ten steps,
		// and z stays 0 from moveVector.
		if(hasTarget && smooth <= 1)
		{
			smooth += smoothSpeed;
			moveVector.x = Mathf.Lerp(startPosition.x, target.x, smooth);
			moveVector.y = Mathf.Lerp(startPosition.y, target.y, smooth);
			T.position = moveVector;
		}
	}
	
	public void  setTarget(Vector3 t) 
	{
		target = t;
		hasTarget = true;
		smooth = 0;
	}

	public void setSpeed(float s)
	{
		speed = s;
		smoothSpeed = s * 0.1f;
	}
}
