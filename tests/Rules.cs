using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// The rules the jobs rest on: interstitial counters, progression, laps, time limits, the tutorial
/// count and the share prompt.
/// </summary>
public class Rules : GameTest {
	// Which interstitial a run showed, if any.
	static string Ad(string said) {
		return said.Contains("StartApp ad shown") ? "StartApp" : said.Contains("AdMob interstitial shown") ? "AdMob" : "";
	}

	string Pause() {
		return Ad(Run("key Escape", "key Escape"));
	}

	string MenuPlay() {
		return Ad(Run(Menu + "firstMenu BtnClicked btnPlay", "wait 0.3", Menu + "weaponMenu BtnClicked btnGoToMainMenu"));
	}

	[Fact]
	public void PauseInterstitialOnSecondAndEveryThird() {
		Play();
		// From 1: skip, then StartApp first (even totalIntertitials), then AdMob first (odd).
		Assert.Equal(new[] { "", "StartApp", "AdMob", "", "" }, Enumerable.Range(0, 5).Select(i => Pause()));
		Assert.Equal(("6", "4"), (Saved("totalIntertitialShown"), Saved("totalIntertitials")));
		// AdMob is used up: StartApp falls back, and the network order stays.
		Save("totalIntertitials", 5);
		Assert.Equal("StartApp", Pause());
		Assert.Equal(("7", "5"), (Saved("totalIntertitialShown"), Saved("totalIntertitials")));
		// Nothing ready: the counter stays, to try again.
		Get<StartAppAds>("GamePlay").loaded = false;
		Save("totalIntertitialShown", 9);
		Assert.Equal("", Pause());
		Assert.Equal("9", Saved("totalIntertitialShown"));
	}

	[Fact]
	public void MenuInterstitialOnEverySecondPlay() {
		// Skip, AdMob first (even), skip, StartApp first (odd).
		Assert.Equal(new[] { "", "AdMob", "", "StartApp" }, Enumerable.Range(0, 4).Select(i => MenuPlay()));
		Assert.Equal(("5", "4"), (Saved("menuIntertitialShown"), Saved("menuIntertitialOnStartShown")));
		// AdMob is used up: StartApp falls back, and the preference stays.
		Save("menuIntertitialShown", 6);
		Assert.Equal("StartApp", MenuPlay());
		Assert.Equal(("7", "4"), (Saved("menuIntertitialShown"), Saved("menuIntertitialOnStartShown")));
	}

	[Fact]
	public void QuitInterstitialAlternates() {
		Assert.Equal("AdMob", Ad(Run("key Escape")));
		Assert.Equal("StartApp", Ad(Run("key Escape")));
		// AdMob is used up: StartApp falls back, and the count stays.
		Assert.Equal("StartApp", Ad(Run("key Escape")));
		Assert.Equal("4", Saved("menuIntertitialOnEndShown"));
	}

	[Fact]
	public void OnlyTheHighestLevelUnlocks() {
		Save("unlockLevel", 3);
		Play(1);
		Run("enter Level/Track1/Finish Car1(Clone)", "GameSucces(Clone) AnEvent GameSuccessClose");
		Assert.Equal(("3", null, "2"), (Saved("unlockLevel"), Saved("selectedGunIndex"), Saved("selectedLevel")));
		// From level 4 on, unlocking gives no car.
		Save("unlockLevel", 4);
		Play(4);
		Run("enter Level/Track3/LapCounter Car1(Clone)", "enter Level/Track3/LapCounter Car1(Clone)");
		Assert.Equal(("5", null, "5"), (Saved("unlockLevel"), Saved("selectedGunIndex"), Saved("selectedLevel")));
	}

	[Fact]
	public void LapsCountToTheTarget() {
		Play(2);
		Run("enter Level/Track2/LapZone Car1(Clone)");
		Assert.False(Global.isSuccess);
		Run("enter Level/Track2/LapZone Car1(Clone)");
		Assert.True(Global.isSuccess);
		Run("GameSucces(Clone) BtnClicked btnNext");
		Play(4);
		Run("enter Level/Track3/LapCounter Car1(Clone)");
		Assert.Equal(1, Global.targetLap);
		Assert.False(Global.isSuccess);
		Run("enter Level/Track3/LapCounter Car1(Clone)");
		Assert.True(Global.isSuccess);
	}

	[Fact]
	public void RivalFirstAtTheFinishWins() {
		Play(2);
		Run("enter Level/Track2/Finish Enemy2(Clone)", "enter Level/Track2/Finish Car1(Clone)");
		Assert.True(Global.isGameOver);
		Assert.False(Global.isSuccess);
		Run("GameOver(Clone) BtnClicked btnGamOverRestart");
		Play(2);
		Run("enter Level/Track2/Finish Car1(Clone)", "enter Level/Track2/Finish Enemy2(Clone)");
		Assert.False(Global.isGameOver);
	}

	[Fact]
	public void TimeLimitPerLevel() {
		foreach (var (level, time) in new[] { (1, 190f), (3, 190f), (5, 170f) }) {
			Play(level);
			Assert.True(Global.useTimer);
			Assert.Equal(time, Get<Timer>("GamePlay").targetTime);
			Run("GameOn(Clone) BtnClicked btnPause", "GamePause(Clone) BtnClicked btnRestart");
		}
		Play(2);
		Assert.False(Global.useTimer || Get<Timer>("GamePlay").enabled);
	}

	[Fact]
	public void TutorialUntilDismissedTwice() {
		for (int i = 0; i < 2; i++) {
			Play();
			Assert.False(Global.isGameStarted);
			Run("tap", "GameOn(Clone) BtnClicked btnPause", "GamePause(Clone) BtnClicked btnRestart");
		}
		Play();
		Assert.True(Global.isGameStarted);
		Assert.Equal("3", Saved("numOfGameStarted"));
	}

	[Fact]
	public void SharePromptOnSecondGameOverUntilDeclined() {
		Play(2);
		Run("enter Level/Track2/Finish Enemy1(Clone)");
		Assert.Contains("LoadLevel Menu", Run("GameOver(Clone) AnEvent GameOverClose"));
		Play(2);
		Run("enter Level/Track2/Finish Enemy1(Clone)", "GameOver(Clone) AnEvent GameOverClose", "GameOver(Clone) BtnClicked btnNotNowShare");
		Assert.False(Get<Animator>("GameOver(Clone)/Share").GetBool("Rateus"));
		Assert.Equal("0", Saved("gameOverTurn"));
		Run("GameOver(Clone) BtnClicked btnContinue");
		Play(2);
		Run("enter Level/Track2/Finish Enemy1(Clone)");
		Assert.Contains("LoadLevel Menu", Run("GameOver(Clone) AnEvent GameOverClose"));
	}
}
