/// <summary>
/// The game's one analytics tracker, ready before any script's Start sends a hit.
/// </summary>
public static class Analytics {
	public static GoogleUniversalAnalytics gua = new GoogleUniversalAnalytics();
}
