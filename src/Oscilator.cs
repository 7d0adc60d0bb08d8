using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Runs waves through the hexagon matrix: each wave is a ring that spreads from a screen point and
/// lifts the cells it passes by up to Deep. Instance is set in Awake.
/// </summary>
public class Oscilator : MonoBehaviour {

	public static Oscilator Instance;
	public int Deep = -500;
	public bool RandomMode = false;
	public bool ReverseCircles = false;
	public int RandomChance = 4;
	public float WaveSpeed = 0.8f;
	public float waveRange = 5f;
	public bool isEnergyLoss = true;
	/// <summary>World units a wave spreads in one second at WaveSpeed 1.</summary>
	public float SpreadSpeed = 100f;
	public float MaxRadius = 200f;

	class Ring {
		public Vector2 center;
		public float radius;
		public float power = 1f;
	}

	List<Ring> Waves = new List<Ring>();
	bool running;

	void Awake () {
		Instance = this;
	}

	public void Run(){
		running = true;
		InvokeRepeating("RandomWave", 1f, 1f);
	}

	public void Stop(){
		running = false;
		CancelInvoke("RandomWave");
		Waves.Clear();
		Shape();
	}

	/// <summary>Starts a wave from a screen point; with ReverseCircles it runs inward instead.</summary>
	public void setCircleScreen(float x, float y){
		if(!running || Camera.main == null){
			return;
		}
		Vector3 p = Camera.main.ScreenToWorldPoint(new Vector3(x, y, 0f));
		Ring w = new Ring();
		w.center = new Vector2(p.x, p.y);
		w.radius = ReverseCircles ? MaxRadius : 0f;
		Waves.Add(w);
	}

	/// <summary>In RandomMode a wave starts from a random point with RandomChance percent a second.</summary>
	void RandomWave(){
		if(RandomMode && Random.Range(0, 100) < RandomChance){
			setCircleScreen(Random.Range(0f, Screen.width), Random.Range(0f, Screen.height));
		}
	}

	void Update () {
		if(!running){
			return;
		}
		float step = SpreadSpeed * WaveSpeed * Time.deltaTime;
		for(int i = Waves.Count - 1; i >= 0; i--){
			Ring w = Waves[i];
			w.radius += ReverseCircles ? -step : step;
			if(isEnergyLoss){
				w.power = Mathf.Clamp01(1f - Mathf.Abs(w.radius - (ReverseCircles ? MaxRadius : 0f)) / MaxRadius);
			}
			if(w.radius < 0f || w.radius > MaxRadius || w.power <= 0f){
				Waves.RemoveAt(i);
			}
		}
		Shape();
	}

	/// <summary>Each cell rises by Deep (in hundredths) times the strongest ring within waveRange of it.</summary>
	void Shape(){
		if(Generator.Instance == null){
			return;
		}
		foreach(GameObject cell in Generator.Instance.Hexagons){
			if(cell == null){
				continue;
			}
			Vector3 pos = cell.transform.localPosition;
			float lift = 0f;
			foreach(Ring w in Waves){
				float d = Mathf.Abs(Vector2.Distance(w.center, cell.transform.position) - w.radius);
				if(d < waveRange){
					lift = Mathf.Lerp(lift, 1f, w.power * (1f - d / waveRange));
				}
			}
			pos.z = lift * Deep / 100f;
			cell.transform.localPosition = pos;
		}
	}
}
