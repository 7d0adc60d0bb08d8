/*
 * Each frame, turns a touch into a world point on RaycastBox and passes it to the static onTouch
 * callback. On non-mobile builds, a held left mouse button counts as a touch when
 * GameController.SimulateMobile is set. Nothing runs while the game is paused or controls are
 * disabled. A touch whose ray hits any SkillZones collider is dropped, so those areas do not
 * trigger it.
 */
using UnityEngine;

public class ScreenJoystick : MonoBehaviour
{
    public static System.Action<Vector3> onTouch;

    public BoxCollider RaycastBox;
    public BoxCollider[] SkillZones;

    private Vector3 screenPoint;

    private bool hasTouch;

    private RaycastHit Hit;

    private Ray R;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        if (!GameController.isPauseMode) {
            if (GameController.allowControls) {
                if (Application.isMobilePlatform) {
                    if (Input.touchCount > 0) {
                        Touch touch = Input.GetTouch(0);

                        screenPoint = touch.position;
                        hasTouch = true;
                    }
                } else {
                    if (GameController.Instance.SimulateMobile) {
                        if (Input.GetMouseButton(0)) {
                            screenPoint = Input.mousePosition;
                            hasTouch = true;
                        }
                    }
                }

                // Ray casting only happens while some listener is subscribed to onTouch.
                if (onTouch != null) {

                    if (hasTouch) {
                        R = Camera.main.ScreenPointToRay(screenPoint);
                    
                        foreach (var zone in SkillZones) {
                            // If any skill zone is hit, the touch is dropped even when RaycastBox
                            // is also hit.
                            if (zone.Raycast(R, out Hit, 200.0f)) {
                                hasTouch = false;
                            }
                        }

                        // Both casts use a 200-unit ray, so a box farther than that from the
                        // camera never reports a point.
                        if (RaycastBox.Raycast(R, out Hit, 200.0f) && hasTouch) {
                            onTouch(Hit.point);
                        }
                    }
                }
            }
        }
    }

}
