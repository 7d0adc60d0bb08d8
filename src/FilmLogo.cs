using System.Collections.Generic;
using UnityEngine;

public class FilmLogo : MonoBehaviour
{
    public List<GameObject> Levels;
    private int level=0;
	// Use this for initialization
	void Start () 
    {
        // Waits 7 s, then shows one more entry of Levels each second in list order, stopping once
        // all are shown.
        InvokeRepeating("EnableLevel", 7f, 1f);
	}

    // Update is called once per frame

    void Update()
    {

    }
    /// <summary>
    /// //Roll film
    /// </summary>
    void EnableLevel()
    {
        if (level < Levels.Count)
        {
            GameObject obj = Levels[level];
            obj.SetActive(true);
            level++;
        }
        else
        {
            CancelInvoke("EnableLevel");
        }
    }
}
