/*
 * Each test drives the game with command strings given to Run: button clicks ("X BtnClicked
 * name"), animation events, key presses, taps, trigger entries and waits. It then checks the
 * results through the text Run returns, stored values read by Saved, active objects, Animator
 * flags and Global statics. Save stores a value before a step, and Saved reads it back as a
 * string. Menu and Cars are path prefixes joined to object names. Within a test, commands build on
 * the state left by earlier ones, so reordering steps changes what each assertion sees.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// One test a job of ../shared/JOBS.md, numbered as there.
/// </summary>
public class Jobs : GameTest {
	[Fact]
	public void MenuStart1() {
		// MusicOn is stored as off before the game starts, so the AudioListener.pause check
		// further down expects startup to read this value.
		Save("MusicOn", "False");
		Game.Start();
		// The banner shows up only as a message in Run's output, so it is checked by substring
		// rather than on an object.
		Assert.Contains("AdMob banner shown", Run());
		Assert.True(Active("MainMenu(Clone)/firstMenu"));
		Assert.True(AudioListener.pause);
		Assert.True(Get<StartAppAds>("MainMenu(Clone)").isAdLoaded());
		Assert.True(Get<GoogleMobileAdsScript>("MainMenu(Clone)").interstitial.IsLoaded());
		Assert.Equal(SleepTimeout.NeverSleep, Screen.sleepTimeout);
	}

	[Fact]
	public void MenuNavigation2() {
		// Each navigation step asserts two things: the target panel is active and the panel it
		// came from is hidden.
		Run(Menu + "firstMenu BtnClicked btnSettings");
		Assert.True(Active(Menu + "settingsMenu") && !Active(Menu + "firstMenu"));
		Run(Menu + "settingsMenu BtnClicked Cridet");
		Assert.True(Active(Menu + "cridetMenu") && !Active(Menu + "settingsMenu"));
		// Three clicks in one Run: back to settings, close settings, then open help from
		// firstMenu.
		Run(Menu + "cridetMenu BtnClicked BackSetting", Menu + "settingsMenu BtnClicked btnCloseSetting", Menu + "firstMenu BtnClicked BtnHelp");
		Assert.True(Active(Menu + "helpPanel") && !Active(Menu + "firstMenu"));
		Run(Menu + "helpPanel BtnClicked BtnHelpBack", Menu + "firstMenu BtnClicked btnPlay");
		Assert.True(Active(Menu + "weaponMenu") && !Active(Menu + "firstMenu"));
		Run(Menu + "weaponMenu BtnClicked btnGoToMainMenu");
		// All three clicks go into one Run so their output lands in one string, and each link is
		// searched for in it.
		var said = Run(Menu + "firstMenu BtnClicked btnMoreGame", Menu + "firstMenu BtnClicked deer_link", Menu + "firstMenu BtnClicked btnleaderBoard");
		Assert.Contains("OpenURL " + Global.MoreappsLink, said);
		Assert.Contains("OpenURL https://play.google.com/store/apps/details?id=action.games.deer", said);
		// The leaderboard click shows up only as an fb_description value in the output.
		Assert.Contains("fb_description=MainMenuBtnClick_btnleaderBoard", said);
		Assert.Contains("LoadLevel Menu", Run(Menu + "firstMenu BtnClicked btnBackToMenu"));
	}

	[Fact]
	public void SoundSetting3() {
		// The sound buttons store MusicOn as the strings "False" and "True" and switch
		// AudioListener.pause with it.
		Run(Menu + "firstMenu BtnClicked btnSoundOf");
		Assert.Equal("False", Saved("MusicOn"));
		Assert.True(AudioListener.pause);
		Run(Menu + "firstMenu BtnClicked btnSoundOn");
		Assert.Equal("True", Saved("MusicOn"));
		Assert.False(AudioListener.pause);
		// Inside a level, Escape pauses audio and Resume on GamePause(Clone) unpauses it.
		Play();
		Run("key Escape");
		Assert.True(AudioListener.pause);
		Run("GamePause(Clone) BtnClicked btnResume");
		Assert.False(AudioListener.pause);
	}

	[Fact]
	public void Quit4() {
		// On the main menu, Escape opens quiteMenu and the output must show an AdMob interstitial.
		var said = Run("key Escape");
		Assert.True(Active(Menu + "quiteMenu") && !Active(Menu + "firstMenu"));
		Assert.Contains("AdMob interstitial shown", said);
		Run(Menu + "quiteMenu BtnClicked btnNoQuite");
		Assert.True(Active(Menu + "firstMenu") && !Active(Menu + "quiteMenu"));
		Run("key Escape");
		Assert.Contains("OpenURL " + Global.MoreappsLink, Run(Menu + "quiteMenu BtnClicked btnMoreQuite"));
		Run(Menu + "quiteMenu BtnClicked btnYesQuite");
		Assert.True(Host.quit);
	}

	[Fact]
	public void MenuAnimationEvents5() {
		// Selecting and upgrading Car1 sets Animator bools, and the three animation events below
		// must clear each of them.
		Run(Menu + "firstMenu BtnClicked btnPlay", Cars + "Car1 btnClick", Cars + "Car1 btnUpgarde");
		var gun = Get<Animator>(Cars + "GunSelection");
		Assert.True(Get<Animator>(Cars + "weaponDetail").GetBool("playAnimation") && gun.GetBool("SlectedGun") && gun.GetBool("upgarde"));
		Run(Cars + "weaponDetail AnimEvent animStopGunDetail", Cars + "GunSelection AnimEvent StopSelectedGunAnim", Cars + "GunSelection AnimEvent StopUpgardeanim");
		Assert.False(Get<Animator>(Cars + "weaponDetail").GetBool("playAnimation") || Get<Animator>(Cars + "weaponPrice").GetBool("playAnimation"));
		Assert.False(gun.GetBool("SlectedGun") || gun.GetBool("upgarde"));
		Run(Cars + "GunSelection AnimEvent Upgardebtn");
		Assert.True(gun.GetBool("upgarde"));
		// Return is set by hand because no command here sets it, so the Pricepannel event can be
		// seen clearing it.
		Get<Animator>(Cars + "PricePanel").SetBool("Return", true);
		Run(Cars + "PricePanel AnimEvent Pricepannel");
		Assert.False(Get<Animator>(Cars + "PricePanel").GetBool("Return"));
		Run(Menu + "weaponMenu BtnClicked btnSettings", Menu + "settingsMenu BtnClicked Cridet", Menu + "cridetMenu BtnClicked BackSetting");
		Run(Menu + "settingsMenu AnimEvent animCloseSetting");
		Assert.False(Get<Animator>(Menu + "settingsMenu").GetBool("Setting"));
		Run(Menu + "settingsMenu AnimEvent animDeactivSettingMenu");
		Assert.True(Active(Menu + "firstMenu") && !Active(Menu + "settingsMenu"));
	}

	[Fact]
	public void CarMenu6() {
		// With no coins stored, the Car2 purchase leaves currentCar at 0 and opens DaligBox.
		Run(Menu + "firstMenu BtnClicked btnPlay", Cars + "Car2 btnClick", Cars + "Car2 btnGunPurchaseclick");
		Assert.Equal(0, Global.currentCar);
		Assert.True(Active(Cars + "DaligBox"));
		Run(Cars + "DaligBox dailogBoxbtn btnBack");
		Assert.False(Active(Cars + "DaligBox"));
		// Once 500 coins are stored, the same purchase succeeds: currentCar becomes 1 and
		// selectedGunIndex becomes "1".
		Save("totalCoins", 500);
		Run(Cars + "Car2 btnGunPurchaseclick", Cars + "Car2 btnPlay");
		Assert.Equal(1, Global.currentCar);
		Assert.Equal("1", Saved("selectedGunIndex"));
		Assert.Equal("0", Get<Text>(Cars + "rewardPanel").text);
		Run(Cars + "rewardPanel btnCountinue");
		Assert.False(Active(Cars + "rewardPanel"));
		// Car1 is clicked before Car2 again, and then starting the game must swap MainMenu(Clone)
		// for Car2(Clone).
		Run(Cars + "Car1 btnClick", Cars + "Car2 btnClick", Cars + "Car2 btnPlay", Cars + "rewardPanel btnStartGameclick");
		Assert.True(Active("Car2(Clone)") && !Active("MainMenu(Clone)"));
	}

	[Fact]
	public void LevelStart7() {
		// isGameOver is set first so that Play(4) must reset it.
		Global.isGameOver = true;
		var said = Play(4);
		Assert.Contains("fb_description=StartLevel_4", said);
		Assert.False(Global.isGameOver || Global.ismainMenu);
		Assert.True(Active("GamePlay/Canvas/GameOn(Clone)") && Active("Level/Track3"));
		// Level 4 sets a 360-second target, while the Rules tests expect 190 or 170 on the levels
		// they time.
		Assert.Equal(360f, Get<Timer>("GamePlay").targetTime);
		// levelHandler's car and CarGenrateter's.
		Assert.Equal(2, GameObject.FindGameObjectsWithTag("Player").Length);
	}

	[Fact]
	public void Tutorial8() {
		Play();
		Assert.False(Global.isGameStarted);
		Run("tap");
		Assert.True(Global.isGameStarted);
		// After one Play and one tap, the stored start count is "2".
		Assert.Equal("2", Saved("numOfGameStarted"));
	}

	[Fact]
	public void Pause9() {
		Play();
		// Escape after a tap pauses with timeScale 0, and a second Escape resumes at 1.
		Run("tap", "key Escape");
		Assert.True(Active("GamePause(Clone)") && Global.isPause);
		Assert.Equal(0, Time.timeScale);
		Run("key Escape");
		Assert.True(Active("GameOn(Clone)") && !Global.isPause);
		Assert.Equal(1, Time.timeScale);
		Run("GameOn(Clone) BtnClicked btnPause", "GamePause(Clone) AnEvent ClosePause");
		Assert.True(Active("GameOn(Clone)") && !Active("GamePause(Clone)"));
		Run("GameOn(Clone) BtnClicked btnPause");
		// Restart loads Menu and must put timeScale back to 1. Without that, the Play that follows
		// would run frozen.
		Assert.Contains("LoadLevel Menu", Run("GamePause(Clone) BtnClicked btnRestart"));
		Assert.Equal(1, Time.timeScale);
		Play();
		Run("key Escape");
		Assert.Contains("LoadLevel Menu", Run("GamePause(Clone) BtnClicked btnbcMenu"));
	}

	[Fact]
	public void RaceEndZones10() {
		Play();
		// The Signs trigger turns SignA on and SignB off.
		Run("enter Level/Track1/Signs Car1(Clone)");
		Assert.True(Active("Track1/SignA") && !Active("Track1/SignB"));
		Run("enter Level/Track1/Finish Car1(Clone)");
		Assert.True(Active("GameSucces(Clone)"));
	}

	[Fact]
	public void TimeLimit11() {
		Play();
		// The waits total 191 seconds: the game is still running after 189 and shows TIME UP after
		// 2 more.
		Run("tap", "wait 189");
		Assert.False(Global.isGameOver);
		Run("wait 2");
		Assert.Equal("TIME UP", Get<Text>("gameOverText").text);
	}

	[Fact]
	public void LevelWon12() {
		// With unlockLevel 2, winning level 2 stores unlockLevel "3", selectedGunIndex "2" and
		// selectedLevel "3".
		Save("unlockLevel", 2);
		Play(2);
		var said = Run("enter Level/Track2/Finish Car1(Clone)");
		Assert.Contains("fb_description=GameSuccess_2", said);
		Assert.Equal(("3", "2", "3"), (Saved("unlockLevel"), Saved("selectedGunIndex"), Saved("selectedLevel")));
		Assert.True(Active("SuccessRateUsDIalog"));
		// The rate dialog appears after the first win. Declining it hides it, and its close event
		// returns to Menu.
		Run("GameSucces(Clone) BtnClicked btnNotNowRate");
		Assert.False(Active("SuccessRateUsDIalog"));
		Assert.Contains("LoadLevel Menu", Run("GameSucces(Clone) AnEvent RatusClose"));
		Play(3);
		Run("enter Level/Track2/Finish Car3(Clone)");
		Assert.Contains("OpenURL " + Global.MarkeetLink, Run("GameSucces(Clone) BtnClicked btnRateus"));
		Assert.False(Active("SuccessRateUsDIalog"));
		Assert.Contains("LoadLevel Menu", Run("GameSucces(Clone) AnEvent GameSuccessClose"));
		// Winning level 3 gave car 4.
		Play(3);
		Run("enter Level/Track2/Finish Car4(Clone)");
		// By the third win the rate dialog no longer appears, and Next goes straight to Menu.
		Assert.False(Active("SuccessRateUsDIalog"));
		Assert.Contains("LoadLevel Menu", Run("GameSucces(Clone) BtnClicked btnNext"));
	}

	[Fact]
	public void LevelLost13() {
		Play(2);
		// An enemy reaching the finish first ends the race as lost and sets gameOverTurn to "1".
		var said = Run("enter Level/Track2/Finish Enemy1(Clone)");
		Assert.Contains("fb_description=GameOver_2", said);
		Assert.True(Active("GameOver(Clone)"));
		Assert.Equal("1", Saved("gameOverTurn"));
		Assert.Contains("LoadLevel Menu", Run("GameOver(Clone) BtnClicked btnGamOverRestart"));
		Play(2);
		// On the second loss the GameOverClose event raises the Share prompt, and sharing stores
		// totalCoins "500" and starts an Android intent.
		Run("enter Level/Track2/Finish Enemy1(Clone)", "GameOver(Clone) AnEvent GameOverClose");
		Assert.True(Get<Animator>("GameOver(Clone)/Share").GetBool("Rateus"));
		said = Run("GameOver(Clone) BtnClicked btnShare");
		Assert.Equal("500", Saved("totalCoins"));
		Assert.Contains("startActivity(android.content.Intent)", said);
		Assert.Contains("LoadLevel Menu", Run("GameOver(Clone) BtnClicked btnContinue"));
	}

	[Fact]
	public void Walkers14() {
		Play();
		// Two WalkOnAtATime/WalkAndRun pairs leave three Enemy-tagged objects. DestroyEnemy clears
		// them, and WalkAndRun while paused adds none.
		Run("tap", "Level/Walkers WalkOnAtATime", "Level/Walkers WalkAndRun", "Level/Walkers WalkOnAtATime", "Level/Walkers WalkAndRun");
		Assert.Equal(3, GameObject.FindGameObjectsWithTag("Enemy").Length);
		Run("GamePlay DestroyEnemy", "key Escape", "Level/Walkers WalkAndRun");
		Assert.Empty(GameObject.FindGameObjectsWithTag("Enemy"));
	}
}
