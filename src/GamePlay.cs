/*
 * Runs the in-level menu flow. Awake resets the shared Global flags, loads ads and reads saved
 * progress. Update watches those flags, toggles pause on Escape and opens the success or game-over
 * menu once when another script sets Global.isSuccess or Global.isGameOver. UI buttons call
 * ButtonClicked and menu animations call AnimEvent. Most paths end by reloading the current scene,
 * which runs Awake again, and progress is kept through SecurePlayerPrefs and flushed with
 * PlayerPrefs.Save.
 */
using UnityEngine;
using System.Collections;
using System;
using UnityEngine.UI;

using Facebook;
using System.Collections.Generic;


public class GamePlay : MonoBehaviour
{

	

	public GameObject gamepause;
	public GameObject gameOver;
	public GameObject gameSucess;
	public GameObject gameOn;

	public GameObject bloodScreen;
	public Transform parentObject;

	
	public Animator rewardAnim;
	public Animator objectiveAnim;
	public Animator rateus;



	/// <summary>
	/// currnetMenu holds the menu instance on screen; each switch destroys it before instantiating
	/// the next, and Update finds it again by name when it is null.
	/// </summary>
	GameObject currnetMenu,bloodPanel;
	public Animator pauseClose;

	public GameObject player;

	public GameObject menuCam;
	public GameObject MainMenu;

	/// <summary>
	/// Latches after the first outcome menu in a scene so the outcome branches in Update open a
	/// menu only once.
	/// </summary>
	bool isRun1stTime;
	Text headShot,lungsShot,bodyShot,total;

	public Text totalDallor;

	public levelHandler gamePlayManeger;

	private GameObject enemy;
	public AudioClip deathsound;

	public AudioClip[] btnClickSound;
	public GoogleMobileAdsScript googleMobileAdsScript;

	public StartAppAds startAppAds;
	public Timer timer;

	public Texture texTutorial;
	private bool showTutorial;

	AudioSource source;
	int coins;

	GameObject rateusPanel;

	/// <summary>
	/// gameOverTurn counts game overs across sessions and decides in AnimEvent when the share
	/// prompt appears.
	/// </summary>
	int selectedLevel,gameOverTurn;

	Rect rectFullScreen;
	GUIStyle guiEmpytStyle;

	int totalshot;
 	public Text headShotReward , bodyShotReward , lungShotReward;
	int totalmissionDallor;


	/// <summary>
	/// Runs on every scene load, including the reloads started from the menus, so it clears the
	/// Global flags left by the previous attempt.
	/// </summary>
	void Awake() {
		isRun1stTime = false;
		Global.isPause = false;
		Global.isGameOver = false;
		Global.isSuccess = false;
		Global.isBulletFired = false;
		Global.totalBulletShot = 0;
		Global.score = 0;


		startAppAds.loadAd();
		googleMobileAdsScript.RequestInterstitial();
		googleMobileAdsScript.RequestBanner();
		googleMobileAdsScript.bannerView.Show();


		// Counters are written as strings (value + string.Empty) and read back with GetInt, and
		// the quoted default is used when nothing is saved.
		gameOverTurn = SecurePlayerPrefs.GetInt ("gameOverTurn", "0", Global.PASSWORD);

		source = gameObject.GetComponent<AudioSource> ();

		selectedLevel = SecurePlayerPrefs.GetInt ("selectedLevel", "1", Global.PASSWORD);


		if (FB.IsInitialized) {
			FB.ActivateApp();
		} else {
			//Handle FB.Init
			FB.Init( () => {
				return;
			});
		}
		// The tutorial shows while numOfGameStarted is at most 2. Each dismissal adds one to the
		// default of 1, so it appears on the first two starts and stops at 3. Global.isGameStarted
		// stays false until it is dismissed.
		showTutorial = (SecurePlayerPrefs.GetInt ("numOfGameStarted", "1", Global.PASSWORD) <=2 );
		Global.isGameStarted = !showTutorial;
		rectFullScreen = new Rect (0, 0, Screen.width, Screen.height);

		guiEmpytStyle = new GUIStyle ();

	}


	void Update(){
		if (Input.GetKeyDown(KeyCode.Escape) && !Global.isSuccess && !Global.isGameOver  && !Global.ismainMenu){
			Global.isPause = !Global.isPause;
			if(Global.isPause){
				AudioListener.pause = true;
				PauseMenu ();
			}else{
				ResumeMenu ();
			}
		}
		if (currnetMenu == null) {
			currnetMenu = GameObject.Find ("GameOn(Clone)");
		}
		// Success and game over share isRun1stTime, so only the first outcome seen in a scene
		// opens a menu, even if both flags end up set.
		if (Global.isSuccess) {
			if (!isRun1stTime) {
			
				isRun1stTime = true;
				GameSucesss ();
			}
		}
		if (Global.isGameOver) {
			if (!isRun1stTime) {
				isRun1stTime = true;
				gameOverTurn += 1;
				SecurePlayerPrefs.SetString ("gameOverTurn", gameOverTurn + string.Empty, Global.PASSWORD);
				PlayerPrefs.Save ();
				GameOver ();
			}
		}

	}

	void OnGUI()
	{
		if (showTutorial && !Global.ismainMenu) {
			GUI.depth = -6;
			GUI.DrawTexture (rectFullScreen, texTutorial);
			if (GUI.Button (rectFullScreen, string.Empty, guiEmpytStyle)) {
				showTutorial = false;
				Global.isGameStarted = true;
				SecurePlayerPrefs.SetString ("numOfGameStarted", SecurePlayerPrefs.GetInt ("numOfGameStarted", "1", Global.PASSWORD)+1 + string.Empty, Global.PASSWORD);
				PlayerPrefs.Save ();
			}
		}
	}
		
	/// <summary>
	/// Pausing may show an interstitial, swaps in the pause menu and sets timeScale to 0, which
	/// stops scaled time until ResumeMenu sets it back to 1.
	/// </summary>
	void PauseMenu(){
		Global.isPause = true;
		AudioListener.pause = true;
		ShowAdInstertetial ();
		player = GameObject.FindWithTag("Player");
		Destroy(currnetMenu);
		currnetMenu = Instantiate(gamepause) as GameObject;
		currnetMenu.transform.SetParent(parentObject.transform,false);
		Screen.sleepTimeout = SleepTimeout.SystemSetting;
		Time.timeScale = 0;
	}

	void ResumeMenu(){
		Time.timeScale = 1;
		player = GameObject.FindWithTag("Player");
		// Resuming unpauses audio only when MusicOn is "True", which is the default; otherwise
		// audio stays muted.
		if (SecurePlayerPrefs.GetString("MusicOn", "True", Global.PASSWORD) == "True") {
			AudioListener.pause = false;
		} else {
			AudioListener.pause = true;
		}

		Destroy(currnetMenu);
		currnetMenu = Instantiate(gameOn) as GameObject;
		currnetMenu.transform.SetParent(parentObject.transform,false);
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
		Global.isPause = false;
	}

	void GameOverMenu(){


		Invoke ("ShowAdInstertetial", UnityEngine.Random.Range(0f, 0.3f));

		var parameters = new Dictionary<string, object>();

		// Optional Params
		parameters.Add ("fb_description", "GameOver_"+selectedLevel);
		FB.AppEvents.LogEvent(
			AppEventName.ActivatedApp,
			null,
			parameters);

	

		Destroy(currnetMenu);
		// The gameOverText lookup below must come after this instantiation, because
		// GameObject.Find only sees objects already in the scene.
		currnetMenu = Instantiate(gameOver) as GameObject;
		currnetMenu.transform.SetParent(parentObject.transform,false);

		if (Global.useTimer && timer.targetTime<=0) {
			GameObject.Find ("gameOverText").GetComponent<Text> ().text = "TIME UP";
		}


	

		Screen.sleepTimeout = SleepTimeout.SystemSetting;

	}

	void DestroyEnemy(){
		GameObject[] enemy = GameObject.FindGameObjectsWithTag("Enemy");
		for (var i = 0 ; i < enemy.Length ; i ++) {
			Destroy(enemy[i]);
		}
	}

	void GameSucessManu(){

		var parameters = new Dictionary<string, object>();

		// Optional Params
		parameters.Add ("fb_description", "GameSuccess_"+selectedLevel);
		FB.AppEvents.LogEvent(
			AppEventName.ActivatedApp,
			null,
			parameters);

		int unlockedLevel = SecurePlayerPrefs.GetInt ("unlockLevel", "1", Global.PASSWORD);

		// Only clearing the highest unlocked level unlocks the next one. For levels 1 to 3 it also
		// stores the cleared level as selectedGunIndex: clearing level 2 with unlockLevel 2 stores
		// unlockLevel 3 and selectedGunIndex 2.
		if (selectedLevel == unlockedLevel) {
			SecurePlayerPrefs.SetString ("unlockLevel", (selectedLevel + 1) + string.Empty,Global.PASSWORD);
			if (selectedLevel + 1 <= 4) {
				SecurePlayerPrefs.SetString ("selectedGunIndex", (selectedLevel) + string.Empty,Global.PASSWORD);
			}
		}
		// selectedLevel always advances by one, so the value Awake reads after the reload is the
		// next level.
		SecurePlayerPrefs.SetString ("selectedLevel", (selectedLevel + 1) + string.Empty,Global.PASSWORD);

		PlayerPrefs.Save ();
		Destroy(currnetMenu);
		currnetMenu = Instantiate(gameSucess) as GameObject;
		currnetMenu.transform.SetParent(parentObject.transform,false);

		GameObject rateUspanel;
		rateUspanel = GameObject.Find ("GameSucces(Clone)/SuccessRateUsDIalog");
		// The rate-us dialog appears from level 2 on until the rate button stores gamePlayRateUs
		// as "true".
		if (selectedLevel >= 2 && SecurePlayerPrefs.GetString("gamePlayRateUs","false", Global.PASSWORD) == "false") {
			rateUspanel.SetActive (true);
		} else {
			rateUspanel.SetActive (false);
		}
		if (Global.useTimer) {
			timer.audioSource.Stop ();
		}

		Screen.sleepTimeout = SleepTimeout.SystemSetting;
	}

	/// <summary>
	/// Every press is first logged as an ActivatedApp app event tagged with the button name, then
	/// dispatched by that name.
	/// </summary>
	public void ButtonClicked(string btnName){

		var parameters = new Dictionary<string, object>();
		parameters.Add("fb_description", btnName+ " gamePlayBtn");
		// Optional Params

		FB.AppEvents.LogEvent(
			AppEventName.ActivatedApp,
			null,
			parameters);

		switch(btnName){
		case "btnContinue":
			source.PlayOneShot (btnClickSound [0]);
			rewardAnim = GameObject.Find ("GameOver(Clone)/Reward").GetComponent<Animator> ();
			rewardAnim.SetBool ("gameOver", false);
			objectiveAnim = GameObject.Find ("GameOver(Clone)/Objective").GetComponent<Animator> ();
			objectiveAnim.SetBool ("close", false); 
			// StartCoroutine runs Load up to its first yield at once, so the activity indicator
			// starts before the synchronous scene reload.
			StartCoroutine (Load ());
			Application.LoadLevel (Application.loadedLevel);

			break;
		case "btnPause":
			source.PlayOneShot (btnClickSound [0]);
			AudioListener.pause = true;
			PauseMenu ();
			break;

		case "btnResume":
			source.PlayOneShot (btnClickSound [0]);
			ResumeMenu ();
			break;

		case "btnNext":
			source.PlayOneShot (btnClickSound [0]);
			StartCoroutine (Load ());
			Application.LoadLevel (Application.loadedLevel);
			break;

		case "btnGamOverRestart":
			source.PlayOneShot (btnClickSound [0]);
			StartCoroutine (Load ());
			Application.LoadLevel (Application.loadedLevel);
			Destroy (currnetMenu);
			break;


		// Restarting from pause has to restore timeScale, because PauseMenu set it to 0 and a
		// scene reload does not reset it.
		case "btnRestart":
			Time.timeScale = 1;
			source.PlayOneShot (btnClickSound [0]);
			Global.isPause = false;
			StartCoroutine (Load ());
			Application.LoadLevel (Application.loadedLevel);
			break;

		case "btnbcMenu":
			source.PlayOneShot (btnClickSound [0]);
			Global.isPause = false;
			StartCoroutine (Load ());
			Application.LoadLevel (Application.loadedLevel);
			break;

		case "btnRateus":
			SecurePlayerPrefs.SetString("gamePlayRateUs","true",Global.PASSWORD);
			PlayerPrefs.Save ();
			GameObject ratePanel;
			ratePanel = GameObject.Find ("GameSucces(Clone)/SuccessRateUsDIalog");
			ratePanel.SetActive(false);

			Application.OpenURL (Global.MarkeetLink);
			break;

		case "btnNotNowRate":
			GameObject rateUspanel;
			rateUspanel = GameObject.Find ("GameSucces(Clone)/SuccessRateUsDIalog");
			rateUspanel.SetActive(false);
			break;
		case "btnNotNowShare":
			rateus = GameObject.Find ("GameOver(Clone)/Share").GetComponent<Animator> ();
			rateus.SetBool ("Rateus", false);
			// Declining resets the game-over count, so the share prompt comes back after two more
			// game overs.
			gameOverTurn  = 0;
			SecurePlayerPrefs.SetString ("gameOverTurn", gameOverTurn + string.Empty, Global.PASSWORD);
			PlayerPrefs.Save ();
			break;

		case "btnShare":
			rateus = GameObject.Find ("GameOver(Clone)/Share").GetComponent<Animator> ();
			rateus.SetBool ("Rateus", false);
			// The 500 coins are added before the share activity starts. An Android ACTION_SEND
			// plain-text intent is then built with Global's subject and text and started from
			// Unity's current activity.
			SecurePlayerPrefs.SetString ("totalCoins", (SecurePlayerPrefs.GetInt ("totalCoins", "0", Global.PASSWORD) + 500) + string.Empty, Global.PASSWORD);
			PlayerPrefs.Save ();

			AndroidJavaClass intentClass = new AndroidJavaClass ("android.content.Intent");
			AndroidJavaObject intentObject = new AndroidJavaObject ("android.content.Intent");
			intentObject.Call<AndroidJavaObject> ("setAction", intentClass.GetStatic<string> ("ACTION_SEND"));
			intentObject.Call<AndroidJavaObject> ("setType", "text/plain");
			intentObject.Call<AndroidJavaObject> ("putExtra", intentClass.GetStatic<string> ("EXTRA_SUBJECT"), Global.shareSubj);
			intentObject.Call<AndroidJavaObject> ("putExtra", intentClass.GetStatic<string> ("EXTRA_TEXT"), Global.shareText);
			AndroidJavaClass unity = new AndroidJavaClass ("com.unity3d.player.UnityPlayer");
			AndroidJavaObject currentActivity = unity.GetStatic<AndroidJavaObject> ("currentActivity");
			currentActivity.Call ("startActivity", intentObject);
			break;

		}
	}

	public void AnimEvent(string eventName){
		switch(eventName){
		case "ClosePause":
			Destroy(currnetMenu);
			currnetMenu = Instantiate(gameOn) as GameObject;
			currnetMenu.transform.SetParent(parentObject.transform,false);
			break;

		case "GameOverClose":
			// Only when gameOverTurn is exactly 2 is the share prompt animated in instead of the
			// level reloading.
			if (gameOverTurn == 2) {
				rateus = GameObject.Find ("GameOver(Clone)/Share").GetComponent<Animator> ();
				rateus.SetBool ("Rateus", true);
			} else {
				StartCoroutine (Load ());
				Application.LoadLevel (Application.loadedLevel);
				Destroy (currnetMenu);
			}
			break;


		case "GameSuccessClose":
			if (selectedLevel == 9 || selectedLevel == 19) {
	 
				StartCoroutine (Load ());
				Application.LoadLevel ("Menu");

			}  else{
				source.PlayOneShot (btnClickSound [0]);
				StartCoroutine (Load ());
				Application.LoadLevel (Application.loadedLevel);
				Destroy (currnetMenu);
			}
			break;

		case "RatusClose":
			source.PlayOneShot (btnClickSound [0]);
			StartCoroutine (Load ());
			Application.LoadLevel (Application.loadedLevel);
			Destroy (currnetMenu);

			break;
		}
	}


	public void GameOver(){
		GameOverMenu ();
	}

	void GameSucesss(){
		GameSucessManu ();
	}

	//// Ad Implementation


	void ShowAdInstertetial(){
		// An interstitial is tried when the saved counter, default 1, is 2 or a multiple of 3. The
		// counter rises on every ineligible call, but on an eligible call only when an ad shows,
		// so a miss is retried next time. Starting from 1, the calls go skip, show, show, skip,
		// skip, show.
		int totalIntertitialShown = SecurePlayerPrefs.GetInt ("totalIntertitialShown", "1", Global.PASSWORD);

		if (totalIntertitialShown == 2 || totalIntertitialShown % 3 == 0) {
			// totalIntertitials picks the network tried first: even starts with startAppAds, odd
			// with the Google interstitial. It changes only when the preferred network shows, so
			// the order alternates, and a fallback show does not flip it.
			int ad = SecurePlayerPrefs.GetInt ("totalIntertitials", "2", Global.PASSWORD);
			if (ad%2==0) {
				if (startAppAds.isAdLoaded ()) {
					totalIntertitialShown += 1;
					ad += 1;
					startAppAds.showAd ();
					startAppAds.loadAd ();
				}else if (googleMobileAdsScript.interstitial.IsLoaded ()) {
					totalIntertitialShown += 1;
					googleMobileAdsScript.ShowInterstitial ();
				}
			}else{
				if (googleMobileAdsScript.interstitial.IsLoaded ()) {
					totalIntertitialShown += 1;
					ad += 1;
					googleMobileAdsScript.ShowInterstitial ();
				}else if (startAppAds.isAdLoaded ()) {
					totalIntertitialShown += 1;
					startAppAds.showAd ();
					startAppAds.loadAd ();
				}
			}

			SecurePlayerPrefs.SetString ("totalIntertitials", ad + string.Empty, Global.PASSWORD);
		} else {
			totalIntertitialShown += 1;
		}
		SecurePlayerPrefs.SetString ("totalIntertitialShown", totalIntertitialShown + string.Empty, Global.PASSWORD);
		PlayerPrefs.Save ();
	}

	/// <summary>
	/// Starts the large activity indicator; the zero-second wait only yields once.
	/// </summary>
	IEnumerator Load()
	{
		Handheld.SetActivityIndicatorStyle(AndroidActivityIndicatorStyle.Large);

		Handheld.StartActivityIndicator();
		yield return new WaitForSeconds(0);
	}

}
