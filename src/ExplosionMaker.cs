using UnityEngine;

public class ExplosionMaker : MonoBehaviour 
{
    public bool TestExplosion=false;
	// Use this for initialization
	void Start () 
	{
	
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}

    void OnMouseEnter() 
    {
        // Unless TestExplosion is set, the explosion is locked first; the call order sets up the
        // exploder before Explode.
        GameController.Instance.LockExplosion(!TestExplosion);
        GameController.Instance.MoveExploder(transform.position);
        GameController.Instance.Crack(gameObject);
        GameController.Instance.Explode();
    }
}
