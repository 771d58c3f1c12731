/*
 * Sets up the selected level each time the object is enabled. It resumes time, places a GameOn
 * instance under parentObject, reads the stored level and logs an app event. It then spawns the
 * chosen car and, depending on the level, configures the timer, toggles object groups and spawns
 * enemy cars. Finally it pauses or resumes audio from the stored music setting.
 */
using UnityEngine;
using System.Collections.Generic;

public class levelHandler : MonoBehaviour {
	public string playerTag="Player";
	private int selectedLevel=1;
	public Transform PlayerPosition2;
	public Transform PlayerPosition3;
	public Transform PlayerPosition4;
	public Transform PlayerPosition5;
	public Transform PlayerPosition6;

	public GameObject enemyCar1 ;
	public Transform enemyCarPos1;
	public GameObject enemyCar2;
	public Transform enemyCarPos2;
	public Transform enemyCarPos3;
	public GameObject Player;
	public GameObject menuCam;
	public Transform PlyerGenPos;

	public GameObject [] ObjectsShowInLevel1;
	public GameObject [] ObjectsShowInLevel2;
	public GameObject [] ObjectsShowInLevel3;
	public GameObject [] ObjectsShowInLevel4;
	public GameObject [] ObjectsDestroyInLevel4;
	public GameObject [] ObjectsShowInLevel5;

	public GameObject [] ObjectsShowInLevel6;
	public GameObject [] ObjectsDestroyInLevel6;

	public GameObject [] ObjectsShowInLevel7;
	public GameObject [] ObjectsShowInLevel8;
	public GameObject [] ObjectsShowInLevel9;
	public GameObject [] ObjectsShowInLevel10;

	public Timer timer;

	public GameObject GameOn;
	/// <summary>
	/// Holds the GameOn instance created by the most recent enable.
	/// </summary>
	private GameObject currnetMenus;

	public Transform parentObject; 
	public Transform genratePoint;
	public GameObject[] objectToGenrate;
	private int index;



	void OnEnable(){
		// Restores normal time, so a level started while time was scaled to zero does not stay
		// frozen.
		Time.timeScale = 1f;
		// Level Game On Canvas.
		currnetMenus =Instantiate(GameOn) as GameObject;

		// Passing false keeps the prefab's local layout relative to parentObject instead of
		// preserving its world position.
		currnetMenus.transform.SetParent(parentObject.transform , false);
		// The default is given as the string "1", so a missing key is read as level 1.
		selectedLevel = SecurePlayerPrefs.GetInt("selectedLevel","1",Global.PASSWORD);
		// Log Facebook Event ========================================>
		var parameters = new Dictionary<string, object>();
		parameters["fb_description"]="StartLevel_"+selectedLevel;
		// Sent under the ActivatedApp name; the description carries the level, for example
		// StartLevel_3.
		FB.AppEvents.LogEvent(AppEventName.ActivatedApp,null,parameters);
		// Cleared first, so level 2 and any level with a null timer leave it false.
		Global.useTimer = false;
		// Genrate Car
		if(selectedLevel == 1)
		{
			// Global.currentCar must be a valid index into objectToGenrate. A stored level below 1
			// matches no branch, so no car, timer or enemies are set up.
			index = Global.currentCar;
			Instantiate(objectToGenrate[index], genratePoint.transform.position,Quaternion.identity);

			if(timer != null)
			{
				Global.useTimer = true;
				// Levels 1 and 3 both get 190 seconds.
				timer.targetTime = 190f;
				timer.enabled = true;
			}
			if(ObjectsShowInLevel1!=null)
			{
				foreach(GameObject item in ObjectsShowInLevel1)
				{
					item.SetActive(true);
				}
			}

		}
		else if(selectedLevel == 2)
		{
			index = Global.currentCar;
			Instantiate(objectToGenrate[index], genratePoint.transform.position,Quaternion.identity);
			if(ObjectsShowInLevel2!=null)
			{
				foreach(GameObject item in ObjectsShowInLevel2)
				{
					item.SetActive(true);
				}
			}
			// Two enemies are spawned, one at each of the first two positions.
			Instantiate(enemyCar1,enemyCarPos1.position,Quaternion.identity);
			Instantiate(enemyCar2,enemyCarPos2.position,Quaternion.identity);

		}

		else if(selectedLevel == 3)
		{
			index = Global.currentCar;
			Instantiate(objectToGenrate[index], genratePoint.transform.position,Quaternion.identity);
			if(timer != null)
			{
				Global.useTimer = true;
				timer.targetTime = 190f;
				timer.enabled = true;
			}
			// Level 3 shows the level-2 group rather than a separate one.
			if(ObjectsShowInLevel2!=null)
			{
				foreach(GameObject item in ObjectsShowInLevel2)
				{
					item.SetActive(true);
				}
			}
			Instantiate(enemyCar1,enemyCarPos1.position,Quaternion.identity);
			Instantiate(enemyCar2,enemyCarPos2.position,Quaternion.identity);


		}
		else if(selectedLevel == 4)
		{
			index = Global.currentCar;
			Instantiate(objectToGenrate[index], genratePoint.transform.position,Quaternion.identity);
			// Level 4 hides the level-2 group, shows the level-3 group and spawns no enemies.
			if(ObjectsShowInLevel2!=null)
			{
				foreach(GameObject item in ObjectsShowInLevel2)
				{
					item.SetActive(false);
				}
			}

			if(timer != null)
			{
				Global.useTimer = true;
				timer.targetTime = 360f;
				timer.enabled = true;
			}
			if(ObjectsShowInLevel3!=null)
			{
				foreach(GameObject item in ObjectsShowInLevel3)
				{
					item.SetActive(true);
				}
			}
		}
		else if(selectedLevel >= 5)
		{
			index = Global.currentCar;
			Instantiate(objectToGenrate[index], genratePoint.transform.position,Quaternion.identity);
			if(timer != null)
			{
				Global.useTimer = true;
				// The limit shrinks with the square of the level: level 5 gives 195 - 25 = 170
				// seconds, and level 10 gives 95.
				timer.targetTime = 195f - (selectedLevel * selectedLevel);
				timer.enabled = true;
			}
			if(ObjectsShowInLevel2!=null)
			{
				foreach(GameObject item in ObjectsShowInLevel2)
				{
					item.SetActive(true);
				}
			}
			Instantiate(enemyCar1,enemyCarPos1.position,Quaternion.identity);
			Instantiate(enemyCar2,enemyCarPos2.position,Quaternion.identity);
			// The third enemy reuses the enemyCar1 prefab at enemyCarPos3.
			Instantiate(enemyCar1,enemyCarPos3.position,Quaternion.identity);
		}
		// Only the exact string "True" resumes audio, and a missing key defaults to "True".
		if(SecurePlayerPrefs.GetString("MusicOn","True",Global.PASSWORD) == "True")
		{
			AudioListener.pause = false;
		}
		else
		{
			AudioListener.pause = true;
		}

	}



}
