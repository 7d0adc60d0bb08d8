/*
 * Blasts apart the colliders under Fragments on start: each rigidbody gets a random 1500 to 3000
 * explosion force from its own position plus Offset, within Range.
 */
using UnityEngine;

public class Explosion : MonoBehaviour 
{
    public GameObject Fragments;
    Collider[] MeshList;
    public float Range=100;
    Color part_color;
    bool apply_color;
    public Vector3 Offset;
	// Use this for initialization
	void Start () 
	{
        MeshList = Fragments.transform.GetComponentsInChildren<Collider>();
        Boom();
	}
	
    public void Boom()
    {
        foreach (Collider part in MeshList)
        {
            part.rigidbody.AddExplosionForce(Random.Range(1500f, 3000f), part.transform.position+Offset, Range,0);
        }
    }
}
