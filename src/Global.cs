/// <summary>
/// The state the scripts share. Static, so it outlives Application.LoadLevel.
/// </summary>
public class Global {
	public static string PASSWORD = "racing-prefs";

	public static bool isPause;
	public static bool isGameOver;
	public static bool isSuccess;
	public static bool isGameStarted;
	public static bool ismainMenu;
	public static bool useTimer;
	// No script turns walker spawning on, so it starts on.
	public static bool genObjs = true;
	public static bool isBulletFired;
	public static int totalBulletShot;
	public static int score;

	// Index into levelHandler.objectToGenrate.
	public static int currentCar;
	public static int targetLap;
	public static int totalLap;

	public static string MarkeetLink = "market://details?id=com.example.racing";
	public static string MoreappsLink = "market://search?q=pub:Example";
	public static string shareSubj = "Racing";
	public static string shareText = "Race with me: https://example.com/racing";
}
