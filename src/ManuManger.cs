/*
 * Bootstraps the menu scene by spawning the MainMenu prefab on wake, and later switches into
 * gameplay by enabling the gameplay objects and level handler.
 */
using UnityEngine;

public class ManuManger : MonoBehaviour {
	public GameObject MainMenu;
	public GameObject gamePlayManeger;
	public levelHandler levelhandlers;
	public GameObject gamePlay;
	private void Awake(){
		Time.timeScale=1;
		Global.ismainMenu=true;
		Instantiate(MainMenu, transform.position, Quaternion.identity);
	}
	public void gamePlayActive(){
		Time.timeScale=1;
		Global.ismainMenu=false;
		gamePlayManeger.SetActive(true);
		gamePlay.SetActive(true);
		levelhandlers.enabled=true;
		
	}
}
