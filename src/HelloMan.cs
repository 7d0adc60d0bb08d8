/*
 * Each enable snaps the object to y -80, moves it up to -31, then two seconds later back down, and
 * deactivates it two seconds after that.
 */
using UnityEngine;

public class HelloMan : MonoBehaviour {


	// Use this for initialization
	void Start () {
	
	}
	


	void OnEnable() {
		
		transform.position = new Vector3 (0, -80, transform.position.z);

		transform.positionTo (1.0f, new Vector3 (0, -31, transform.position.z),false);
		// Invoke finds methods by name, so renaming MoveDown or Hide breaks this chain.
		Invoke ("MoveDown", 2.0f);
	} 


	void MoveDown()
	{
		transform.positionTo (1.0f, new Vector3 (0, -80, transform.position.z),false);

		Invoke ("Hide", 2.0f);
	}

	void Hide() 
	{
		gameObject.SetActive (false);
	}

	void Update () {
	
	}
}
