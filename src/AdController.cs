/*
 * Plays a rewarded video through UnityAdsHelper once the ad service is initialized and the zone is
 * ready. A coroutine polls each of these two conditions in turn and can give up after a timeout.
 * When the video finishes, the player is rewarded through Interface.Instance. Every outcome
 * (finish, skip or fail) clears the static isWatching flag. isAvaliable lets callers check
 * readiness without waiting.
 */
using UnityEngine;
using System.Collections;

public class AdController : MonoBehaviour
{
    public static string zoneID = "rewardedVideoZone";

    private float _startTime;

    public bool useTimeout = true;
    public float timeoutDuration = 3f;
    public float yieldTime = 0.5f;

    public static bool isWatching = false;

    public void ShowAd()
    {
        // The string overload finds ShowAds by its name, so renaming that method breaks this call.
        // Nothing here stops a second call from starting a second coroutine while the first is
        // still waiting.
        StartCoroutine("ShowAds");
    }    

    IEnumerator ShowAds() {

        string zoneName = string.IsNullOrEmpty(zoneID) ? "the default ad placement zone" : zoneID;

        // Each wait phase restarts the clock. With the defaults, a phase gives up once more than 3
        // s have passed, checked every 0.5 s, so it can take up to about 3.5 s.
        _startTime = Time.timeSinceLevelLoad;

        while (!UnityAdsHelper.isInitialized)
        {
            if (useTimeout && Time.timeSinceLevelLoad - _startTime > timeoutDuration)
            {
                Debug.LogWarning(string.Format("Unity Ads failed to initialize in a timely manner. An ad for {0} will not be shown on load.", zoneName));
                yield break;
            }

            yield return new WaitForSeconds(yieldTime);
        }

        Debug.Log("Unity Ads has finished initializing. Waiting for ads to be ready...");

        _startTime = Time.timeSinceLevelLoad;

        while (!UnityAdsHelper.IsReady(zoneID))
        {
            if (useTimeout && Time.timeSinceLevelLoad - _startTime > timeoutDuration)
            {
                Debug.LogWarning(string.Format("Unity Ads failed to be ready in a timely manner. An ad for {0} will not be shown on load.", zoneName));
                yield break;
            }

            yield return new WaitForSeconds(yieldTime);
        }

        Debug.Log(string.Format("Ads for {0} are available and ready. Showing ad now...", zoneName));

        // The flag is set before playback starts so that other code sees it during the video. Each
        // of the three callbacks clears it again.
        isWatching =true;        
        UnityAdsHelper.ShowAd(zoneID, OnVideoFinish, OnVideoSkip, OnVideoFail);
    }

    public static bool isAvaliable()
    {
        // Unlike ShowAds, this check also requires isSupported, and it returns at once instead of
        // waiting.
        if (UnityAdsHelper.isInitialized == true && UnityAdsHelper.isSupported == true && UnityAdsHelper.IsReady(zoneID))  
        {
            return true;
        }
        return false;
    }

    private void OnVideoFinish()
    {    
        // The reward is granted before the flag is cleared.
        Interface.Instance.GetRewardForVideo();
        isWatching = false;
    }

    private void OnVideoSkip()
    {
        isWatching = false;
        Debug.Log("Video was skipped...");        
    }

    private void OnVideoFail()
    {
        isWatching = false;
        Debug.Log("Video not showed");
    }
}
