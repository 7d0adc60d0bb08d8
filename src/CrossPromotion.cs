/*
 * Downloads a JSON game list, picks one entry at random and shows it as a promoted game with an
 * icon and a link. Start hides Content and starts loadGameList. On success, Encode reads three
 * parallel arrays, sets the button link and starts loadImage. loadImage puts the fetched texture
 * on PromoIcon and only then shows Content, so a failed download at either step leaves the
 * promotion hidden.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using MiniJSON;
using UnityEngine;

public class CrossPromotion : MonoBehaviour
{
    public GameButton PromoIcon;
    public GameObject Content;
    string file_url = "https://downloads.example/Server/gamelist.json";

    string GamesFile;

    public static CrossPromotion Instance;
    private string iconURL;

	// Use this for initialization
    void Awake()
    {
        Instance = this;
    }

	void Start ()
	{
	    Content.SetActive(false);
        StartCoroutine(loadGameList());
	}

    public IEnumerator loadGameList()
    {
        WWW temp = new WWW(file_url);
        yield return temp;
        if (temp.isDone && temp.error == null)
        {
            GamesFile = temp.text;

            Encode();
        }
    }

    public void Encode()
    {
        if (GamesFile!=null)
        {
            var dict = Json.Deserialize(GamesFile) as Dictionary<string, System.Object>;
            List<System.Object> dictTitles = (List<System.Object>)dict["gametitles"];
            List<System.Object> dictLinks = (List<System.Object>)dict["links"];
            List<System.Object> dictIcons = (List<System.Object>)dict["iconlinks"];


            // A value in [0,1] times Count-1, rounded, gives an index from 0 to Count-1; with 3
            // titles, 0.8 gives 1.6, which rounds to 2. The link and icon arrays use the same
            // index, so they need at least as many entries as the titles array.
            int index = Mathf.RoundToInt(UnityEngine.Random.value * (dictTitles.Count-1));

            LoadSprite(dictIcons[index].ToString());
            PromoIcon.SetLink(dictLinks[index].ToString());
        }
    }

    public void LoadSprite(string url)
    {
        iconURL = url;

        if (iconURL != null)
        {
            StartCoroutine(loadImage());
        }
    }

    public IEnumerator loadImage()
    {
        WWW temp = new WWW(iconURL);
        yield return temp;
        if (temp.isDone && temp.error == null)
        {
            Texture2D tex = temp.texture;
            PromoIcon.SetSprite(tex );

            Instance.ShowPromotion(true);
        }
    }

    public void ShowPromotion(bool value)
    {
        Content.SetActive(value);
    }
	// Update is called once per frame
	void Update () {
	    
	}
}
