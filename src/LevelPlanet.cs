/*
 * Holds a planet's three sublevel buttons and sets each one's state through LevelButton:
 * OpenSublevel uses state 0, CompleteLevel uses 1 and MakeCurrent uses 2. Numbers 1 to 3 map to
 * array slots 0 to 2, and other numbers are ignored. Each also calls MenuObject.Restore to drop
 * any leftover hover scaling.
 */
using UnityEngine;

public class LevelPlanet : MonoBehaviour {

	public Material default_material;
	public Material closed_material;

	public GameObject[] Sublevels = new GameObject[3];


	void Start () {
	}

	void Update () {
	
	}

	public void OpenSublevel(int number){
		if(number>0 && number <=3){
			GameObject Sublevel = Sublevels[number-1];
			// setStatus(0) turns the collider back off, so an open sublevel ends with its collider
			// disabled.
			Sublevel.collider.enabled =  true;
			Sublevel.GetComponent<LevelButton>().setStatus(0);
			Sublevel.GetComponent<MenuObject>().Restore();
		}
		
	}

	public void CompleteLevel(int number){
		if(number >0 && number <=3){
			GameObject Sublevel = Sublevels[number-1];
			Sublevel.collider.enabled =  true;
			Sublevel.GetComponent<LevelButton>().setStatus(1);
			Sublevel.GetComponent<MenuObject>().Restore();
		}
		
	}

	public GameObject SetBossPlay(){
		GameObject PlayLabelPrefab = ObjectStorage.Instance.GetObject("Play");
		// The boss label sits 20 units above the middle sublevel and is parented to the planet;
		// the caller must set up its MenuObject.
		Vector3 pos = Sublevels[1].transform.position;
		pos.y += 20;
		GameObject PlayLabel = (GameObject)Instantiate(PlayLabelPrefab, pos, Quaternion.identity);
		PlayLabel.transform.parent = transform;
		return PlayLabel;
	}
	
	public void MakeCurrent(int number){
		if(number >0 && number <=3){
			GameObject Sublevel = Sublevels[number-1];
			Sublevel.collider.enabled =  true;
			Sublevel.GetComponent<LevelButton>().setStatus(2);
			Sublevel.GetComponent<MenuObject>().Restore();
		}
	}
}
