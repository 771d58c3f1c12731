/*
 * Counts player entries into the trigger, copies the count to Global.targetLap every frame and
 * sets success once it reaches Global.totalLap, which Start sets from lap.
 */
using UnityEngine;
using UnityEngine.UI;

public class LapCounter : MonoBehaviour {

	bool isTriger;
	public int lap;
	int lapCount;
	public string playerTag = "Player";

	void Start() {

		Global.totalLap = lap;
		Global.targetLap = 0;

	}


	void Update () {
		Global.targetLap = lapCount;
	}

	void OnTriggerEnter (Collider other){
		if (!isTriger && other.gameObject.tag == playerTag) {
		
				lapCount += 1;
				Global.targetLap = lapCount;
				print (Global.targetLap);
				if (Global.targetLap >= Global.totalLap) {
					Global.isSuccess = true;
				} 
		}
	}
	

}
