/*
 * Sweeps a laser back and forth around the z axis between limit1 and limit2 degrees. Meanwhile
 * StartLazer and HideLazer invoke each other, so the beam grows and shrinks on a repeating
 * ten-second cycle.
 */
using UnityEngine;

public class Boss2Behaviour : MonoBehaviour
{

    public Vector3 rotationSpeed;

    public float limit1 = 40f;

    public float limit2 = 320f;

    float direction = 1f;

    float lazer_speed = 0.05f;

    private Vector3 RotationVector;

    private Transform T;

    private Quaternion angle1;

    private Quaternion angle2;

    private float rotor;

    private void Start ()
    {
        T = transform;
        RotationVector = rotationSpeed;
        angle1 = Quaternion.identity;
        angle2 = Quaternion.identity;
        angle1.eulerAngles = new Vector3(0f, 0f, limit1);
        angle2.eulerAngles = new Vector3(0f, 0f, limit2);
        StartLazer();
    }

    private void Update ()
    {
    }

    void StartLazer() {
        var scale = T.localScale;
        scale.x = 0.1f;
        T.localScale = scale;
        scale.x = 1.0f;
        T.scaleTo(3, scale);
        Invoke("HideLazer", 10f);
    }

    void HideLazer() {
        var scale = T.localScale;
        scale.x = 0.1f;
        T.scaleTo(3, scale);
        Invoke("StartLazer", 10f);       
    }

    private void FixedUpdate ()
    {
        if (this.rotor >= 1f)
        {
            this.direction = -1f;
        }
        else if (this.rotor <= 0f)
        {
            this.direction = 1f;
        }
        // rotor runs between 0 and 1 at 0.05 per second, so one sweep takes about 20 seconds. It
        // may slightly overshoot an end before the checks above turn it around.
        this.rotor += this.direction * Time.deltaTime * this.lazer_speed;

        T.rotation = Quaternion.Lerp (this.angle1, this.angle2, this.rotor);
    }
}
