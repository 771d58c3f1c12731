using UnityEngine;

/// <summary>
/// The level's time limit. levelHandler sets targetTime and enables it; at zero the level is lost.
/// </summary>
public class Timer : MonoBehaviour {
	public float targetTime;
	public AudioSource audioSource;

	void Update () {
		if (Global.isGameStarted && !Global.isGameOver && !Global.isSuccess) {
			targetTime -= Time.deltaTime;
			if (targetTime <= 0) {
				Global.isGameOver = true;
			}
		}
	}
}
