using UnityEngine;

/// <summary>
/// Display card for a reward; setText does nothing when no label is assigned.
/// </summary>
public class RewardCard : MonoBehaviour {
    public UILabel Text;
    public BarController.RecipeType RecipeType;
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
	}

	public void setText(string s)
	{
		if (Text != null) {
			Text.text = s;
		}
	}
}
