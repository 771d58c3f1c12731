/*
 * Relays animation event names from animated objects to the spawned MainMenu's AnimEvent handler.
 */
using UnityEngine;

public class MainMenuAnimController : MonoBehaviour {	
	private MainMenu mainMenu;
	
	private void Start()
	{
		mainMenu = GameObject.Find("MainMenu(Clone)").GetComponent<MainMenu>();
	}

	public void AnimEvent(string eventName)
	{		
		mainMenu.AnimEvent(eventName);
	}
}
