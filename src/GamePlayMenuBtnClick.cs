/*
 * Relays UI button clicks and animation events by name to the GamePlay component on the object
 * named GamePlay.
 */
using UnityEngine;

public class GamePlayMenuBtnClick : MonoBehaviour {
	GamePlay gamePlay;
	// Use this for initialization
	void Start () {
		gamePlay = GameObject.Find("GamePlay").GetComponent<GamePlay>();
	}

	public void BtnClicked(string btnName) {
		gamePlay.ButtonClicked(btnName);
	}
	public void AnEvent(string eventName) {
		gamePlay.AnimEvent(eventName);
	}

}
