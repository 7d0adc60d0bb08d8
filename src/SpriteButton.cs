using UnityEngine;

/// <summary>
/// Hover scales the button to Scale; leaving or clicking scales it back. The tweens ignore
/// timeScale, so they still run in a paused menu.
/// </summary>
public class SpriteButton : MonoBehaviour {

	public Vector3 Scale;
	public float TimeToScale;
	public GameObject Target;
	public GameObject AnimationTarget;
	public string Message;
	public bool ScaleTarget = false;
	private Vector3 InitialScale = Vector3.one;
	private Vector3 InitialTargetScale = Vector3.one;

	// Use this for initialization
	void Start () {
		// The scales at start are the rest scales that exit and click return to.
		InitialScale = transform.localScale;
		if (ScaleTarget) {
			InitialTargetScale = AnimationTarget.transform.localScale;
		}
	}
	
	// Update is called once per frame
	void Update () {
	}

	void OnMouseEnter(){
		if (ScaleTarget) {
			iTween.ScaleTo(AnimationTarget, Scale, TimeToScale);
		}
		GoTweenConfig config = new GoTweenConfig();
		config.setUpdateType(GoUpdateType.TimeScaleIndependentUpdate);
		config.scale(Scale, false);
		Go.to(transform, TimeToScale, config);
	}

	void OnMouseExit() {
		if (ScaleTarget) {
			iTween.ScaleTo(AnimationTarget, InitialTargetScale, TimeToScale);
		}
		GoTweenConfig config = new GoTweenConfig();
		config.setUpdateType(GoUpdateType.TimeScaleIndependentUpdate);
		config.scale(InitialScale, false);
		Go.to(transform, TimeToScale, config);
	}

	void OnMouseDown() {
		// Target must have Message: without DontRequireReceiver, Unity logs an error when no
		// receiver exists.
		Target.SendMessage(Message);
		OnMouseExit();
	}

}
