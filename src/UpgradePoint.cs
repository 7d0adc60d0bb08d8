using UnityEngine;

/// <summary>
/// One upgrade-level marker; Fill shows the full sprite and Clean hides it.
/// </summary>
public class UpgradePoint : MonoBehaviour {

	public GameObject EmptySprite;
	public GameObject FullSprite;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	public void Fill()
	{
			// EmptySprite is never changed, so it stays visible under the full one.
			FullSprite.SetActive(true);
	}
	
	
		public void Clean()
	{
			FullSprite.SetActive(false);
	}
}
