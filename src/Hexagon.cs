using UnityEngine;

/// <summary>
/// One cell of the hexagon matrix. ID names the planet's hexagon kind; GameController keeps each
/// kind's starting tint under it.
/// </summary>
public class Hexagon : MonoBehaviour {
	public int ID;
}
