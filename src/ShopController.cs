/*
 * Runs the shop screen. On mobile it registers Soomla store event handlers and initialises the
 * store with StoreItems, and the three BuyTreasure methods start market purchases by item id. A
 * completed chest purchase marks the player premium in PlayerPrefs and StatsController and shows a
 * crystal rain sized to that chest. A free reward is offered at most once per RewardTimeout
 * seconds: OnEnable loads the last reward time into Interface.RewardLastTime, and FixedUpdate
 * counts down on FreeTreasureText. EarnReward starts an ad on mobile and grants the video reward
 * directly elsewhere.
 */
using UnityEngine;
using System.Collections.Generic;
using Soomla.Store;
using System;

public class ShopController : MonoBehaviour
{
    float LastRewardTime = 0f;

    /// <summary>
    /// True while the free-reward countdown runs; while set, EarnReward does nothing.
    /// </summary>
    bool showTimer = false;

    /// <summary>
    /// Cooldown in seconds between free rewards, measured from Interface.RewardLastTime in UTC.
    /// </summary>
    public static float RewardTimeout = 30f;

    public UILabel FreeTreasureText;

    // Use this for initialization
    void Start()
    {
        if (Application.isMobilePlatform) {
            // Off mobile no store is set up, and the BuyTreasure methods also check the platform,
            // so purchases do nothing there.
            StoreEvents.OnSoomlaStoreInitialized += onSoomlaStoreInitialized;
            StoreEvents.OnBillingSupported += onBillingSupported;
            StoreEvents.OnMarketPurchase += onMarketPurchase;
            StoreEvents.OnItemPurchased += onItemPurchased;
            StoreEvents.OnUnexpectedErrorInStore += onUnexpectedErrorInStore;
            SoomlaStore.Initialize(new StoreItems());
        }
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void onUnexpectedErrorInStore(string message)
    {
        Debug.Log("Error in market: " + message);
    }

    public void onBillingSupported()
    {

    }

    public void onSoomlaStoreInitialized()
    {

    }

    //Purchase-related functions
    public void onMarketPurchase(PurchasableVirtualItem pvi, string payload, Dictionary<string, string> extra)
    {

    }

    public void onItemPurchased(PurchasableVirtualItem pvi, string payload)
    {
        // These ids match the StoreItems packs, and the second ShowCrystalRain argument matches
        // each pack's currency count: 100, 300 or 1200.
        if (pvi.ItemId == "standart_chest") {
            MarkPremium();
            Interface.Instance.ShowCrystalRain(0, 100, 5);
        } else if (pvi.ItemId == "big_chest") {
            MarkPremium();
            Interface.Instance.ShowCrystalRain(0, 300, 10);
        } else if (pvi.ItemId == "great_chest") {
            MarkPremium();
            Interface.Instance.ShowCrystalRain(0, 1200, 10);
        }
    }

    private void MarkPremium()
    {
        PlayerPrefs.SetInt("Premium", 1);
        StatsController.Premium = true;
    }

    void FixedUpdate()
    {
        if (showTimer) {
            TimeSpan deltaTime = DateTime.UtcNow - Interface.RewardLastTime;
            if (deltaTime.TotalSeconds < RewardTimeout) {
                // If the reward was taken 12.4 s ago, restTime is (int)(30 - 12.4) = 17, shown on
                // a new line under the InTheWay text.
                int restTime = (int)(RewardTimeout - deltaTime.TotalSeconds);
                FreeTreasureText.text = Translation.getTranslate(Translation.TextType.InTheWay) + "\n" + restTime;
            } else {
                // Once the cooldown has passed, the countdown stops and the label goes back to the
                // SmallTreasure text until the next reward.
                showTimer = false;
                FreeTreasureText.text = Translation.getTranslate(Translation.TextType.SmallTreasure);
            }
        }
    }

    void OnEnable()
    {
        showTimer = false;

        // A missing or empty RewardTime key leaves showTimer false, so the free reward is offered
        // at once.
        if (PlayerPrefs.HasKey("RewardTime")) {
            string timeVal = PlayerPrefs.GetString("RewardTime", string.Empty);
            if (timeVal != string.Empty) {
                Interface.RewardLastTime = DateTime.Parse(timeVal);
                var deltaTime = DateTime.UtcNow - Interface.RewardLastTime;

                if (deltaTime.TotalSeconds < RewardTimeout) {
                    showTimer = true;
                }
            }
        }

        if (!showTimer) {
            FreeTreasureText.text = Translation.getTranslate(Translation.TextType.SmallTreasure);
        }

        // A screen-view hit is sent each time the shop is enabled.
        Analytics.gua.beginHit(GoogleUniversalAnalytics.HitType.Screenview);
        Analytics.gua.addScreenName("StoreScreen");
        Analytics.gua.sendHit();
    }

    public void EarnReward()
    {
        if (Application.isMobilePlatform) {
            if (!showTimer) {
                // The timer flag is set before the ad starts, so repeated taps cannot start a
                // second reward.
                showTimer = true;
                StatsController.RewardMode = RewardType.Crystals;
                Interface.Instance.ShowAds();
            }
        } else {
            if (!showTimer) {
                showTimer = true;
                // Off mobile, the reward time is recorded and the video reward granted at once,
                // with no ad shown.
                Interface.Instance.SetRewardTime();
				int idx = Interface.Instance.GetRandomReward();
				Interface.Instance.GetRewardForVideo ();
            }
        }
    }

    public void BuyTreasure1()
    {
        if (Application.isMobilePlatform) {
            Soomla.Store.StoreInventory.BuyItem("standart_chest");
        }
    }

    public void BuyTreasure2()
    {
        if (Application.isMobilePlatform) {
            Soomla.Store.StoreInventory.BuyItem("big_chest");
        }
    }

    public void BuyTreasure3()
    {
        if (Application.isMobilePlatform) {
            Soomla.Store.StoreInventory.BuyItem("great_chest");
        }
    }

    public void OnShipChange(GameObject ship)
    {

    }
}
