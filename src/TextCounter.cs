/*
 * Counts a reward up on a GUIText. From Start, UpdateText runs every speed seconds and raises the
 * shown number by step until it reaches RewardCount. Three seconds after that, FinishFunction
 * receives the reward type.
 */
using UnityEngine;

public class TextCounter : MonoBehaviour {

	public GUIText text;
	private int step = 5;
	private int current_index;
	public float speed;
	public System.Action<int> FinishFunction;
	private int RewardType;
	private int RewardCount;
	public string prefix = "+";
	// Use this for initialization
	void Start () {
		// speed is read only here, so SetCounterSpeed after Start does not change the running
		// repeat.
		InvokeRepeating("UpdateText", 0, speed);
	}

	public void SetReward(int type, int count)
	{
		RewardType = type;
		RewardCount = count;
	}

	public void SetCounterSpeed(float sp) {
		speed = sp;
	}

	public void SetSpeed(int s) {
		step = s;
	}

	void UpdateText() {
		if (current_index < RewardCount) {
			// The count can pass the target: with a count of 12 and a step of 5, it shows +5, +10,
			// +15.
			current_index += step;
			text.text = prefix + current_index;
		} else {
			CancelInvoke("UpdateText");
			Invoke("SendCallback", 3f);
		}
	}

	void SendCallback()
	{
		if (FinishFunction != null) {
			FinishFunction(RewardType);
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
