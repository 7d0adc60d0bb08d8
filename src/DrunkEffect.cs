/*
 * Sways the object about its z axis by 0.01 degrees per physics step, reversing direction once the
 * accumulated angle passes plus or minus power.
 */
using UnityEngine;


public class DrunkEffect : MonoBehaviour {
	private Transform T;
	private float angle;
	private int direction = +1;
	public float power = 2f;


	void Start () {
		T = transform;
	}
	
	void Update () {

	}

	void FixedUpdate(){
		angle += direction*0.01f;
		T.Rotate(0, 0, 0.01f*direction);
		if(angle > power) direction = -1;
		if(angle < -power) direction = 1;
	}
	
	 
}
