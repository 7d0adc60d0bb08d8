/*
 * Shows an average frame rate while the text is enabled. Each frame adds timeScale / deltaTime, so
 * a 0.02 second frame adds 50, and every updateInterval seconds it prints the mean and resets.
 */
using UnityEngine;

public class FPS : MonoBehaviour
{
    public GUIText FPSText;
    public float updateInterval = 0.5F;
    private float accum = 0;
    private int frames = 0;
    private float timeleft;

    void Start()
    {
        timeleft = this.updateInterval;
    }

    void Update()
    {
        if (FPSText.enabled)
        {
            timeleft -= Time.deltaTime;
            accum += (Time.timeScale / Time.deltaTime);
            ++frames;

            if (timeleft <= 0.0)
            {
                FPSText.text = "fps  " + (accum / frames).ToString("f2");
                timeleft = updateInterval;
                accum = 0;
                frames = 0;
            }
        }
    }
}
