/*
 * Writes a player's name, rank and score into three optional UI Text fields, skipping any field
 * left unassigned; LeaderList calls SetInfo once for each tab it fills.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayerInfo : MonoBehaviour {

	public UnityEngine.UI.Text NameText;
	public UnityEngine.UI.Text RankText;
	public UnityEngine.UI.Text ScoresText;

	void Awake(){

	}

	void Update () {
	
	}

	public void SetInfo(string player, int rank, int scores){
		if (NameText != null) {
			NameText.text = player;
		}
		if (RankText != null) {
			RankText.text = rank.ToString();
		}
		if (ScoresText != null) {
			ScoresText.text = scores.ToString();
		}
	}
}
