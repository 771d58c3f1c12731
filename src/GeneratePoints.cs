/*
 * Spawns enemies at random spawn points, capped at three objects tagged Enemy. WalkOnAtATime and
 * WalkAndRun run the same steps. They act only while Global.genObjs is set and the game is not
 * paused, over or won, and then pick a random ObjectRoot and instantiate a random prefab at its
 * generatePoint.
 */
using UnityEngine;

public class GeneratePoints : MonoBehaviour {
	
	public GameObject[] generateObjects;
	public ObjectRoot[] objectRoot;
	public AnimationClip[] walkAnimationList;
	public AnimationClip[] runAnimationList;
	private int totalObjs2Gen = 0;
	private int totalGeneratedObjs = 0;
	public float walkSpeed = 1.0f;
	public float runSpeed = 2.0f;

	[System.Serializable]
	public class WalkPoints{
		public Transform[] points;
	}

	[System.Serializable]
	public class ObjectRoot {
		public WalkPoints[] walkPoints;
		public Transform generatePoint;
	}

	// Use this for initialization
	void Start () {
	}

	void WalkOnAtATime(){
		if(Global.genObjs && !Global.isPause && !Global.isGameOver && !Global.isSuccess){
			GameObject[] walkingObjs = GameObject.FindGameObjectsWithTag("Enemy");
			// With three or more Enemy-tagged objects already in the scene, this call spawns
			// nothing.
			if(walkingObjs.Length >= 3) return;
			totalGeneratedObjs+=1;

			// The int overload of Random.Range excludes its upper bound, so indexes run from 0 to
			// Length-1.
			ObjectRoot randomRoot = objectRoot[Random.Range(0, objectRoot.Length)];
			Instantiate(generateObjects[Random.Range(0, generateObjects.Length)], randomRoot.generatePoint.position, Quaternion.identity);
		}
	}

	void WalkAndRun(){
		if(Global.genObjs && !Global.isPause && !Global.isGameOver && !Global.isSuccess){
			GameObject[] walkingObjs = GameObject.FindGameObjectsWithTag("Enemy");
			if(walkingObjs.Length >= 3) return;
			totalGeneratedObjs+=1;
			
			ObjectRoot randomRoot = objectRoot[Random.Range(0, objectRoot.Length)];
			Instantiate(generateObjects[Random.Range(0, generateObjects.Length)], randomRoot.generatePoint.position, Quaternion.identity);
		}
		
	}
}
