using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Builds the hexagon matrix behind the play field from the current planet's hexagon prefab and
/// tints it. Instance is set in Awake.
/// </summary>
public class Generator : MonoBehaviour {

	public static Generator Instance;
	public int Columns = 18;
	public int Rows = 11;
	public float CellSize = 10f;

	GameObject Particle;
	Color MatrixColor = Color.white;
	List<GameObject> Matrix = new List<GameObject>();

	void Awake () {
		Instance = this;
	}

	public List<GameObject> Hexagons {
		get { return Matrix; }
	}

	public void setParticleObject(GameObject prefab){
		Particle = prefab;
	}

	/// <summary>
	/// Rebuilds the matrix from the hexagon prefab: odd rows are shifted by half a cell, as
	/// hexagons pack. Each cell keeps the prefab's Hexagon ID.
	/// </summary>
	public void Reload(){
		foreach(GameObject cell in Matrix){
			if(cell != null){
				Destroy(cell);
			}
		}
		Matrix.Clear();
		if(Particle == null){
			return;
		}
		float left = -(Columns - 1) * CellSize / 2f;
		float bottom = -(Rows - 1) * CellSize * 0.866f / 2f;
		for(int row = 0; row < Rows; row++){
			for(int col = 0; col < Columns; col++){
				float x = left + col * CellSize + (row % 2) * CellSize / 2f;
				float y = bottom + row * CellSize * 0.866f;
				GameObject cell = (GameObject)Instantiate(Particle, new Vector3(x, y, transform.position.z), Particle.transform.rotation);
				cell.transform.parent = transform;
				cell.SetActive(true);
				Matrix.Add(cell);
			}
		}
	}

	public int getParticleId(){
		if(Particle == null){
			return -1;
		}
		return Particle.GetComponent<Hexagon>().ID;
	}

	/// <summary>The matrix's own colour: SetColor with it undoes a passing tint such as rage.</summary>
	public void ResetColor(Color c){
		MatrixColor = c;
		SetColor(c);
	}

	public void SetColor(Color c){
		foreach(GameObject cell in Matrix){
			if(cell != null && cell.renderer != null){
				cell.renderer.material.SetColor("_TintColor", c);
			}
		}
	}

	public Color GetMatrixColor(){
		return MatrixColor;
	}
}
