/*
 * Draws a level from 0 to 5 as five point objects, sending fillPoint to the first p of them and
 * emptyPoint to the rest; PointBar needs at least five entries.
 */
using UnityEngine;

public class SkillBar : MonoBehaviour
{
	public GameObject[] PointBar;
	
	void Start ()
	{
	}
	
	// Update is called once per frame
	void Update () 
	{
	}

	public void setProgress(int p)
	{
		for (int i=0;i<5;i++)
		{
			if (i<p)
			{
				PointBar[i].SendMessage("fillPoint");
			}
			else
			{
				PointBar[i].SendMessage("emptyPoint");
			}
		}
	}

}
