/*
 * Wires the UIScrollBar on the same object so that, for the VolumeControl type, each change of its
 * value is passed to SoundController as the new volume.
 */
using UnityEngine;

public class ScrollTrigger : MonoBehaviour
{
    public enum TriggerType
    {
        VolumeControl
    }

    public TriggerType Type;

    // Use this for initialization
    void Start()
    {
        GetComponent<UIScrollBar>().onChange = OnChange;
    }

    public void OnChange(UIScrollBar bar)
    {
        if (Type == TriggerType.VolumeControl) {
            float value = bar.scrollValue;
            SoundController.Instance.SetVolume(value);
        }
    }

}
