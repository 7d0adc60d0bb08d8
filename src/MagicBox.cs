/*
 * While the pointer is over the box, each left-button press spawns a RedCrystal 30 units above it,
 * offset randomly by -30 to 10 in x and 0 to 10 in z.
 */
using UnityEngine;

public class MagicBox : MonoBehaviour {

	public GameObject RedCrystal;

	void Start () {
	
	}
	
	void Update () {
	
	}

	void OnMouseOver(){
		Vector3 lift = transform.position;
		float randomX = Random.Range(-30f,10f);
		float randomZ = Random.Range(0f,10f);
		lift.y += 30;
		lift.z += randomZ;
		lift.x += randomX;
		if(Input.GetMouseButtonDown(0))	Instantiate(RedCrystal, lift, Quaternion.identity);
	}

}
