/*
 * Deactivates its object time_destroy seconds after Start and hands it to the ObjectStorage trash.
 */
using UnityEngine;

public class Sound : MonoBehaviour
{
	public int time_destroy;
	// Use this for initialization
	void Start ()
	{
		Invoke("Hide",time_destroy);
	}

	void Hide()
	{
		Destroy();
	}
	void Destroy()
	{
		gameObject.SetActive(false);
		ObjectStorage.Instance.AddTrash(gameObject);
	}
}
