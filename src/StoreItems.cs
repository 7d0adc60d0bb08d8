using UnityEngine;
using System.Collections.Generic;

using Soomla.Store;

/// <summary>
/// Store catalogue: red crystals plus three chest packs. Their item IDs are the strings
/// ShopController checks and buys.
/// </summary>
public class StoreItems : IStoreAssets {

    /// <summary>
    /// Must stay the same as the currency ID used by each pack below.
    /// </summary>
    public const string RED_CRYSTALS_ID = "red_crystals";

    public static VirtualCurrency RED_CRYSTALS = new VirtualCurrency(
        "Red Crystals",                               // name
        "",                                             // description
        "red_crystals"                                 // item id
    );

    /// <summary>
    /// Pack amounts 100, 300 and 1200 match the crystal rain amounts in
    /// ShopController.onItemPurchased.
    /// </summary>
    public static VirtualCurrencyPack STANDART_CHEST = new VirtualCurrencyPack(
        "10 Muffins",                                   // name
        "Test refund of an item",                       // description
        "standart_chest",                               // item id
        100,                                               // number of currencies in the pack
        "red_crystals",                                 // the currency associated with this pack
        new PurchaseWithMarket("standart_chest", 0.99)  // market item
    );

    public static VirtualCurrencyPack BIG_CHEST = new VirtualCurrencyPack(
        "50 Muffins",                                             // name
        "Test cancellation of an item",                       // description
        "big_chest",                                         // item id
        300,                                                     // number of currencies in the pack
        "red_crystals",                                       // the currency associated with this pack
        new PurchaseWithMarket("big_chest", 2.49)     // market item
    );

    public static VirtualCurrencyPack GREATEST_CHEST = new VirtualCurrencyPack(
        "400 Muffins",                                             // name
        "Test purchase of an item",                  // description
        "great_chest",                                         // item id
        1200,                                                     // number of currencies in the pack
        "red_crystals",                                       // the currency associated with this pack
        new PurchaseWithMarket("great_chest", 7.49)             // market item
    );

    /**
      Categories of virtual goods
     **/

    public static VirtualCategory GENERAL_CATEGORY = new VirtualCategory(
        "CHEST", new List<string>(new string[] { })
    );


    /// <summary>
    /// The store uses this number to decide whether to reload the stored catalogue, so raise it
    /// when the items change.
    /// </summary>
    public int GetVersion() {
        return 0;
    }

    public VirtualCurrency[] GetCurrencies() {
        return new VirtualCurrency[]{RED_CRYSTALS};
    }

    /// <summary>
    /// No virtual goods are sold; only currency packs.
    /// </summary>
    public VirtualGood[] GetGoods() {
        return new VirtualGood[]{ };
    }

    public VirtualCurrencyPack[] GetCurrencyPacks() {
        return new VirtualCurrencyPack[]{ STANDART_CHEST, BIG_CHEST, GREATEST_CHEST };
    }

    public VirtualCategory[] GetCategories() {
        return new VirtualCategory[] { GENERAL_CATEGORY };
    }
}
