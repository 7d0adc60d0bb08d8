/*
 * Builds a sliding row of icons for the crafted cocktails and lets the player drink the selected
 * one as the active power-up. OnEnable wires the SlideContainer selection callback to
 * OnCocktailSelect and calls Refresh, which clears the container, rebuilds icons through Load and
 * shows the detail widgets only when at least one cocktail exists. Selecting an icon fills the
 * name and description and passes the cocktail's story to Interface. Drink applies the recipe,
 * reloads the player's boosters and rebuilds the row.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Tags each icon with its recipe type, so a selected GameObject can be mapped back to its recipe.
/// </summary>
public class InventoryItem : MonoBehaviour {
	public BarController.RecipeType Type;
}

public class Inventory : MonoBehaviour {

	private SlideContainer Container;
	public GameObject IconPrefab;
	public GameObject LightedSprite;
	public UILabel Description;
	public UILabel CocktailName;
	public GameObject DrinkButton;
	
	List<BarController.CocktailRecipe>  CraftedList = new List<BarController.CocktailRecipe> ();

	private InventoryItem SelectedItem;
	
	/// <summary>
	/// This value is unscaled time, so the one-second throttle in Drink still works when timeScale
	/// is zero.
	/// </summary>
	private float lastDrinkTime;

	/// <summary>
	/// Icon n sits at x = 30 × n; for example, the third icon is at 60.
	/// </summary>
	private float offset = 30f;
	
	private Vector3 pos = Vector3.zero;
	
	void Start () {
		
	}
	
	
	public void OnEnable(){
		Container = GetComponent<SlideContainer>();
		Container.OnSelectChange = OnCocktailSelect;
		Refresh();
	}
	
	public void Refresh(){
		// Clearing before Load keeps repeated refreshes from stacking duplicate icons.
		Container.CleanAll();
		Load();
		Container.OnLoad();
		bool has_cocktails = CraftedList.Count>0;
		Description.gameObject.SetActive(has_cocktails);
		CocktailName.gameObject.SetActive(has_cocktails);
		DrinkButton.SetActive(has_cocktails);
	}
	
	public void HideAll(){
		Description.gameObject.SetActive(false);
		CocktailName.gameObject.SetActive(false);
		DrinkButton.SetActive(false);
	}
	
	public void Load(){
		BarController.CocktailRecipe PoweUpRecipe = StatsController.getPowerUp();
		
		// -1 means no power-up is active, so in that case no icon gets the highlight.
		int active_code = -1;
		
		if(PoweUpRecipe!=null){
			active_code = (int)PoweUpRecipe.Type;
		}

		pos = Vector3.zero;
		List<BarController.CocktailRecipe> list = BarController.GetCraftedShakes();
		foreach(BarController.CocktailRecipe shake in list){
			GameObject item = (GameObject)Instantiate(IconPrefab, pos, Quaternion.identity);
			item.GetComponent<SpriteRenderer>().sprite = Interface.Instance.GetShakeIcon((int)shake.Type);
			item.AddComponent<InventoryItem>().Type = shake.Type;
			// The cocktail that is currently the power-up gets a highlight sprite parented to its
			// icon and is marked in the container.
			if((int)shake.Type == active_code){
				GameObject light = (GameObject)Instantiate(LightedSprite, pos, Quaternion.identity);
				light.transform.parent = item.transform;
				Container.SetMark(item);
			}
			pos.x += offset;
			Container.AddElement(item);
		}
		// CraftedList is what Refresh checks to decide whether the detail widgets are shown.
		CraftedList = list;
	}
	
	public void OnCocktailSelect(GameObject shake){
		
		SelectedItem = shake.GetComponent<InventoryItem>();

		string description = BarController.getRecipeDescription(SelectedItem.Type);
		Description.text = description;
		string name = BarController.getRecipeName(SelectedItem.Type);
		CocktailName.text = name;
		string story = BarController.getCocktailStory(SelectedItem.Type);
		Interface.Instance.ShowCatHint(story);
		
	}
	
	public void Drink(){
		// Accepts at most one drink per second of unscaled time; taps within that second are
		// ignored.
		if(Time.unscaledTime - lastDrinkTime > 1f){
			lastDrinkTime = Time.unscaledTime;
			BarController.CocktailRecipe PoweUpRecipe = StatsController.getPowerUp();
			BarController.CocktailRecipe recipe = BarController.getRecipe(SelectedItem.Type);
			// Stock is spent only when the recipe's Count is above one; a Count of one applies the
			// recipe without spending.
			if(recipe.Count>1){
				StatsController.spendShake(SelectedItem.Type);
			}
			StatsController.Instance.setPowerUp(recipe);
			PlayerController.Instance.LoadBoosters();
			SoundController.Instance.ShakeSound();
			// Rebuilding moves the highlight onto the newly active cocktail.
			Refresh();
		}
	}
	
	void Update () {
		
	}

}
