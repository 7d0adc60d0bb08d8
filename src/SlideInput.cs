/*
 * Turns a press-and-drag on this object's BoxCollider into a drag vector and sends it by
 * SendMessage to Method on Receiver. The vector is the current hit point minus the start hit
 * point, in world x and y. Desktop uses the mouse and mobile uses the first touch. Messages are
 * throttled to at most one per ScrollSpeed seconds of unscaled time. With acceleration on, that
 * interval shrinks as the drag grows along SlideDirection.
 */
using UnityEngine;

public class SlideInput : MonoBehaviour {

	public enum Direction
	{
		vertical,
		horizontal
	}

	private BoxCollider thisCollider;
	private Ray R;
    private Vector2 FirstTouch;
	private Vector2 FloatingTouch;
	private Vector2 ResultVector;
	public GameObject Receiver;
	public string Method;
	private bool sliding;
	private bool touchStarted;
	public float ScrollSpeed;
	private float scroll_start;
	public bool acceleration;
	public Direction SlideDirection;
	public float acc_normal = 10f;
	public bool allow_static;

	// Use this for initialization
	void Start () {
        thisCollider = GetComponent<BoxCollider>();
	}
	
	// Update is called once per frame
	void Update () {
        bool startSlide = false;
        if (!Application.isMobilePlatform) {
            R = Camera.main.ScreenPointToRay(Input.mousePosition);
            // A slide can only start on the frame the button goes down; releasing the button ends
            // it.
            startSlide = Input.GetMouseButtonDown(0);
            if (Input.GetMouseButtonUp(0))
            {
			    sliding = false;
            }
        }
        else
        {
            if (Input.touchCount > 0) {
                Touch touch = Input.GetTouch(0);
                R = Camera.main.ScreenPointToRay(touch.position);
				if (touch.phase == TouchPhase.Began) {
					startSlide = true;
					touchStarted = false;
				}
				// Unless allow_static is set, a finger that is touching but not moving stops the
				// slide; moving again resumes it only for a touch that began on this collider.
				if (touch.phase == TouchPhase.Moved) {
					sliding = touchStarted;
				}else if (!allow_static) {
					sliding = false;
				}
				if (touch.phase == TouchPhase.Ended) {
					sliding = false;
				}
            }
		}

		RaycastHit Hit;
		// A press starts a slide only when it hits the collider, and the drag only updates while
		// the ray stays over the collider.
		if (thisCollider.Raycast(R, out Hit, 200.0f)) {
			if (startSlide) {
				FirstTouch.x = Hit.point.x;
				FirstTouch.y = Hit.point.y;
				sliding = true;
				touchStarted = true;
            } else if (sliding) {
				FloatingTouch.x = Hit.point.x;
				FloatingTouch.y = Hit.point.y;
				ResultVector.x = FloatingTouch.x - FirstTouch.x;
				ResultVector.y = FloatingTouch.y - FirstTouch.y;
					float normal = 1;
					if (acceleration) {
						if (SlideDirection == Direction.vertical) {
							if (Mathf.Abs(ResultVector.y) > 0) {
								// With acc_normal 10, a 20-unit drag gives normal 0.5 and halves
								// the interval, while a 5-unit drag gives 2 and doubles it.
								normal = Mathf.Abs(acc_normal/ResultVector.y);
							}
						} else {
							if (Mathf.Abs(ResultVector.x) > 0) {
								normal = Mathf.Abs(acc_normal/ResultVector.x);
							}
						}
					}
				// Unscaled time keeps the messages flowing while Time.timeScale is 0.
				if (Time.unscaledTime - scroll_start > ScrollSpeed * normal) {
					scroll_start = Time.unscaledTime;
					if (Receiver != null) {
						Receiver.SendMessage(Method, ResultVector, SendMessageOptions.DontRequireReceiver);
					}
				}
            }
        }
	}
}
