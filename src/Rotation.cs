/*
 * Spins its object each physics step by RotationSpeed times RotationAngle, in degrees per axis.
 */
using UnityEngine;

public class Rotation : MonoBehaviour {
	
	public Vector3 RotationAngle;
	public float RotationSpeed;

	private Transform T;
	void Awake()
	{
		T = transform;
	}
	void FixedUpdate () {
		T.Rotate(RotationSpeed*RotationAngle);
	}
}
