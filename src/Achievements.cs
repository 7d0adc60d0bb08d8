/*
 * Holds achievement identifiers as static strings and marks them complete on the platform's social
 * service. Unlock reports 100 percent progress through Unity's Social API, but only when the
 * StatsController singleton's BuildMode is GooglePlay; for any other store type it does nothing.
 */
using UnityEngine;

public class Achievements : MonoBehaviour
{
    //Don't forget to add more achievements to your game services console!!!!!!!

    public static string FirstCocktail = "ACHIEVEMENT_ID_FIRST_COCKTAIL";
    /// <summary>
    /// Each identifier is passed unchanged to Social.ReportProgress, so it has to match the
    /// identifier registered for that achievement on the service.
    /// </summary>
    public static string Survivalist = "ACHIEVEMENT_ID_SURVIVALIST";
    public static string Absintium = "ACHIEVEMENT_ID_ABSINTIUM";
    public static string Beerius = "ACHIEVEMENT_ID_BEERIUS";
    public static string Vodkarium = "ACHIEVEMENT_ID_VODKARIUM";
    public static string Wineus = "ACHIEVEMENT_ID_WINEUS";
    public static string Rumium = "ACHIEVEMENT_ID_RUMIUM";
    public static string Curacaus = "ACHIEVEMENT_ID_CURACAUS";
    public static string WalkingDead = "ACHIEVEMENT_ID_WALKING_DEAD";

    public static string MinerUnlocked = "ACHIEVEMENT_ID_MINER_UNLOCKED";
    

	public static string FlappyUnlocked = "ACHIEVEMENT_ID_FLAPPY_UNLOCKED";
    public static string NighthawkUnlocked = "ACHIEVEMENT_ID_NIGHTHAWK_UNLOCKED"; 
    public static string UfoUnlocked = "ACHIEVEMENT_ID_UFO_UNLOCKED";


	public static string DoubleKill = "ACHIEVEMENT_ID_DOUBLE_KILL";
    public static string TripleKill = "ACHIEVEMENT_ID_TRIPLE_KILL";
    public static string Rampage = "ACHIEVEMENT_ID_RAMPAGE";
    public static string Godlike = "ACHIEVEMENT_ID_GODLIKE";
	public static string KingOfUniverse = "ACHIEVEMENT_ID_KING_OF_UNIVERSE";
    public static string BestFriend = "ACHIEVEMENT_ID_BEST_FRIEND";   


	void Start () 
	{		
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}

    //Unlock an achievement
    public static void Unlock(string type)
    {
		
		// This reads StatsController.Instance, which is assigned in that class's Awake, so that
		// object has to exist before any unlock is reported.
		if (StatsController.Instance.BuildMode == StoreType.GooglePlay) 
		{
			// A value of 100.0f reports the achievement as fully complete. The callback ignores
			// the success flag, so a failed report is not noticed here.
			Social.ReportProgress(type, 100.0f, (bool success) => {				           
				
			});
		}
		
    }
}
