/*
 * Switches between manual and autofire control. Start highlights the mode StatsController reports,
 * and each Enable method swaps the two button highlights through SendMessage and stores the choice
 * in StatsController.
 */
using UnityEngine;

public class OptionsScreen : MonoBehaviour
{
    public GameObject ButtonManual;
    public GameObject ButtonAutofire;
	void Start ()
	{
	    if (StatsController.isAutoControl())
	    {
	        EnableAuto();
	    }
	    else
	    {
	        EnableManual();
	    }
	}

    public void EnableManual()
    {
        ButtonAutofire.SendMessage("MarkUnselected");
        ButtonManual.SendMessage("MarkSelected");
        StatsController.setAutoControl(false);

    }

    public void EnableAuto()
    {
        ButtonAutofire.SendMessage("MarkSelected");
        ButtonManual.SendMessage("MarkUnselected");
        StatsController.setAutoControl(true);
    }
	
	// Update is called once per frame
	void Update () {
	
	}
}
