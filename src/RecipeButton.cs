/*
 * Shows one cocktail recipe in a list as locked, temporary or unlocked, and shows one of three
 * action buttons: craft, buy or drink. Select passes the recipe type to BarController, then picks
 * the button from the unlocked flag, BarController's shake count for the type and
 * StatsController's current power-up. Unselect restores the unselected look and hides all three
 * buttons. Buy pays in blue or red crystals depending on the recipe grade, unlocks the recipe in
 * BarController and reselects the button. Craft and Drink hand off to BarController, while the
 * three Mark methods set the two state flags together with the sprite and tint.
 */
using System;
using UnityEngine;

public class RecipeButton : MonoBehaviour
{
    public UILabel RecipeName;

    public BarController.RecipeType Type;

    /// <summary>
    /// True between Select and Unselect; Unselect only acts while this is set.
    /// </summary>
    private bool selected;

    /// <summary>
    /// Green tint that marks a recipe as unlocked or temporary on the locked sprite.
    /// </summary>
    private Color ActiveColor = new Color(0.0f, 1.0f, 0.0f, 1f);

    private Color LockedColor = new Color(1f, 1f, 1f, 1f);

    public GameObject CraftButton;

    public GameObject BuyButton;

    public GameObject DrinkButton;

    private int Price = 50;

    public Sprite SelectSprite;

    public Sprite LockedSprite;

    /// <summary>
    /// unlocked and temp are set together by the Mark methods, and at most one of them is true
    /// after any Mark call.
    /// </summary>
    private bool unlocked;

    private bool temp;

    // Use this for initialization
    void Start()
    {
        // Only the craft button is hidden here; the buy and drink buttons keep their scene state
        // until Select or Unselect runs.
        CraftButton.SetActive(false);

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void Select()
    {

        // The Mark calls re-assert the state flags; the sprite and colour they set are replaced
        // right below by the select sprite and white.
        if (unlocked)
            MarkUnlocked();
        if (temp)
            MarkTemporary();

        GetComponent<SpriteRenderer>().sprite = SelectSprite;
        GetComponent<SpriteRenderer>().color = Color.white;

        BarController.Instance.SelectRecipe(Type);

        selected = true;

        if (unlocked) {
            var PowerUp = StatsController.getPowerUp();
            // A shake count of zero for this type offers crafting; otherwise drinking is offered
            // unless the active power-up is already of this recipe type.
            if (BarController.GetShakeCount(Type) == 0) {
                CraftButton.SetActive(true);
                BuyButton.SetActive(false);
                DrinkButton.SetActive(false);
            } else {
                CraftButton.SetActive(false);
                BuyButton.SetActive(false);
                if (PowerUp == null || PowerUp.Type != Type) {
                    DrinkButton.SetActive(true);
                } else {
                    DrinkButton.SetActive(false);
                }
            }
        } else {
            // A recipe that is not unlocked can only be bought.
            BuyButton.SetActive(true);
            CraftButton.SetActive(false);
            DrinkButton.SetActive(false);
        }

    }

    public void Unselect()
    {
        // On a button that is not selected, this leaves the look and the buttons unchanged.
        if (selected) {
            // Look priority: unlocked (green), then temporary (green), else the plain locked
            // sprite.
            if (unlocked) {
                MarkUnlocked();
            } else if (temp) {
                MarkTemporary();
            } else {
                GetComponent<SpriteRenderer>().sprite = LockedSprite;
                GetComponent<SpriteRenderer>().color = Color.white;
            }
            selected = false;
            CraftButton.SetActive(false);
            BuyButton.SetActive(false);
            DrinkButton.SetActive(false);
        }
    }

    public void setPriceButton(Sprite s)
    {
        if (BuyButton != null) {
            BuyButton.GetComponent<SpriteRenderer>().sprite = s;
        }
    }

    public void MarkUnlocked()
    {
        unlocked = true;
        temp = false;
        GetComponent<SpriteRenderer>().sprite = LockedSprite;
        GetComponent<SpriteRenderer>().color = ActiveColor;
    }

    public void MarkLocked()
    {
        unlocked = false;
        temp = false;
        GetComponent<SpriteRenderer>().sprite = LockedSprite;
        GetComponent<SpriteRenderer>().color = Color.white;
    }

    public void MarkTemporary()
    {
        unlocked = false;
        temp = true;
        GetComponent<SpriteRenderer>().sprite = LockedSprite;
        GetComponent<SpriteRenderer>().color = ActiveColor;
    }

    public void Craft()
    {
        if (unlocked) {
            BarController.Instance.Mix(Type);
        }
    }

    public void Buy()
    {
        if (!unlocked) {
            BarController.CocktailRecipe recipe = BarController.getRecipe(Type);

            bool enough = false;
            // Grades up to 3 are paid in blue crystals and higher grades in red; nothing is spent
            // unless the balance covers the full price.
            if (recipe.grade <= 3) {
                if (StatsController.BlueCrystals >= recipe.price) {
                    enough = true;
                    StatsController.Instance.SpendBlueCrystals(recipe.price);
                }
            } else {
                if (StatsController.RedCrystals >= recipe.price) {
                    enough = true;
                    StatsController.Instance.SpendRedCrystals(recipe.price);
                }
            }

            if (enough) { 
                // Setting the flag before Select makes Select call MarkUnlocked, which also clears
                // temp, and then choose craft or drink from the shake count.
                unlocked = true;

                //JUST UNLOCK
                BuyButton.SetActive(false);
                CraftButton.SetActive(true);

                BarController.Instance.UnlockRecipe(Type);

                Select();
            } else {
                // The shortfall is worked out from the crystals this grade is paid in. With 20
                // crystals and a price of 50 the hint shows 30.
                bool blue = recipe.grade <= 3;
                int hint_price = Mathf.Abs((blue ? StatsController.BlueCrystals : StatsController.RedCrystals) - recipe.price);
                HintController.Instance.ShowCrystalsHint(blue ? HintController.HintType.NeedMoreCrystalsB : HintController.HintType.NeedMoreCrystalsR, hint_price.ToString());

                SoundController.Instance.OutOfMoney();
            }
        }
    }

    public void Drink()
    {
        // Only the drink button is hidden; the craft and buy buttons are left as Select set them.
        BarController.Instance.Drink();
        DrinkButton.SetActive(false);
    }

    public void SetName(string title)
    {
        if (RecipeName != null) {
            RecipeName.text = title;
        }
    }

    public void SetType(BarController.RecipeType t) {
        Type = t;
    }

    public BarController.RecipeType GetRecipeType() {
        return Type;
    }
}
