/*
 * Drives the main menu screen: it switches menu panels on and off in answer to button names, plays
 * click sounds, stores the music on/off choice in encrypted preferences and applies it every
 * frame, and paces interstitial ads. Button presses arrive as strings through ButtonClicked and
 * animation events through AnimEvent, relayed by small forwarding components that find this object
 * by name. Ad pacing rests on counters kept in preferences, so it carries across sessions.
 * OnEnable must run first, since it fetches the AudioSource and requests the ads that later calls
 * show.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using Facebook;
using System.Collections.Generic;

public class MainMenu : MonoBehaviour {	
	public SoundController soundController;

	public GameObject firstMenu;
	public GameObject weaponMenu;	
	public GameObject settingsMenu;

	public Animator settingsAnim;	
	public Animator weaponDetailAnim;
	public Animator weaponPriceAnim;
	public Animator SettingAnim;
	public Animator PricePanel;
	public Animator gunPurchasePanel;
	public Animator GunSelection;
	
	private levelHandler gameplaymanger;
	/// <summary>
	/// Index 0 is played for button presses and index 1 for animation events, so the array needs at
	/// least two clips.
	/// </summary>
	public AudioClip[] btnClickSound;
	private AudioSource source;
	
	public GameObject cridetMenu;
	
	
	private bool isSettingMenu=false;
	private bool isGunMenu=false;
	
	public GameObject helpPanel;
	
	public Text leaderboard;
	
	public GoogleMobileAdsScript googleMobileAdsScript;
	public StartAppAds startAppAds;
	public GameObject quiteMenu;
	
	/// <summary>
	/// Mirror of the music preference. Update copies it into AudioListener.pause every frame, so
	/// changing the listener without this field is undone on the next frame.
	/// </summary>
	private bool isAudioPaused;
	
	private void OnEnable()
	{
		// ActivateApp needs an initialised SDK, so when it isn't ready yet, activation is deferred
		// to the init callback.
		if (!FB.IsInitialized)
		{
			FB.Init(() => FB.ActivateApp(), null);
		}  
		else
		{
			FB.ActivateApp();
		}
		
		// Music is stored as the strings "True" or "False" and counts as on when nothing has been
		// saved.
		if (SecurePlayerPrefs.GetString("MusicOn", "True", Global.PASSWORD) == "True")
		{
			this.isAudioPaused = false;
			AudioListener.pause = false;
		}
		else
		{
			this.isAudioPaused = true;
			AudioListener.pause = true;
		}
		
		
		// Click sounds play through the AudioSource on this same object, so the object must carry
		// one.
		this.source = this.gameObject.GetComponent<AudioSource>();
		Global.ismainMenu=true;
		startAppAds.loadAd();
		// Both ad networks are asked to load here so an interstitial may be ready by the time Play
		// or Quit is pressed. The banner is shown at once.
		googleMobileAdsScript.RequestInterstitial();
		googleMobileAdsScript.RequestBanner();
		googleMobileAdsScript.bannerView.Show();
		
		// The screen stays awake while on the menu; pressing Play hands this back to the system
		// setting.
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
	}
    
	public void ButtonClicked(string btnName)
	{
		// Every call, even with an unknown name, is logged as an app event whose description is a
		// fixed prefix plus the button name.
		FB.AppEvents.LogEvent(AppEventName.ActivatedApp,null,new Dictionary<string, object>(){{"fb_description", "MainMenuBtnClick_"+btnName}});	
		switch (btnName)
		{
		case "btnPlay":
			// Called by method name after a random 0 to 0.2 second delay, so renaming
			// ShowIntertitialOnStart breaks this without a compile error.
			Invoke("ShowIntertitialOnStart",UnityEngine.Random.Range(0f,0.2f));
			Screen.sleepTimeout = SleepTimeout.SystemSetting;
			isGunMenu = true;
			this.source.PlayOneShot (this.btnClickSound [0]);
			this.weaponMenu.SetActive (true);
			this.settingsMenu.SetActive (false);
			this.firstMenu.SetActive (false);
			break;
		case "btnSettings":
			this.isSettingMenu = true;
			this.settingsMenu.SetActive (true);
			this.source.PlayOneShot (this.btnClickSound [0]);
			this.settingsMenu.SetActive (true);
			this.weaponMenu.SetActive (false);
			this.firstMenu.SetActive (false);
			break;
		case "btnCloseSetting":
			this.source.PlayOneShot (this.btnClickSound [0]);
			this.settingsMenu.SetActive (false);
			this.weaponMenu.SetActive (false);
			this.firstMenu.SetActive (true);
			break;
		case "btnGoToMainMenu":
			this.source.PlayOneShot (this.btnClickSound [0]);
			this.weaponMenu.SetActive (false);
			this.firstMenu.SetActive (true);
			break;
		case "Cridet":
			this.source.PlayOneShot (this.btnClickSound [0]);
			this.settingsMenu.SetActive (false);
			this.cridetMenu.SetActive (true);
			break;
		case "BackSetting":
			this.source.PlayOneShot (this.btnClickSound [0]);
			this.settingsMenu.SetActive (true);
			// Puts the settings animator back into its open state as the panel returns from the
			// credits.
			settingsAnim.SetBool ("Setting",true);
			this.cridetMenu.SetActive (false);
			break;
		case "btnMoreGame":
			this.source.PlayOneShot (this.btnClickSound [0]);
			Application.OpenURL (Global.MoreappsLink);
			break;
		case "btnleaderBoard":
			break;
		case "btnBackToMenu":
			this.source.PlayOneShot (this.btnClickSound [0]);
			StartCoroutine(Load());
			Application.LoadLevel("Menu");
			break;
			
		// Both sound cases update the saved preference and isAudioPaused together; setting only
		// AudioListener.pause would be reverted by Update.
		case "btnSoundOn":
			SecurePlayerPrefs.SetString("MusicOn", "True", Global.PASSWORD);
			PlayerPrefs.Save();
			this.isAudioPaused = false;
			AudioListener.pause = false;
			break;

		case "btnSoundOf":
			SecurePlayerPrefs.SetString("MusicOn", "False", Global.PASSWORD);
			PlayerPrefs.Save();
			this.isAudioPaused = true;
			AudioListener.pause = true;
			break;
		case "BtnHelp":
			this.firstMenu.SetActive (false);
			this.helpPanel.SetActive (true);
			break;
		case "BtnHelpBack":
			this.firstMenu.SetActive (true);
			this.helpPanel.SetActive (false);
			break;
		case "deer_link":
			Application.OpenURL ("https://play.google.com/store/apps/details?id=action.games.deer.hunting.sniper.shooter.adventure");
			break;
		// Quit only opens the confirmation panel; the app closes on btnYesQuite.
		case "btnQuit":
			QuiteDialog();
			break;
		case "btnYesQuite":
			this.source.PlayOneShot (this.btnClickSound [0]);
			StartCoroutine(Load());
			Application.Quit();
			break;
		case "btnNoQuite":
			this.source.PlayOneShot (this.btnClickSound [0]);
			quiteMenu.SetActive (false);
			firstMenu.SetActive (true);
			break;
		case "btnMoreQuite":
			this.source.PlayOneShot (this.btnClickSound [0]);
			Application.OpenURL (Global.MoreappsLink);
			firstMenu.SetActive (true);
			break;
		}
	}
	
	/// <summary>
	/// Shared by the Quit button and the Escape key. It first tries an end interstitial, then hides
	/// the other panels and shows the quit panel.
	/// </summary>
	private void QuiteDialog()	{
		ShowIntertitialOnEnd();
		this.source.PlayOneShot (this.btnClickSound [0]);
		firstMenu.SetActive (false);
		quiteMenu.SetActive (true);
		settingsMenu.SetActive (false);
		weaponMenu.SetActive (false);
	}
	
	/// <summary>
	/// Receives names from animation events via MainMenuAnimController; each case resets an
	/// animator flag or swaps panels once a clip has played.
	/// </summary>
	public void AnimEvent(string eventName)
	{
		switch (eventName)
		{
			case "animStopGunDetail":
				this.source.PlayOneShot (this.btnClickSound [1]);
				this.weaponDetailAnim.SetBool ("playAnimation", false);
				this.weaponPriceAnim.SetBool ("playAnimation", false);
				break;
			case "animCloseSetting":
				this.source.PlayOneShot (this.btnClickSound [1]);
				this.SettingAnim.SetBool ("Setting", false);
				break;
			case "animDeactivSettingMenu":
				this.firstMenu.SetActive (true);
				this.settingsMenu.SetActive (false);
				break;
				
			case "Pricepannel":
				this.PricePanel.SetBool ("Return",false);
				this.gunPurchasePanel.SetBool ("Return",false);
				break;
			case "StopSelectedGunAnim":
				this.GunSelection.SetBool ("SlectedGun",false);
				break;
			case "StopUpgardeanim":
				this.GunSelection.SetBool ("upgarde",false);
				break;
			case "Upgardebtn":				
				GunSelection.SetBool ("upgarde",true);
				break;
		}
	}

	/// <summary>
	/// Escape, which is also the Android back button, opens the quit dialog on any frame, even when
	/// it is already open, and each time it tries another interstitial.
	/// </summary>
	private void Update()
	{	
		AudioListener.pause = this.isAudioPaused;
		if (Input.GetKeyDown(KeyCode.Escape))	{
			QuiteDialog();
		}
	}
	
	/// <summary>
	/// Shows an interstitial on every other Play press, alternating which network goes first.
	/// menuIntertitialShown starts at 1, so the first call sees an odd count and only bumps it to
	/// 2. The second call sees 2 and reads menuIntertitialOnStartShown, default 2, which is even,
	/// so Google is tried first. If it shows, both counters become 3 and StartApp goes first next
	/// time. If no ad is loaded neither counter moves, so the next press retries the same branch.
	/// </summary>
	private void ShowIntertitialOnStart() {
		int adCount = SecurePlayerPrefs.GetInt("menuIntertitialShown", "1", Global.PASSWORD);
		if (adCount % 2 == 0) {
			
			int adCountOnStart = SecurePlayerPrefs.GetInt("menuIntertitialOnStartShown", "2", Global.PASSWORD);
			
			if (adCountOnStart % 2 == 0) {
				
				if (googleMobileAdsScript.interstitial.IsLoaded()) {
					googleMobileAdsScript.ShowInterstitial();
					adCount++;
					adCountOnStart++;
				}
				else if (startAppAds.isAdLoaded()) {
					startAppAds.showAd();
					startAppAds.loadAd();
					adCount++;
				}
			} else {		
				if (startAppAds.isAdLoaded()) {
					startAppAds.showAd();
					startAppAds.loadAd();
					adCount++;
					adCountOnStart++;
				}
				else if (googleMobileAdsScript.interstitial.IsLoaded()) {
					googleMobileAdsScript.ShowInterstitial();
					adCount++;
				}
			}
			
			SecurePlayerPrefs.SetString("menuIntertitialOnStartShown",adCountOnStart+string.Empty, Global.PASSWORD);
		} else {
			adCount++;
		}
		// Saved on every call, including the odd case where no ad is tried.
		SecurePlayerPrefs.SetString("menuIntertitialShown",adCount+string.Empty, Global.PASSWORD);
		PlayerPrefs.Save();	
	}
	
	/// <summary>
	/// Unlike the start logic, this tries an ad on each quit. The counter, default 2, puts Google
	/// first when even and StartApp first when odd. It moves only when the preferred network shows,
	/// so a fallback ad leaves the order unchanged.
	/// </summary>
	private void ShowIntertitialOnEnd() {
		
		int adCountOnEnd = SecurePlayerPrefs.GetInt("menuIntertitialOnEndShown", "2", Global.PASSWORD);
		
		if (adCountOnEnd % 2 == 0) {	
			if (googleMobileAdsScript.interstitial.IsLoaded()) {
				googleMobileAdsScript.ShowInterstitial();
				adCountOnEnd++;
			}
			else if (startAppAds.isAdLoaded()) {
				startAppAds.showAd();
				startAppAds.loadAd();
			}
		} else {		
			if (startAppAds.isAdLoaded()) {
				startAppAds.showAd();
				startAppAds.loadAd();
				adCountOnEnd++;
			}
			else if (googleMobileAdsScript.interstitial.IsLoaded()) {
				googleMobileAdsScript.ShowInterstitial();
			}
		}
		
		SecurePlayerPrefs.SetString("menuIntertitialOnEndShown",adCountOnEnd+string.Empty, Global.PASSWORD);
		PlayerPrefs.Save();	
	}
	
	/// <summary>
	/// Starts the device's large native loading spinner before a scene load or quit; the single
	/// zero-second wait is what makes this a coroutine.
	/// </summary>
	private IEnumerator Load()
	{		
		Handheld.SetActivityIndicatorStyle(AndroidActivityIndicatorStyle.Large);				
		Handheld.StartActivityIndicator();		
		yield return new WaitForSeconds(0);
	}
}
