/*
 * Runs the bar screen, where the player browses cocktail recipes, unlocks them and mixes shakes.
 * LoadRecipes builds a static recipe table once from hard-coded ingredient and effect lists, with
 * names from translated text, and other screens read it through static getters such as getRecipe
 * and GetShakeCount. The recipe list reuses seven pooled buttons, shifted by list_position, which
 * the mouse wheel, a slide gesture and the scroll bar all move. Mix uses stored ingredients or
 * pays blue crystals for missing ones, records a shake through StatsController, and then Drink
 * makes that recipe the active power-up and refreshes the list and description panel.
 */
using UnityEngine;
using System.Collections.Generic;
using GooglePlayGames;

public class BarController : MonoBehaviour {

	/// <summary>
	/// Recipe values 1 to 13 run without gaps, and ShowRecipes relies on that by turning list row i
	/// into (RecipeType)(i+1), so row 0 is BloodMoon; Unknown has no entry in any table.
	/// </summary>
	public enum RecipeType { BloodMoon = 1, BlackHole = 2, MartianSky = 3, NuclearJuice = 4, SolarExplosion = 5, AlcoNebula = 6, HangoverCure = 7, FlamingVolcano = 8, AntiGravity = 9, AbsintheFuel = 10, IcePlanet = 11, PhoenixTears = 12, Milk = 13, Unknown = 14};
	
	public GameObject RecipeMenu;
	public GameObject ShopMenu;
	/// <summary>
	/// Ingredient buttons. LightUp walks IngridientList and uses the same index into ButtonList and
	/// LightMatrix, so the three lists must stay in the same order and ButtonList needs at least as
	/// many entries.
	/// </summary>
	public List<GameObject> ButtonList;
	public Camera MenuCamera;
	public GameObject Recipe;
	
	
	
	private GameObject selectedComponent;
	private Ingridient selectedIngridient;
	
	private Vector3 touch_position;
	public GameObject LightIcon;
	public GameObject CocktailObject;
	public GameObject MixEffect1;
	public GameObject MixEffect2;
	public GameObject MixEffect3;
	public GameObject MixEffect4;
	public GameObject BottleRegion;
	public UISprite BottleIcon;
	public GameObject ShakeIcon;
	public GameObject ShakeLight;
	public GameObject EffectLabel;
	public GameObject ShakeBox;
	public GameObject CocktailPanel;
	public GameObject DescriptionPanel;
	public UILabel RecipeDescription;
	public UILabel EffectsDescription;
	public UILabel RedCrystalPrice;
	public UILabel BlueCrystalPrice;
	public UILabel CocktailPrice;
	public GameObject CraftText;
	public GameObject BuyText;
	public UIScrollBar Scroll;
	
	/// <summary>
	/// Holds the last crystal counts written to the labels, so FixedUpdate only rewrites a label
	/// when the StatsController value changes; Load zeroes the blue one so a nonzero balance is
	/// redrawn.
	/// </summary>
	private int tempRedCrystals = 0;
	private int tempBlueCrystals = 0;
	
	private Ingridient IngridientToUnlock;
	private Ingridient AlcoComponent;
	/// <summary>
	/// Three mixing slots paired with their icon objects; cleanAll clears both arrays together.
	/// </summary>
	private Ingridient[] Ingridients= new Ingridient[3];
	private GameObject[] IconList = new GameObject[3];
	/// <summary>
	/// Pool of seven recipe buttons, created on the first ShowRecipes call and then only
	/// relabelled.
	/// </summary>
	private List<GameObject> RecipeButtons = new List<GameObject>();
	public List<GameObject> IngridientList = new List<GameObject>();
	/// <summary>
	/// One highlight icon per IngridientList entry, created on the first LightUp call.
	/// </summary>
	private List<GameObject> LightMatrix = new List<GameObject>();
	
	private bool show_bottles = false;
	
	public static string DefautCocktail = "absent";
	private string cocktailName;
	public static BarController Instance;
	private string cocktailDescription;
	public static int unlockCost = 500;
	
	private bool button_pressed = false;
	private int SlotIndex;
	private float lastPressTime = 0.0f;
	
	/// <summary>
	/// One recipe: its ingredient and effect lists, unlock flag, grade, crafted shake count and
	/// price. GetEffects and GetIngridients return the lists themselves, so callers that change
	/// them change the recipe.
	/// </summary>
	public class CocktailRecipe
	{
		private List<IngridientType>Ingridients = new List<IngridientType>();
		private List<BonusType> Effects = new List<BonusType>();
		public bool unlocked = false;
		public RecipeType Type;
		/// <summary>
		/// Set to 0, 1 or 2 in LoadRecipes; ShowRecipes uses it to index PriceButtons and GetPrice,
		/// and ShowDescription uses it to pick the price icon.
		/// </summary>
		public int grade;
		
		/// <summary>
		/// Number of crafted shakes held. LoadRecipes seeds it from StatsController.getShake, and
		/// AddShakeCount and RemoveShake change it later.
		/// </summary>
		public int Count = 0;
		
		/// <summary>
		/// This default is replaced by GetPrice(grade) whenever ShowRecipes fills a row for this
		/// recipe.
		/// </summary>
		public int price = 10;
		
		public CocktailRecipe(RecipeType type) {
			this.Type = type;
		}
		
		public void AddIngridient(IngridientType t) {
			Ingridients.Add(t);
		}
		
		public void AddEffect(BonusType bonus) {
			Effects.Add(bonus);
		}
		
		public bool Contains(IngridientType type) {
			if (Ingridients.Contains(type)) {
				return true;
			}
			return false;
		}
		
		public bool Contains(BonusType effect) {
			return Effects.Contains(effect);
		}
		
		public List<BonusType> GetEffects() {
			return Effects;
		}
		
		public List<IngridientType> GetIngridients() {
			return Ingridients;
		}
	}
	public enum IngridientType {Strawberry = 1, Kiwi = 2, Cinnamon = 3, Lemon = 4, Orange = 5, IceCream = 6, Mint = 7, Chocolate = 8, Pineapple = 9, Olive = 10, Cherry = 11, Coffee = 12 };
	
	public CocktailRecipe SelectedRecipe;
	public RecipeType SelectedRecipeID;
	
	/// <summary>
	/// Static, so it is shared by every BarController and outlives scene changes; recipes_loaded
	/// keeps LoadRecipes from adding the same keys twice, which Dictionary.Add would reject with an
	/// exception.
	/// </summary>
	private static Dictionary<RecipeType, CocktailRecipe> RecipeTable = new Dictionary<RecipeType, CocktailRecipe>();
	/// <summary>
	/// Rebuilt by LoadTranslation, so names can be refreshed for a new language without touching
	/// RecipeTable.
	/// </summary>
	public static Dictionary<RecipeType, string> CocktailNames = new Dictionary<RecipeType, string>();
	private static Dictionary<RecipeType, string> CocktailDescription = new Dictionary<RecipeType, string>();
	
	public List<CocktailRecipe> RecipeList = new List<CocktailRecipe>();
	
	/// <summary>
	/// Index of the recipe shown on the first button. It stays between 0 and RecipeTable.Count
	/// minus RecipeButtons.Count, which is 0 to 6 with 13 recipes and 7 buttons.
	/// </summary>
	private int list_position = 0;

	public GameObject PricePanel;
	public GameObject RedPriceIcon;
	public GameObject BluePriceIcon;
	/// <summary>
	/// Indexed by recipe grade; ShowRecipes checks the range before using it.
	/// </summary>
	public Sprite[] PriceButtons = new Sprite[4];
	
	/// <summary>
	/// Fills the static tables in Awake so components that query them in their own Start find them
	/// ready.
	/// </summary>
	void Awake()
	{
		Instance = this;
		LoadRecipes();
	}
	
	void Start ()
	{
		loadIngridients();
		// The UIScrollBar overload of ScrollList is chosen here by the delegate type.
		Scroll.onChange = ScrollList;
	}
	
	/// <summary>
	/// Casts a ray from the mouse through the main camera each physics step, up to 1000 units.
	/// Every hit tagged "recipe" is checked, and SelectRecipeButton is called only when the type
	/// differs from SelectedRecipeID, so the highlight is not reapplied on every step.
	/// </summary>
	void FixedUpdate ()
	{
		Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
		RaycastHit[] hits = Physics.RaycastAll(ray, 1000);
		
		foreach (RaycastHit hit in hits) {
			if (hit.collider.tag == "recipe") {
				RecipeButton rb = hit.collider.GetComponent<RecipeButton>();
				RecipeType type = rb.GetRecipeType();
				if (type != SelectedRecipeID) {
					SelectRecipeButton(type);
				}
			}
		}
		if (tempRedCrystals != StatsController.RedCrystals) {
			tempRedCrystals = StatsController.RedCrystals;
			RedCrystalPrice.text = tempRedCrystals.ToString();
		}
		if (tempBlueCrystals != StatsController.BlueCrystals) {
			tempBlueCrystals = StatsController.BlueCrystals;
			BlueCrystalPrice.text = tempBlueCrystals.ToString();
		}
	}
	
	void Update()
	{
		// The wheel axis is positive for a wheel-up and 0 when idle, and ScrollList ignores 0.
		float scroll = Input.GetAxis("Mouse ScrollWheel");
		ScrollList(scroll);
	}
	
	/// <summary>
	/// Moves the window by exactly one row per call, whatever the size of the value. A positive
	/// value moves toward the start of the list. With 13 recipes and 7 buttons, scrolling down
	/// stops once list_position reaches 6. RefreshScroll then moves the bar to match, and
	/// ShowRecipes relabels the buttons.
	/// </summary>
	private void ScrollList(float scroll)
	{
		if (scroll > 0.0f) {
			if (list_position > 0) {
				list_position -= 1;
				RefreshScroll();
				ShowRecipes();
			}
		}
		else if (scroll < 0.0f) {
			if (list_position < RecipeTable.Count - RecipeButtons.Count) {
				list_position += 1;
				RefreshScroll();
				ShowRecipes();
			}
		}
	}
	
	/// <summary>
	/// Vertical drags of 1 unit or less are ignored. The sign is flipped, so an upward drag works
	/// like a wheel-down and shows later recipes.
	/// </summary>
	public void OnSlide(Vector2 pos)
	{
		if (Mathf.Abs(pos.y) > 1.0f) ScrollList(-pos.y);
	}
	
	/// <summary>
	/// Closes open hints and hides the recipe menu and its scroll bar; OpenRecipes reverses the
	/// panel switch.
	/// </summary>
	public void OpenShop()
	{
		HintController.Instance.CloseAll();
		RecipeMenu.SetActive(false);
		ShopMenu.SetActive(true);
		Scroll.gameObject.SetActive(false);
	}
	
	public void OpenRecipes()
	{
		ShopMenu.SetActive(false);
		RecipeMenu.SetActive(true);
		Scroll.gameObject.SetActive(true);
	}
	
	/// <summary>
	/// Turns the bar value (0 to 1) into a row by truncating. With diff 6, a value of 0.5 gives row
	/// 3 and 0.99 gives row 5; only exactly 1 reaches row 6.
	/// </summary>
	public void ScrollList(UIScrollBar bar) 
	{
		float pos = bar.scrollValue;
		float diff = RecipeTable.Count - RecipeButtons.Count;
		list_position = (int)(diff*pos);
		ShowRecipes();
	}
	
	/// <summary>
	/// Inverse of the bar mapping: list_position 3 with diff 6 sets the bar to 0.5. diff is a
	/// float, so the division keeps the fraction.
	/// </summary>
	private void RefreshScroll()
	{
		float diff = RecipeTable.Count - RecipeButtons.Count;
		Scroll.scrollValue = list_position / diff;
	}
	
	/// <summary>
	/// Scans only the seven visible buttons. SelectedRecipeID changes only when one of them carries
	/// the id, and every other button is unselected. SelectedRecipe is not changed here;
	/// SelectRecipe sets it.
	/// </summary>
	private void SelectRecipeButton(RecipeType id) {
		foreach (GameObject button in RecipeButtons) {
			RecipeButton rb = button.GetComponent<RecipeButton>();
			if (rb.GetRecipeType() == id){
				SelectedRecipeID = id;
				rb.Select();
			}
			else rb.Unselect();
		}
	}
	
	/// <summary>
	/// Types with no table entry are ignored. Ingredient buttons light up only for an unlocked
	/// recipe; otherwise all are darkened and disabled.
	/// </summary>
	public void SelectRecipe(RecipeType type)
	{
		if (RecipeTable.ContainsKey(type)) {
			SelectedRecipe = RecipeTable[type];
			if (SelectedRecipe.unlocked) {
				LightUp(true);
			}
			else {
				LightUp(false);
			}
			ShowDescription(type);	
		}
	}
	
	/// <summary>
	/// Throws KeyNotFoundException for a type with no name, such as Unknown.
	/// </summary>
	public static string getRecipeName(RecipeType type)
	{
		return CocktailNames[type];
	}
	
	/// <summary>
	/// Clearing first lets this run again, for example after a language change, without
	/// duplicate-key exceptions from Add.
	/// </summary>
	public static void LoadTranslation()
	{
		CocktailNames.Clear();
		CocktailDescription.Clear();
		
		CocktailNames.Add(RecipeType.BloodMoon, Translation.getTranslate(Translation.TextType.BloodMoon));
		CocktailNames.Add(RecipeType.AlcoNebula, Translation.getTranslate(Translation.TextType.AlcoNebula));
		CocktailNames.Add(RecipeType.BlackHole, Translation.getTranslate(Translation.TextType.BlackHole));
		CocktailNames.Add(RecipeType.MartianSky, Translation.getTranslate(Translation.TextType.MartianSky));
		CocktailNames.Add(RecipeType.NuclearJuice, Translation.getTranslate(Translation.TextType.NuclearJuice));
		CocktailNames.Add(RecipeType.SolarExplosion, Translation.getTranslate(Translation.TextType.SolarExplosion));
		CocktailNames.Add(RecipeType.HangoverCure, Translation.getTranslate(Translation.TextType.HangoverCure));
		CocktailNames.Add(RecipeType.FlamingVolcano, Translation.getTranslate(Translation.TextType.FlamingVolcano));
		CocktailNames.Add(RecipeType.PhoenixTears, Translation.getTranslate(Translation.TextType.PhoenixTears));
		CocktailNames.Add(RecipeType.AntiGravity, Translation.getTranslate(Translation.TextType.AntiGravity));
		CocktailNames.Add(RecipeType.IcePlanet, Translation.getTranslate(Translation.TextType.IcePlanet));
		CocktailNames.Add(RecipeType.AbsintheFuel, Translation.getTranslate(Translation.TextType.AbsintheFuel));
		CocktailNames.Add(RecipeType.Milk, Translation.getTranslate(Translation.TextType.Milk));
		
		CocktailDescription.Add(RecipeType.BloodMoon, Translation.getTranslate(Translation.TextType.BloodMoonText));
		CocktailDescription.Add(RecipeType.AlcoNebula, Translation.getTranslate(Translation.TextType.AlcoNebulaText));
		CocktailDescription.Add(RecipeType.BlackHole, Translation.getTranslate(Translation.TextType.BlackHoleText));
		CocktailDescription.Add(RecipeType.MartianSky, Translation.getTranslate(Translation.TextType.MartianSkyText));
		CocktailDescription.Add(RecipeType.NuclearJuice, Translation.getTranslate(Translation.TextType.NuclearJuiceText));
		CocktailDescription.Add(RecipeType.SolarExplosion, Translation.getTranslate(Translation.TextType.SolarExplosionText));
		CocktailDescription.Add(RecipeType.HangoverCure, Translation.getTranslate(Translation.TextType.HangoverCureText));
		CocktailDescription.Add(RecipeType.FlamingVolcano, Translation.getTranslate(Translation.TextType.FlamingVolcanoText));
		CocktailDescription.Add(RecipeType.AntiGravity, Translation.getTranslate(Translation.TextType.AntiGravityText));
		CocktailDescription.Add(RecipeType.AbsintheFuel, Translation.getTranslate(Translation.TextType.AbsintheFuelText));
		CocktailDescription.Add(RecipeType.IcePlanet, Translation.getTranslate(Translation.TextType.IcePlanetText));
		CocktailDescription.Add(RecipeType.PhoenixTears, Translation.getTranslate(Translation.TextType.PhoenixTearsText));
		CocktailDescription.Add(RecipeType.Milk, Translation.getTranslate(Translation.TextType.MilkText));
	}
	
	private static bool recipes_loaded = false;
	
	/// <summary>
	/// Builds all 13 recipes with their ingredients, effects and grades. It runs only once, because
	/// of recipes_loaded.
	/// </summary>
	public static void LoadRecipes()
	{
		if (!recipes_loaded) {
			LoadTranslation();
			CocktailRecipe cr = new CocktailRecipe(RecipeType.BloodMoon);
			cr.AddIngridient(IngridientType.Orange);
			cr.AddIngridient(IngridientType.Strawberry);
			cr.AddEffect(BonusType.CriticalChance1);
			cr.grade = 0;
			RecipeTable.Add(RecipeType.BloodMoon, cr);
			
			cr = new CocktailRecipe(RecipeType.BlackHole);
			cr.AddIngridient(IngridientType.Coffee);
			cr.AddIngridient(IngridientType.Chocolate);
			cr.AddEffect(BonusType.AutoLoot);
			cr.grade = 0;
			RecipeTable.Add(RecipeType.BlackHole, cr);
			
			cr = new CocktailRecipe(RecipeType.MartianSky);
			cr.AddIngridient(IngridientType.Cherry);
			cr.AddIngridient(IngridientType.Orange);
			cr.AddEffect(BonusType.MissilePower);
			cr.grade = 0;
			RecipeTable.Add(RecipeType.MartianSky, cr);
			
			cr = new CocktailRecipe(RecipeType.NuclearJuice);
			cr.AddIngridient(IngridientType.Lemon);
			cr.AddIngridient(IngridientType.Mint);
			cr.AddEffect(BonusType.LaserPower1);
			cr.grade = 1;
			RecipeTable.Add(RecipeType.NuclearJuice, cr);
			
			cr = new CocktailRecipe(RecipeType.SolarExplosion);
			cr.AddIngridient(IngridientType.Lemon);
			cr.AddIngridient(IngridientType.Orange);
			cr.AddIngridient(IngridientType.Kiwi);
			cr.grade = 1;
			cr.AddEffect(BonusType.EnergyTurrel);
			RecipeTable.Add(RecipeType.SolarExplosion, cr);
			
			cr = new CocktailRecipe(RecipeType.AlcoNebula);
			cr.AddIngridient(IngridientType.Cinnamon);
			cr.AddIngridient(IngridientType.IceCream);
			cr.AddIngridient(IngridientType.Coffee);
			cr.grade = 1;
			cr.AddEffect(BonusType.SlowMo);
			RecipeTable.Add(RecipeType.AlcoNebula, cr);
			
			// Uses the same three ingredients as PhoenixTears, so LightUp highlights the same
			// buttons for both recipes.
			cr = new CocktailRecipe(RecipeType.HangoverCure);
			cr.AddIngridient(IngridientType.Kiwi);
			cr.AddIngridient(IngridientType.Cherry);
			cr.AddIngridient(IngridientType.Strawberry);
			cr.grade = 1;
			cr.AddEffect(BonusType.HealPower1);
			cr.AddEffect(BonusType.CriticalPower);
			RecipeTable.Add(RecipeType.HangoverCure, cr);
			
			cr = new CocktailRecipe(RecipeType.FlamingVolcano);
			cr.AddIngridient(IngridientType.Orange);
			cr.AddIngridient(IngridientType.Lemon);
			cr.AddIngridient(IngridientType.Pineapple);
			cr.AddEffect(BonusType.RageTime);
			cr.AddEffect(BonusType.LaserPower2);
			cr.grade = 2;
			RecipeTable.Add(RecipeType.FlamingVolcano, cr);
			
			cr = new CocktailRecipe(RecipeType.AntiGravity);
			cr.AddIngridient(IngridientType.Coffee);
			cr.AddIngridient(IngridientType.Kiwi);
			cr.AddEffect(BonusType.ShipSpeed);
			cr.AddEffect(BonusType.ShieldRadius);
			cr.grade = 2;
			RecipeTable.Add(RecipeType.AntiGravity, cr);

			cr = new CocktailRecipe(RecipeType.AbsintheFuel);
			cr.AddIngridient(IngridientType.Mint);
			cr.AddIngridient(IngridientType.Olive);
			cr.AddEffect(BonusType.CrystalCost1);
			cr.AddEffect(BonusType.RewardBonus1);
			cr.grade = 2;
			RecipeTable.Add(RecipeType.AbsintheFuel, cr);
			
			cr = new CocktailRecipe(RecipeType.IcePlanet);
			cr.AddIngridient(IngridientType.IceCream);
			cr.AddIngridient(IngridientType.Mint);
			cr.AddIngridient(IngridientType.Pineapple);
			cr.AddEffect(BonusType.IcePower1);
			cr.AddEffect(BonusType.IceCost1);
			cr.grade = 2;
			RecipeTable.Add(RecipeType.IcePlanet, cr);
			
			cr = new CocktailRecipe(RecipeType.PhoenixTears);
			cr.AddIngridient(IngridientType.Kiwi);
			cr.AddIngridient(IngridientType.Cherry);
			cr.AddIngridient(IngridientType.Strawberry);
			cr.AddEffect(BonusType.CriticalChance2);
			cr.AddEffect(BonusType.CriticalPower);
			cr.AddEffect(BonusType.BonusHealth);
			cr.grade = 2;
			RecipeTable.Add(RecipeType.PhoenixTears, cr);
			
			cr = new CocktailRecipe(RecipeType.Milk);
			cr.AddIngridient(IngridientType.Strawberry);
			cr.AddIngridient(IngridientType.IceCream);
			cr.AddEffect(BonusType.HealPower2);
			cr.grade = 2;
			RecipeTable.Add(RecipeType.Milk, cr);
			
			// By this point the table is complete, so every recipe gets its saved shake count.
			recipes_loaded = true;
			foreach (KeyValuePair<RecipeType, CocktailRecipe> row in RecipeTable) {
				int count = StatsController.getShake(row.Key);
				row.Value.Count = count;
			}
		}
	}
	
	/// <summary>
	/// On the first call, creates one hidden highlight per ingredient at that ingredient's
	/// position, with z set to 51, as a child of RecipeMenu. With value true, it lights and enables
	/// each ingredient that SelectedRecipe contains and darkens the rest; with false, it darkens
	/// and disables them all. With value true, SelectedRecipe must already be set.
	/// </summary>
	private void LightUp(bool value) {
		if (LightMatrix.Count == 0) {
			foreach (GameObject ig in IngridientList) {
				Ingridient i = ig.GetComponent<Ingridient>();
				IngridientType t = i.IngridientType;
				Vector3 pos = ig.transform.position;
				pos.z = 51;
				GameObject light = (GameObject)Instantiate(LightIcon, pos, Quaternion.identity);
				LightMatrix.Add(light);
				light.transform.parent = RecipeMenu.transform;
				light.SetActive(false);
			}
		}
		
		int index = 0;
		if (value) {
			foreach (GameObject il in IngridientList) {
				Ingridient i = il.GetComponent<Ingridient>();
				IngridientType type = i.IngridientType;
				if (SelectedRecipe.Contains(type)) {
					LightMatrix[index].SetActive(true);
					ButtonList[index].GetComponent<UIButton>().isEnabled = true;
				} else {
					LightMatrix[index].SetActive(false);
					ButtonList[index].GetComponent<UIButton>().isEnabled = false;
				}
				index += 1;
			}
		} else {
			foreach (GameObject il in IngridientList) {
				LightMatrix[index].SetActive(false);
				ButtonList[index].GetComponent<UIButton>().isEnabled = false;
				index += 1;
			}
		}
	}
	
	/// <summary>
	/// Resets the screen: moves the bar to list_position, clears the mixing slots, relabels the
	/// recipe buttons, reloads ingredient counts and registers the scroll handler again.
	/// </summary>
	public void Load()
	{
		tempBlueCrystals = 0;
		float diff = RecipeTable.Count - RecipeButtons.Count;
		Scroll.scrollValue = list_position / diff;
		cleanAll();
		ShowRecipes();
		loadIngridients();
		RefreshScroll();
		Scroll.onChange = ScrollList;
	}
	
	/// <summary>
	/// Copies each button's stored ingredient count from StatsController and disables the button;
	/// null entries are skipped. Buttons stay disabled until LightUp(true) enables the ones in an
	/// unlocked recipe.
	/// </summary>
	private void loadIngridients()
	{
		foreach (GameObject o in ButtonList) {
			if (o != null) {
				Ingridient ig = o.GetComponent<Ingridient>();
				IngridientType type = ig.IngridientType;
				int count = StatsController.getIngridient(type);
				ig.setCount(count);
				o.GetComponent<UIButton>().isEnabled = false;					
			}
		}
	}

	/// <summary>
	/// Clears all three slots and destroys any icon objects they hold.
	/// </summary>
	private void cleanAll() {
		for (int i = 0; i < 3; i+=1) {
			Ingridients[i] = null;
			if (IconList[i] != null) {
				Destroy(IconList[i]);
				IconList[i] = null;
			}
		}
	}

	private void ShowResult()
	{
		CocktailPanel.SetActive(true);
		if (AlcoComponent == null) {
			Load();
		}
		
		CocktailObject.transform.localScale = new Vector3(0.1f, 0.1f, 0.1f);
		CocktailObject.transform.localPosition = new Vector3(CocktailObject.transform.localPosition.x, 94, CocktailObject.transform.localPosition.z);
		
		CocktailObject.SetActive(true);
		
		CocktailObject.transform.positionTo(1.5f, new Vector3(CocktailObject.transform.position.x, 60f, CocktailObject.transform.position.z));
		CocktailObject.transform.scaleTo(1.5f, Vector3.one);
		
		EffectLabel.SetActive(true);
		cleanAll();
	}
	
	/// <summary>
	/// Marks the recipe in memory and saves it through StatsController.addRecipe; ShowRecipes reads
	/// the saved value the next time it labels that row.
	/// </summary>
	public void UnlockRecipe(RecipeType type)
	{
		CocktailRecipe recipe = RecipeTable[type];
		recipe.unlocked = true;
		StatsController.addRecipe(type);
	}
	
	/// <summary>
	/// If the recipe is unlocked or shakes of it are held, the panel shows crafting: its price is
	/// 500 blue crystals for each ingredient with no stock (BloodMoon with no Strawberry costs
	/// 500), which matches what Mix charges. ShakeLight is lit only when SelectedRecipeID is the
	/// current power-up. Otherwise the panel shows the buy price, with the blue icon for grades up
	/// to 3 and the red icon above that.
	/// </summary>
	private void ShowDescription(RecipeType type)
	{
		if (CocktailDescription.ContainsKey(type)) {
			CocktailRecipe recipe = RecipeTable[type];
			int t = (int)recipe.Type;
			if (recipe.unlocked || StatsController.getShake(type) > 0) {
				ShakeIcon.GetComponent<SpriteRenderer>().sprite = Interface.Instance.GetShakeIcon(t);
				BluePriceIcon.SetActive(true);
				RedPriceIcon.SetActive(false);
				BuyText.SetActive(false);
				CraftText.SetActive(true);
				ShakeBox.SetActive(true);
				int price = 0;
				foreach (IngridientType ing in recipe.GetIngridients()) {
					if (StatsController.getIngridient(ing) == 0) price += 500;
				}
				CocktailPrice.text = price.ToString();
				int count = StatsController.getShake(type);
				if (StatsController.getPowerUp() != null) {
					if (SelectedRecipeID == StatsController.getPowerUp().Type)
						ShakeLight.SetActive(true);
					else
						ShakeLight.SetActive(false);
				}
				else ShakeLight.SetActive(false);
			} else {
				ShakeIcon.GetComponent<SpriteRenderer>().sprite = Interface.Instance.GetShakeIcon(t);
				ShakeBox.SetActive(true);
				if (recipe.grade <= 3) {
					BluePriceIcon.SetActive(true);
					RedPriceIcon.SetActive(false);
				}
				else {
					BluePriceIcon.SetActive(false);
					RedPriceIcon.SetActive(true);
				}
				BuyText.SetActive(true);
				CraftText.SetActive(false);
				CocktailPrice.text = recipe.price.ToString();
			}
			RecipeDescription.text = CocktailDescription[type];
			EffectsDescription.text = getRecipeDescription(recipe.Type);
		}
	}
	
	/// <summary>
	/// Returns an empty string for a type with no description instead of throwing.
	/// </summary>
	public static string getCocktailStory(RecipeType type)
	{
		if (CocktailDescription.ContainsKey(type)) {
			return CocktailDescription[type];
		}
		return string.Empty;
	}
	
	/// <summary>
	/// Writes one "- effect" line for each effect in order, so HangoverCure gives two lines. Throws
	/// for a type with no recipe.
	/// </summary>
	public static string getRecipeDescription(RecipeType type)
	{
		string text = string.Empty;
		CocktailRecipe cr = RecipeTable[type];
		
		foreach (BonusType bt in cr.GetEffects()) {
			string s = getBonusDescription(bt);
			text += "- " + s + "\n";
		}
		return text;
	}
	
	/// <summary>
	/// The first button's position depends on aspect ratio and platform. On the first call it
	/// creates seven buttons, each 16.7 units below the one before. Each call then gives button n
	/// the recipe at list_position + n: with list_position 2, the buttons show MartianSky through
	/// AntiGravity. Each row's price sprite, price and lock state come from saved data, and buttons
	/// past the end of the table are left as they were.
	/// </summary>
	private void ShowRecipes()
	{
		Vector3 vec;
		if (StatsController.AspectRatio < 0.6f) vec = new Vector3(-59.0f, 45.0f, 26.5f);
		else vec = new Vector3(-55.0f, 45.0f, 26.5f);
		if (GameController.Mobile) vec.z = 30;
		
		float step = 16.7f;
		
		if (RecipeButtons.Count == 0) {
			for (int i = 0; i < 7; i+=1) {
				GameObject o = (GameObject)Instantiate(Recipe, vec, Quaternion.identity);
				o.transform.parent = this.transform;
				RecipeButtons.Add(o);
				o.transform.parent = RecipeMenu.transform;
				vec.y -= step;
			}
		}
		
		int index = 0;
		for (int i = list_position; i < list_position + 7; i+=1) {
			if (i < RecipeTable.Count && index < RecipeButtons.Count) {
				GameObject o = RecipeButtons[index];
				if (o != null) {
					string name = "recipe";
					RecipeType type = RecipeType.Unknown;
					if (i < RecipeTable.Count) {
						type = (RecipeType)(i+1);
						name = CocktailNames[type];
					}
					RecipeButton rb = o.GetComponent<RecipeButton>();
					rb.SetName(name);
					rb.SetType(type);
					CocktailRecipe recipe = RecipeTable[type];
					if (recipe.grade >= 0 && recipe.grade < PriceButtons.Length)
						rb.setPriceButton(PriceButtons[recipe.grade]);
					recipe.price = GetPrice(recipe.grade);
					// Bought recipes show as unlocked, recipes not bought but with shakes held
					// show as temporary, and the rest show as locked. The table's unlocked flag is
					// set here from saved data, so a recipe whose row has not been shown keeps
					// unlocked false unless UnlockRecipe ran.
					if (StatsController.getRecipe(type) > 0) {
						rb.MarkUnlocked();
						RecipeTable[type].unlocked = true;
					}
					else if (StatsController.getRecipe(type) == 0 && StatsController.getShake(type) > 0)
						rb.MarkTemporary();
					else
						rb.MarkLocked();
				}
			}
			index += 1;
		}
	}
	
	/// <summary>
	/// Grade 0 costs 5000, 1 costs 15000, 2 costs 30000 and 3 costs 50000; any other grade falls
	/// back to 5000.
	/// </summary>
	public int GetPrice(int grade)
	{
		int ret = 5000;
		if (grade == 0) ret = 5000;
		if (grade == 1) ret = 15000;
		if (grade == 2) ret = 30000;
		if (grade == 3) ret = 50000;
		
		return ret;
	}
	
	/// <summary>
	/// Throws KeyNotFoundException for a type with no recipe.
	/// </summary>
	public static CocktailRecipe getRecipe(RecipeType type)
	{
		return RecipeTable[type];
	}
	
	public static string getBonusDescription(BonusType t)
	{
		string description = Translation.GetEffectText(t);
		return description;
	}
	
	/// <summary>
	/// Maps the Ingridient.type string to display text; unmatched strings give an empty string.
	/// </summary>
	public static string getName(Ingridient i)
	{
		string name = string.Empty;
		string type = i.type;
		
		switch (type) {
		case "lime": name = "lime";	break;
		case "orange": name = "orange";	break;
		case "qiwi": name = "kiwi";	break;
		case "coffee": name = "coffee";	break;
		case "olive": name = "olive";	break;
		case "mint": name = "mint";	break;
		case "cherry": name = "cherry";	break;
		case "chocolate": name = "chocolate";	break;
		case "korica": name = "cinamon";	break;
		case "pineapple": name = "pineapple";	break;
		case "strawberry": name = "strawberry";	break;
		case "icecream": name = "ice cream";	break;
		case "vodka": name = "vodka";	break;
		case "beer": name = "beer";	break;
		case "wine": name = "wine";	break;
		case "absent": name = "absinthe";	 break;
		}
		return name;
	}
	
	private void AddDrink(GameObject o)
	{
		Ingridient i = o.GetComponent<Ingridient>();
	}
	
	private void RemoveIngridient(int index) {
		Ingridients[index] = null;
	}
	
	/// <summary>
	/// Lists the recipe's ingredients with no stock and charges 500 blue crystals for each. If the
	/// player cannot pay, it shows a hint with the shortfall and returns before anything changes:
	/// two missing ingredients cost 1000, so a balance of 700 gives a hint of 300. On success, it
	/// uses one of each owned ingredient and records a shake.
	/// </summary>
	public void Mix(RecipeType type) {
		CocktailRecipe recipe = RecipeTable[type];
		List<IngridientType> missing = new List<IngridientType>();
		bool paid = false;
		foreach (IngridientType it in recipe.GetIngridients()) {
			bool has = StatsController.getIngridient(it) > 0;
			if (!has) missing.Add(it);
		}
		
		if (missing.Count > 0) {
			int cost = 500*missing.Count;
			if (StatsController.BlueCrystals >= cost) {
				StatsController.Instance.SpendBlueCrystals(cost);
				paid = true;
			}
			else {
				int dif = Mathf.Abs(StatsController.BlueCrystals - cost);
				HintController.Instance.ShowCrystalsHint(HintController.HintType.NeedMoreCrystalsB, dif.ToString());
				SoundController.Instance.OutOfMoney();
				return;
			}
		}
		
		// Reached only when nothing was missing or the missing ingredients were paid for; paid-for
		// ingredients are not taken from stock.
		if (missing.Count == 0 || paid) {
			foreach (IngridientType it in recipe.GetIngridients()) {
				if (!missing.Contains(it))
					StatsController.removeIngridient(it, 1);
			}
		}
		
		loadIngridients();
		StatsController.addShake(type);
		// Refreshes the panel for SelectedRecipeID, and Drink also uses that id, so Mix is
		// expected to be called for the selected recipe.
		ShowDescription(SelectedRecipeID);
		
		mix_count += 1;
		
		ShowEffect();
		Drink();

		// The PlayerPrefs key keeps the achievement unlock to once per device, and only while
		// signed in.
		if (PlayGamesPlatform.Instance.IsAuthenticated() && !PlayerPrefs.HasKey("FirstCocktail")) {
			Achievements.Unlock(Achievements.FirstCocktail);
			PlayerPrefs.SetInt("FirstCocktail", 1);
		}
	}
	
	public static int mix_count = 0;
	public static int super_mix = 0;
	
	private float last_drink = 0.0f;
	
	/// <summary>
	/// Runs at most once per second of Time.time. It spends a shake only while the recipe counts
	/// more than one, then makes the recipe the active power-up and refreshes the list and panel.
	/// When Mix calls it outside that second, a second effect plays after the one Mix started.
	/// </summary>
	public void Drink()
	{
		if (Time.time - last_drink > 1.0f) {
			last_drink = Time.time;
			CocktailRecipe recipe = getRecipe(SelectedRecipeID);
			CocktailRecipe cr = StatsController.getPowerUp();
			if (recipe.Count > 1) StatsController.spendShake(SelectedRecipeID);
			StatsController.Instance.setPowerUp(recipe);
			ShowEffect();
			ShowRecipes();
			ShowDescription(SelectedRecipeID);
		}
	}
	
	/// <summary>
	/// Random.Range with integer bounds leaves out 4, so r is 0 to 3 and picks one of the four
	/// effect prefabs. The effect is spawned 20 units left of and 10 below the shake icon at z 0,
	/// then its particles and the shake sound play.
	/// </summary>
	public void ShowEffect()
	{
		GameObject o = MixEffect1;
		int r = Random.Range(0, 4);
		switch (r) {
		case 0: o = MixEffect1; break;
		case 1: o = MixEffect2; break;
		case 2: o = MixEffect3; break;
		case 3: o = MixEffect4; break;
		}
		
		Vector3 pos = ShakeIcon.transform.position;
		pos.z = 0;
		pos.x -= 20f;
		pos.y -= 10f;
		GameObject mix = (GameObject)Instantiate(o, pos, Quaternion.identity);
		mix.transform.parent = this.transform;
		mix.particleSystem.Play();
		
		SoundController.Instance.ShakeSound();
	}
	
	private bool isMixed(string type) {
		foreach (Ingridient i in Ingridients) {
			if (i != null) {
				if (i.type == type) return true;
			}
		}
		return false;
	}
	
	/// <summary>
	/// Only saves the count; the button labels change at the next loadIngridients call.
	/// </summary>
	public void AddIngridient(IngridientType t, int count)
	{
		StatsController.addIngridient(t, count);
	}
	
	/// <summary>
	/// Sets count as the new total instead of adding it to the old one.
	/// </summary>
	public static void AddShakeCount(RecipeType type, int count)
	{
		RecipeTable[type].Count = count;
	}
	
	/// <summary>
	/// Clamps at zero: a count of 2 minus 5 becomes 0.
	/// </summary>
	public static void RemoveShake(RecipeType type, int count)
	{
		RecipeTable[type].Count -= count;
		if (RecipeTable[type].Count < 0) RecipeTable[type].Count = 0;
	}
	
	public static int GetShakeCount(RecipeType type)
	{
		int count = RecipeTable[type].Count;
		return count;
	}
	
	/// <summary>
	/// Returns recipes holding at least one shake, in the dictionary's enumeration order.
	/// </summary>
	public static List<CocktailRecipe> GetCraftedShakes()
	{
		List<CocktailRecipe>ret = new List<CocktailRecipe>();
		foreach (KeyValuePair<RecipeType, CocktailRecipe> kp in RecipeTable) {
			if (kp.Value.Count > 0)
				ret.Add(kp.Value);
		}
		return ret;
	}
	
	/// <summary>
	/// Clears the pending reward and open hints before leaving for the level screen.
	/// </summary>
	public void Exit() {
		Interface.Instance.CleanRainReward();
		HintController.Instance.CloseAll();
		Interface.Instance.ToLevels();
	}
}
