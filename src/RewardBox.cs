using UnityEngine;

/// <summary>
/// Clickable reward slot that passes its ID to Interface.PressReward when clicked.
/// </summary>
public class RewardBox : MonoBehaviour {

	public int ID;

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
	}

	void OnMouseDown()
	{
		Interface.Instance.PressReward(ID);
	}

}
