/*
 * Animates an object's x and y scale from zero up to a radius set by setScale. When Reverse is on
 * it then shrinks back down. At the end it deactivates the object and hands it to ObjectStorage's
 * trash. With loop set, it keeps growing and shrinking and never hides.
 */
using UnityEngine;

public class Effect : MonoBehaviour
{
    private Transform T;

    public bool Reverse = true;

    private float radius;

    private float speed;

    private float smoothSpeed;

    private float smooth;

    private Vector3 scaleVector = new Vector3 (0f, 0f, 1f);

    private bool hasTarget;

    private float destroyTime = 1f;

    private float startRadius;

    private bool reverse_state;

    private bool hidden;

    public bool loop;

    private void Awake () {
      T = transform;
    }

    private void Start()
    {
        // Without a prior setScale, speed is zero and hasTarget is false, so the object stays at
        // zero scale.
        smoothSpeed = speed * 0.1f;
        smooth = 0f;
        transform.localScale = scaleVector;
    }

    private void FixedUpdate()
    {
        if (hasTarget && !hidden)
        {
            if (smooth <= 1f)
            {
                // Each step adds 0.1 / time; setScale(100, 2) adds 0.05, so one pass takes about
                // 20 physics steps.
                smooth += smoothSpeed;
                scaleVector.x = Mathf.Lerp(startRadius, radius, smooth);
                scaleVector.y = scaleVector.x;
                T.localScale = scaleVector;
            }
            else
            {
                if (Reverse && !reverse_state)
                {
                    // Swapping the ends makes the next pass run from the radius back to the start,
                    // for example 0 to 100 and then 100 to 0.
                    float r = startRadius;
                    startRadius = radius;
                    radius = r;
                    smooth = 0f;
                    if (!loop) reverse_state = true;
                 }
                else
                {
                    Hide();
                }
            }
        }
    }

    void Hide()
    {
        hidden = true;
        gameObject.SetActive(false);
        Destroy();
    }

    public void setScale(float R, float time)
    {
        radius = R;
        speed = 1f / time;
        smooth = 0f;
        smoothSpeed = speed * 0.1f;
        destroyTime = time;
        hasTarget = true;
    }

    void Destroy() {
        ObjectStorage.Instance.AddTrash(gameObject);
    } 
}
