/*
 * Sets up the planet and level selection screen from StatsController.progress, which counts four
 * steps per planet: three sublevels, then a boss. loadPlanets opens each reached planet, sets its
 * sublevels through LevelPlanet, and enables a planet's EarthController and collider once its
 * three sublevels are done. It also unlocks the survival button from the second planet on and
 * places a boss Play label when the boss is next. The LevelN and Boss methods receive menu
 * messages and start a level through Interface.
 */
using UnityEngine;
using System.Collections.Generic;

public class LevelMenu : MonoBehaviour {

	public List<GameObject> LevelList;
	public List<GameObject> HiddenLevels;
	public List<GameObject> PlanetList;

	public GameObject SurvivalButton;
	public GameObject LockedSurvival;

	public GameObject Message;

	private GameObject PlayLabel;

	public static LevelMenu Instance;

	void Awake(){
		Instance = this;
	}

	void Start () {
	
	}

	/// <summary>
	/// sublevel is the count of finished sublevels, from 0 to 3; for example, 1 marks sublevel 1
	/// complete, 2 current and 3 open, while 3 marks all three complete.
	/// </summary>
	public void loadSubLevels(int level, int sublevel){
		if(level < LevelList.Count){
			for(int i=0; i<3; i++){
				if(i<sublevel){
					LevelList[level].GetComponent<LevelPlanet>().CompleteLevel(i+1);
				} else if(i==sublevel){
					LevelList[level].GetComponent<LevelPlanet>().MakeCurrent(i+1);
				} else {
					LevelList[level].GetComponent<LevelPlanet>().OpenSublevel(i+1);
				}
			}
		}
	}

	public void loadPlanets(){
		int progress = StatsController.progress;
		// For example, progress 6 gives planet 1; planet 0 computes 6, is clamped to 3 and
		// activated, while planet 1 gets sublevel 2 and stays inactive.
		int planet = progress/4;
		for(int i=0; i<=planet; i++){
			openPlanet(i);
			int sublevel = progress - i*4; // extraction of sublevel
			if(sublevel >= 3) {
				sublevel = 3;
				activatePlanet(i);
			}
			else deactivatePlanet(i);
			loadSubLevels(i, sublevel);
		}
		Message.SetActive(false);
		// Survival unlocks once progress reaches 4, that is, once the second planet is reached.
		if(planet>=1) {
			LockedSurvival.SetActive(false);
			SurvivalButton.SetActive(true);
		} else {
			LockedSurvival.SetActive(true);
			SurvivalButton.SetActive(false);
		}

		// The old boss label is removed on every reload so that labels do not pile up.
		if(PlayLabel != null){
			Destroy(PlayLabel);
		}
		// (progress + 1) % 4 == 0 means the boss step is next; for example, progress 7 puts the
		// label on planet 1 with value 2, so a click calls Boss(2).
		if((progress + 1) % 4 == 0 && planet >=0 && planet < 6){
			PlayLabel = LevelList[planet].GetComponent<LevelPlanet>().SetBossPlay();
			MenuObject level = PlayLabel.GetComponent<MenuObject>();
			level.Target = gameObject;
			level.message = "Boss";
			level.value = planet + 1;
		}
	}
	
	public void OnLocked(){
		Message.SetActive(true);
	}

	public void closeAll(){
		// Starts at 1, so planet 0 is never hidden or deactivated here.
		for(int i=1; i <6; i++){
			closePlanet(i);
			deactivatePlanet(i);
		}
	}

	/// <summary>
	/// Planet 0 has no hidden cover; planet n maps to HiddenLevels[n - 1].
	/// </summary>
	public void openPlanet(int number){
		if(number >=1 && number < 6){
			HiddenLevels[number-1].SetActive(false);
			LevelList[number].SetActive(true);
		}
	}
	
	public void deactivatePlanet(int number){
		if(number>=0&&number <6){
			GameObject Planet = PlanetList[number];
			Planet.GetComponent<EarthController>().enabled = false;
			Planet.collider.enabled = false;
		}
	}

	public void activatePlanet(int number){
		if(number>=0 && number <6){
			GameObject Planet = PlanetList[number];
			Planet.GetComponent<EarthController>().enabled = true;
			Planet.collider.enabled = true;
		}
	}
	
	public void closePlanet(int number){
		if(number >=1 && number < 6){
			HiddenLevels[number-1].SetActive(true);
			LevelList[number].SetActive(false);
		}
	}

	public void Level1(int sublevel){
		// Sublevels outside 1 to 3 are ignored.
		if(sublevel>0 && sublevel<=3)Interface.Instance.StartLevel(1, sublevel, false);
	}

	public void Level2(int sublevel){
		if(sublevel>0 && sublevel<=3)Interface.Instance.StartLevel(2, sublevel, false);
	}

	public void Level3(int sublevel){
		if(sublevel>0 && sublevel<=3)Interface.Instance.StartLevel(3, sublevel, false);
	}

	public void Level4(int sublevel){
		if(sublevel>0 && sublevel<=3)Interface.Instance.StartLevel(4, sublevel, false);
	}

	public void Level5(int sublevel){
		if(sublevel>0 && sublevel<=3)Interface.Instance.StartLevel(5, sublevel, false);
	}

	public void Level6(int sublevel){
		if(sublevel>0 && sublevel<=3)Interface.Instance.StartLevel(6, sublevel, false);
	}

	public void Boss(int number){
		// A boss is started as stage 4 of its level.
		if(number>=1 && number <=6) Interface.Instance.StartLevel(number, 4, false);
	}

}
