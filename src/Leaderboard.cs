/*
 * Builds a leaderboard of 21 tabs under RootObject, starting at local y = 250 and stepping 53
 * units down, mixing a list of named entries with the player's saved best score. Awake gives the
 * names descending scores, OnEnable schedules CreateList through a zero-delay Invoke, and
 * OnDisable destroys the tabs. OnSlide scrolls all tabs together within end limits. It reports any
 * tab that passes near local y = 0 through OnSelectChange.
 */
using System;
using UnityEngine;
using System.Collections.Generic;


/// <summary>
/// Name and score for one entry, used when filling tabs that already exist.
/// </summary>
public class User{
	public string name;
	public int score;
}


public class LeaderList : MonoBehaviour {

	public Transform RootObject;
	
    /// <summary>
    /// Sort comparison that puts higher localPosition.y first, giving top-to-bottom order.
    /// </summary>
    public static int CompareObjects(GameObject obj1, GameObject obj2)
    {
        if (obj1.transform.localPosition.y < obj2.transform.localPosition.y)
            return 1;
        else if (obj1.transform.localPosition.y > obj2.transform.localPosition.y)
            return -1;
        else
            return 0;
    }

	public List<GameObject> Container;
	public float shift_speed;
	
	private GameObject SelectedElement;
	
	private Quaternion q = Quaternion.identity;
	
	private Vector3 slideVector = Vector3.zero;
	private int selected_index;

	public Action<GameObject> OnSelectChange;

	public List<string> PlayerNames;
	/// <summary>
	/// Filled in Awake; a duplicate entry in PlayerNames makes Dictionary.Add throw.
	/// </summary>
	private Dictionary<string,int> PlayerScores = new Dictionary<string, int>();

	public GameObject TabPrefab;

	private float distance = 53;
	
	public float depth = 5f;
	public void Reset(){

	}

	void Awake(){
		// Scores start at 50550 and drop by 2400 to 2890 per name (the integer Random.Range
		// excludes 290), floored at zero; for example, the second name gets between 47660 and
		// 48150.
		int baseline = 50550;
		foreach(string badname in PlayerNames){
			PlayerScores.Add(badname, baseline);
			baseline -= UnityEngine.Random.Range(240,290)*10;
			if(baseline<0) baseline = 0;
		}
	}

	void Start () {
	}

	void OnEnable(){
		Invoke("CreateList",0);
	}

	void OnDisable(){
		Clean();
	}

	/// <summary>
	/// Sorting keeps Container in top-to-bottom order, which OnSlide relies on when it treats index
	/// 0 as the top and the last index as the bottom.
	/// </summary>
	void CreateList(){
		CreateList(true, new List<User>());

	    Container.Sort(CompareObjects);
		

	}

	void Update () {



	}
	
	public void CreateList(bool blank, List<User> list){
		
		Vector3 pos = new Vector3(0,250f,0);
		Vector3 shift = pos;
		// Reuses tabs already in Container in order, writing rank i + 1; a person whose slot is
		// null is skipped and the next person takes that slot.
		if(!blank){			
			int i = 0;
			foreach(User person in list){
				if(Container[i] != null){
					GameObject tab = Container[i];
                    tab.GetComponent<PlayerInfo>().SetInfo(person.name, i + 1, person.score);
					i++;
				}
			}
		} else {
			int highscore = PlayerPrefs.GetInt("BestScore", 0);
			bool selfFlag = false;
            int i = 0;

			// j counts rows and i counts names consumed; the player's row takes a rank without
			// consuming a name.
			for(int j=0; j<21; j++){

                GameObject tab = (GameObject)GameObject.Instantiate(TabPrefab, shift, Quaternion.identity);
                tab.transform.parent = RootObject;
                tab.transform.localPosition = shift;
                tab.transform.localScale = Vector3.one;
				Container.Add(tab);

				int score = 0;
				string name = string.Empty;
				if(i<PlayerNames.Count){
					name = PlayerNames[i];
					score = PlayerScores[name];
				}

				// The player is inserted once, at the first row whose name score is not above the
				// best score, and ties go to the player. For example, a best score of 48000
				// against names scoring 50550 and 47900 gives the player rank 2 and the 47900 name
				// rank 3. After the names run out, score is 0, so an unplaced player takes the
				// next row.
				if(highscore>=score && !selfFlag){
					selfFlag = true;
					tab.GetComponent<PlayerInfo>().SetInfo("- You -", j + 1, highscore);
				} else {
					if(score <= 0) score = 0;
					// Rows past the end of PlayerNames have an empty name and keep the prefab's
					// default content.
					if(name!=string.Empty){
						tab.GetComponent<PlayerInfo>().SetInfo(name, j + 1, score);
						i++;
					}
				}
				shift.y -= distance;
				
			}
		}

	}
	
	public void Clean(){
		foreach(GameObject tab in Container){
			Destroy(tab);
		}
		// A fresh list replaces the old one, so it no longer holds references to destroyed tabs.
		Container = new List<GameObject>();
	}
	
	/// <summary>
	/// pos.y is the drag amount. Positive movement is allowed only while the last tab's local y is
	/// at or below -230, and negative movement only while the first tab's is at or above 250, so
	/// the list stops at its ends.
	/// </summary>
	public void OnSlide(Vector2 pos){
		if(Mathf.Abs(pos.y)>=0f){
			bool Unlock = false;			
			if(pos.y>0){
				GameObject LastElement = Container[Container.Count-1];
				if(LastElement.transform.localPosition.y <= -230f) Unlock = true;
			}
			if(pos.y<0){
				GameObject LastElement = Container[0];
				if(LastElement.transform.localPosition.y >= 250f) Unlock = true;
			}
			int index = 0;
			if(Unlock){
				foreach(GameObject person in Container){
					if(pos.y != 0){
						slideVector.y = pos.y*shift_speed;
						person.transform.Translate(slideVector);
					}					
					// Every tab within 10 units of local y = 0 fires the callback, so with several
					// in range the last one in Container becomes SelectedElement.
					float kx = Mathf.Abs(person.transform.localPosition.y);
					float checkpoint = 10f;
					if(kx < checkpoint){
						SelectedElement = person;
						selected_index = index;
						if(OnSelectChange!=null){
							OnSelectChange(SelectedElement);
						}
					}	
					index ++;
				}
			}
		}
	}
	
}
