using UnityEngine;

public class HintPanel : MonoBehaviour {
	public UILabel HintText;

	// Use this for initialization
	void Start () {
		
	}

	public void setText(string t) 
	{
		HintText.text = t;
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Only deactivates; the label keeps its text until setText changes it.
	/// </summary>
	public void Close()
	{
		gameObject.SetActive (false);
	}
}
