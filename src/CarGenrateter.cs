/*
 * Spawns the car prefab indexed by Global.currentCar at genratePoint, unrotated, when the object
 * starts.
 */
using UnityEngine;

public class CarGenrateter : MonoBehaviour {

	public Transform genratePoint;
	public GameObject[] objectToGenrate;
	public int index;
	// Use this for initialization
	void Start () {
		index = Global.currentCar;
		Instantiate(objectToGenrate[index], genratePoint.transform.position,Quaternion.identity);
	}

}
