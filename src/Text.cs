/*
 * After time_destroy seconds, either destroys its object or, when destroy_later is set,
 * deactivates it and hands it to ObjectStorage as trash.
 */
using UnityEngine;

public class Text : MonoBehaviour {

	public bool destroy_later;
	public float time_destroy;
	void Start () {
		Invoke("Hide",time_destroy);	
	}
	
	void Hide()
	{
		if(destroy_later == false)
			Destroy();
		else
		{
			gameObject.SetActive(false);
			ObjectStorage.Instance.AddTrash(gameObject);
		}
	}
	void Destroy()
	{
		Destroy(gameObject);
	}
}
