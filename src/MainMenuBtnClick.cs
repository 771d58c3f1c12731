/*
 * Relays UI button names to the spawned MainMenu instance's ButtonClicked handler.
 */
using UnityEngine;

public class MainMenuBtnClick : MonoBehaviour {	
	private MainMenu mainMenu;
	
	private void Start()
	{
		mainMenu = GameObject.Find("MainMenu(Clone)").GetComponent<MainMenu>();
	}
	
	public void BtnClicked(string btnName)
	{
		mainMenu.ButtonClicked(btnName);
	}
}
