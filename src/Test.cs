/*
 * Casts a ray from the main camera when an Android touch begins or the left mouse button is
 * pressed. It spawns the Explosion prefab at the point hit and pushes every object tagged "trash"
 * away with a random force. The tagged objects are collected once in Start, so objects tagged
 * later are not pushed.
 */
using UnityEngine;

public class Test : MonoBehaviour {

	private GameObject[] ObjectArray;
	
	private Vector3 explosionPosition;
	public GameObject Explosion;
	
	// Use this for initialization
	void Start () {
	
		ObjectArray = GameObject.FindGameObjectsWithTag("trash");
	}
	
	// Update is called once per frame
	void Update () {
		if(Application.platform == RuntimePlatform.Android && Input.touchCount>0)
		{
			Touch touch = Input.GetTouch(0);
			if( touch.phase == TouchPhase.Began)
			{
				explosionPosition = getWorldPoint(touch.position);	
				Boom(explosionPosition);
			}
		}
		if(Input.GetMouseButtonDown(0))
		{
			explosionPosition = getWorldPoint(Input.mousePosition);
			Boom(explosionPosition);
		}
	}
	private Vector3 getWorldPoint(Vector3 touchPosition)
	{
		Ray ray1 = Camera.main.ScreenPointToRay(touchPosition);
		RaycastHit hit1;
		// A miss within 100 units returns the world origin, so the explosion then appears at
		// (0,0,0).
		if(Physics.Raycast(ray1,out hit1,100f))
		{
			return hit1.point;
		}
		return Vector3.zero;
	}
	
	private void Boom(Vector3 position)
	{
		Instantiate(this.Explosion,position,Quaternion.identity);
		
		foreach(GameObject g in ObjectArray)
		{
			g.rigidbody.AddExplosionForce(Random.Range(1000f,2000f),position,100f,0.0f);
		}
	}
}
