/*
 * Shows a cocktail count on an optional label; if no label is assigned, SetCount does nothing.
 */
using UnityEngine;

public class CocktailItem : MonoBehaviour {

	public UILabel CocktailCount;

	void Start () {
	
	}

	public void SetCount(int count){
		if(CocktailCount != null){
			CocktailCount.text = count.ToString();
		}
	}

	void Update () {
	
	}
}
