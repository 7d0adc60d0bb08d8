/*
 * Pairs a wave's StartSpawn and Acceleration values, set together by the constructor.
 */
using UnityEngine;

internal class Wave
{
	public Wave(float s, float a)
	{
		this.StartSpawn = s;
		this.Acceleration = a;
	}

	public float StartSpawn;

	public float Acceleration;
}
