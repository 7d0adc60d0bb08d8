/*
 * Moves the player's ship through two paths that share its transform. SetTarget receives
 * ScreenJoystick touches and tweens the ship to the touched point at 90 units per second. While
 * the level runs and controls are allowed, FixedUpdate applies the _localSpeed set by the
 * UpdateController overloads. It also blocks motion past ±80 on x and ±50 on y, adds an idle bob,
 * and on mobile tilts the ship from its vertical movement.
 */
using System;
using UnityEngine;

public class MovementController : MonoBehaviour
{
	private PlayerController player;
    public Rect Limits = new Rect(-5, -3, 150, 30);

    private Vector2 _localSpeed = new Vector2();

    public Vector2 _localSpeedLimit = new Vector2(30f, 130f);
    private float Acceleration = 50f;

    public float SlowModifier = 1.0f;

    private float angle;
    private Quaternion rotation = Quaternion.identity;
    private Vector3 angles = Vector3.zero;

    private Vector3 prevPosition;
    private Vector3 deltaPosition;

    public static Boolean ShipActive = false;

    private Transform T;

    private Vector3 TargetPosition = Vector3.one;
    private float Speed = 90.0f;

	// Use this for initialization
	void Start()
	{
        T = transform;
        player = GetComponent<PlayerController>();
        prevPosition = T.position;

		ScreenJoystick.onTouch = SetTarget;
	}

	public void SetTarget(Vector3 position)
	{
        if (GameController.allowControls)
        {
            // A repeated point is ignored so the running tween is not restarted; otherwise any
            // running tween on T is killed first. The duration is distance over Speed, so 45 units
            // takes 0.5 s.
            if (position != TargetPosition)
            {
                Go.killAllTweensWithTarget(T);

                float time = Vector3.Distance(T.position, position) / Speed;
                GoTweenConfig config = new GoTweenConfig()
                    .setEaseType(GoEaseType.Linear)
                    .setUpdateType(GoUpdateType.FixedUpdate)
                    .position(position);


                Go.to(T, time, config);
                TargetPosition = position;
            }
        }
	}

    public void setAcceleration(float a)
    {
        if (GameController.Mobile)
        {
            Acceleration = a * 2.0f;
        }
        else
        {
            Acceleration = a;
        }
    }

    public void RotateAxis(Vector3 direction)
    {
       

        if (player!=null)
        {
            // Tilts one degree per call toward ±30 while vertical movement exceeds 0.1, and back
            // one degree toward 0 otherwise; angle tracks the total tilt.
            if (direction.y > 0.1f)
            {
                if (angle < 30)
                {
                    T.Rotate(1f, 0f, 0f);
                    angle += 1;
                }

            }else if (direction.y < -0.1f)
            {
                if (angle > - 30)
                {
                    T.Rotate(-1f, 0f, 0f);
                    angle -= 1;
                }
            }
            else
            {
                if (angle > 0)
                {
                    angle -= 1;
                    T.Rotate(-1f, 0f, 0f);
                }
                else if (angle < 0)
                {
                    angle += 1;
                    T.Rotate(1f, 0f, 0f);
                }
            }
        }
    }

    public void UpdateController(Vector2 movement)
    {
        if (GameController.Mobile)
        {
            _localSpeed = movement;
        }
    }

    public void UpdateController(Boolean f,Boolean b,Boolean u,Boolean d)
    {
        // A held key sets its axis to ±1. Each else branch assigns the opposite sign and then
        // zeroes it, so releasing a key leaves that axis at 0. When opposite keys are both held,
        // the one checked second (b or d) wins.
        if (f)
        {
            _localSpeed.x = 1;
        }else if (_localSpeed.x>0)
        {
            _localSpeed.x = -1;
            if (_localSpeed.x < 0)
            {
                _localSpeed.x = 0;
            }
        }

        if (b)
        {
            _localSpeed.x = -1;
        }else if (_localSpeed.x<0)
        {
            _localSpeed.x = 1;
            if (_localSpeed.x > 0)
            {
                _localSpeed.x = 0;
            }
        }


        if (u)
        {
            _localSpeed.y = 1;
        }
        else if (_localSpeed.y > 0)
        {
            _localSpeed.y = -1;
            if (_localSpeed.y < 0)
            {
                _localSpeed.y = 0;
            }
        }

        if (d)
        {
            _localSpeed.y = -1;
        }
        else if (_localSpeed.y < 0)
        {
            _localSpeed.y = 1;
            if (_localSpeed.y > 0)
            {
                _localSpeed.y = 0;
            }
        }
    }

	void FixedUpdate()
	{

        if (!GameController.end_level && !Interface.BuildMode && GameController.allowControls)
        {
            // With keyboard values of ±1 these limits are never reached; they only bound vectors
            // passed to the mobile overload.
            _localSpeed.x = Mathf.Clamp(_localSpeed.x, -_localSpeedLimit.x, _localSpeedLimit.x);
            _localSpeed.y = Mathf.Clamp(_localSpeed.y, -_localSpeedLimit.y, _localSpeedLimit.y);


            // Each bound only blocks motion heading further out, so a ship past an edge can still
            // move back.
            if (T.position.x <= -80 && _localSpeed.x < 0)
            {
                _localSpeed.x = 0;
            }

            if (T.position.y >= 50 && _localSpeed.y > 0)
            {
                _localSpeed.y = 0;
            }

            if (T.position.y <= -50 && _localSpeed.y < 0)
            {
                _localSpeed.y = 0;
            }


            if (T.position.x >= 80 && _localSpeed.x > 0)
            {
                _localSpeed.x = 0;
            }
            
            float offset = 0;
            if (!ShipActive)
            {
                // While the ship is inactive it bobs by ±0.2 on x: each step adds the change of the
                // sine since the last step.
                offset = (Mathf.Sin(Time.time * 3.0f) - Mathf.Sin((Time.time - Time.deltaTime) * 3.0f)) * 0.2f;
            }

            // Only the y change is recorded and deltaPosition.x stays 0, so RotateAxis reacts to
            // vertical movement only.
            deltaPosition.y = T.position.y - prevPosition.y;
            prevPosition = T.position;

            if (GameController.Instance.isMobile)
            {
               RotateAxis(deltaPosition);
            }
            

            // The step's displacement is speed × Acceleration × deltaTime × SlowModifier, so 1 ×
            // 50 × 0.02 × 1 moves 1 unit; z is forced to 0.
            float _localPositionX = T.localPosition.x + _localSpeed.x * Acceleration * Time.deltaTime * SlowModifier + offset;
            float _localPositionY = T.localPosition.y + _localSpeed.y * Acceleration * Time.deltaTime * SlowModifier;

            T.localPosition = new Vector3(_localPositionX, _localPositionY, 0.0f);
        }
    }
}
