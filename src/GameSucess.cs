/*
 * Finish or lap trigger for the player. With isSucess set, a player entry sets Global.isSuccess at
 * once; with isCounter set, entries are counted against Global.targetLap, which Start takes from
 * lap. With colliderControl set, player or enemy-tagged entries toggle ObjectsShow and
 * ObjectsHide. An enemy reaching an isSucess trigger first sets Global.isGameOver.
 */
using UnityEngine;

public class GameSucess : MonoBehaviour {

	bool isTriger;
	public bool isCounter;

	public int lap;
	int lapcount;

	public bool isSucess;
	public bool colliderControl;

	public string playerTag = "Player";
	public string enemyTag = "AI";
	public GameObject[] ObjectsShow;
	public GameObject[] ObjectsHide;

	void Start(){
		Global.targetLap = lap;
	}

	void OnTriggerEnter (Collider other)
	{
		// isTriger latches after an outcome, so later entries of any tag are ignored.
		if(!isTriger && other.gameObject.tag == playerTag){
			
			if (isSucess) {
				isTriger = true;
				Global.isSuccess = true;	
			} else if (isCounter) {

		
				lapcount += 1;

				Global.totalLap = lapcount;
			print (lapcount);
				if (Global.totalLap >= Global.targetLap) {
					isTriger = true;
					Global.isSuccess = true;	
				} 


			} 


			if (colliderControl) {
				print ("objecShow");
				if (ObjectsShow != null) {
					print ("show");
					foreach (var item in ObjectsShow) {
						item.SetActive (true);
					}
				}


				if (ObjectsHide != null) {
					print ("hide");
					foreach (var item in ObjectsHide) {
						item.SetActive (false);
					}
				}

			}
		}else if(!isTriger && other.gameObject.tag == enemyTag){
			if (colliderControl) {
				print ("objecShow");
				isTriger = true;
				if (ObjectsShow != null) {
					print ("show");
					foreach (var item in ObjectsShow) {
						item.SetActive (true);
					}
				}


				if (ObjectsHide != null) {
					print ("hide");
					foreach (var item in ObjectsHide) {
						item.SetActive (false);
					}
				}
			}

			if (isSucess) {
				print ("sucess");
				isTriger = true;
				Global.isGameOver = true;
				
			} 
		}
	}
}
