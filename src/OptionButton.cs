using UnityEngine;

/// <summary>
/// NGUI button whose look shows whether it is selected.
/// </summary>
public class OptionButton : MonoBehaviour
{
    public UISprite Background;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    public void MarkSelected()
    {
        Background.spriteName = "select_button";
    }

    public void MarkUnselected()
    {
        Background.spriteName = "light_button";
    }
}
