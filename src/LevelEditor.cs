/*
 * Inspector-set values for one level's timing, spawning, hex waves and planet health, held here
 * for other components to read; Start only supplies default ship types.
 */
using UnityEngine;
using System.Collections.Generic;

public class LevelEditor : MonoBehaviour {

	public int LevelTime = 100;
	public float SpawnMaxTime = 3.0f;
	public float SpawnAcceleration = 0.1f;
	public float AsteroidSpawnTime = 4.0f;
	public int WaveNumber = 3;
	public int GroupSpawn = 10;
	public int PlanetHealth = 100;

	public bool HexRandomWave = false;
	public bool HexReverseWaves = false;
	public int HexWaveHeight = -500;
	public int HexRandomChance = 4;

	public ParticleSystem Stars;

	public float[] SubLevelsStartSpawn = new float[3];
	public int[] LevelWaves = new int[3];

    public List<int> ShipTypes;

	// Use this for initialization
	void Start () {
        // An empty list from the inspector gets ship types 1, 2 and 3.
        if (ShipTypes.Count == 0)
        {
            ShipTypes.Add(1); ShipTypes.Add(2); ShipTypes.Add(3);
        }
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
