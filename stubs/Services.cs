// Stand-ins for outside services: Google Play Games (no one signs in), Unity Ads (an empty video that
// always finishes) and Google Universal Analytics (each hit is written to the log, nothing is sent).
using System;
using System.Collections.Generic;
using UnityEngine;

namespace GooglePlayGames
{
	public class PlayGamesPlatform
	{
		static readonly PlayGamesPlatform instance = new PlayGamesPlatform();
		public static PlayGamesPlatform Instance { get { return instance; } }
		public bool IsAuthenticated() { return false; }
	}
}

public static class UnityAdsHelper
{
	public static bool isSupported { get { return true; } }
	public static bool isInitialized { get { return true; } }
	public static bool IsReady(string zoneId) { return true; }
	public static void ShowAd(string zoneId, Action onFinished, Action onSkipped, Action onFailed)
	{
		Debug.Log("Ads: an empty video was shown to its end");
		if (onFinished != null) onFinished();
	}
}

public class GoogleUniversalAnalytics
{
	public enum HitType { Screenview, Event }
	string hit;

	public void beginHit(HitType type) { hit = type.ToString().ToLowerInvariant(); }
	public void addScreenResolution(int width, int height) { hit += " " + width + "x" + height; }
	public void addScreenName(string name) { hit += " " + name; }
	public void sendHit() { Log(hit); }
	public void sendEventHit(string category, string action, string label = null, int value = -1)
	{
		Log("event " + category + " " + action + (label != null ? " " + label : "") + (value >= 0 ? " " + value : ""));
	}
	static void Log(string text) { Debug.Log("analytics: " + text); }
}
