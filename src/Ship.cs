/*
 * Ship model behaviour that answers the EnableShield and Explode messages. The shield starts
 * hidden and is scaled to ShieldRadius when shown, and Explode spawns Destruction under the game
 * screen.
 */
using UnityEngine;

public class Ship : MonoBehaviour {
	
	public GameObject Shield;
	public GameObject Destruction;
	public float ShieldRadius = 2.5f;
	
	void Start () {
		Shield.SetActive(false);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public void EnableShield (bool value)
	{
		if (value)
		{
			Shield.transform.localScale = new Vector3(ShieldRadius,ShieldRadius,ShieldRadius);
		}
		Shield.SetActive(value);
	}
	
	public void Explode()
	{
		if (Destruction != null)
		{
			GameObject temp = (GameObject)Instantiate(Destruction,transform.position,Destruction.transform.rotation);
			temp.transform.parent = Interface.Instance.GameScreen.transform;
		}
	}
}
