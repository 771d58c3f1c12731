using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The car menu: shows, selects and buys cars, and starts the level with the selected one.
/// </summary>
public class MenuWeaponControlar : MonoBehaviour {

	// One per car in levelHandler.objectToGenrate, valued by its index.
	public enum GunItems { Car1 = 0, Car2 = 1, Car3 = 2, Car4 = 3 }

	public int[] price;
	public GameObject DaligBox;
	public GameObject rewardPanel;
	public Text totalCoinsText;

	public Animator weaponDetailAnim;
	public Animator weaponPriceAnim;
	public Animator GunSelection;

	int shownItem;

	void OnEnable () {
		// A won level saves the car it gives, so that car comes selected.
		Global.currentCar = SecurePlayerPrefs.GetInt ("selectedGunIndex", "0", Global.PASSWORD);
		shownItem = Global.currentCar;
	}

	// Car 0 is owned from the start, each of the first three wins adds the next, and a bought car
	// stays owned.
	bool isOwned (int item) {
		return item < SecurePlayerPrefs.GetInt ("unlockLevel", "1", Global.PASSWORD)
			|| SecurePlayerPrefs.GetString ("carPurchased" + item, "false", Global.PASSWORD) == "true";
	}

	public void ChangeItem (GunItems item) {
		shownItem = (int)item;
		weaponDetailAnim.SetBool ("playAnimation", true);
		weaponPriceAnim.SetBool ("playAnimation", true);
		if (isOwned (shownItem)) {
			SelectItem ();
		}
	}

	void SelectItem () {
		Global.currentCar = shownItem;
		SecurePlayerPrefs.SetString ("selectedGunIndex", shownItem + string.Empty, Global.PASSWORD);
		PlayerPrefs.Save ();
		GunSelection.SetBool ("SlectedGun", true);
	}

	public void btnGunPurchase () {
		int coins = SecurePlayerPrefs.GetInt ("totalCoins", "0", Global.PASSWORD);
		if (coins >= price [shownItem]) {
			SecurePlayerPrefs.SetString ("totalCoins", (coins - price [shownItem]) + string.Empty, Global.PASSWORD);
			SecurePlayerPrefs.SetString ("carPurchased" + shownItem, "true", Global.PASSWORD);
			SelectItem ();
		} else {
			DaligBox.SetActive (true);
		}
	}

	public void Upgarde () {
		GunSelection.SetBool ("upgarde", true);
	}

	public void rewardScreen () {
		rewardPanel.SetActive (true);
		totalCoinsText.text = SecurePlayerPrefs.GetInt ("totalCoins", "0", Global.PASSWORD) + string.Empty;
	}

	public void continu () {
		rewardPanel.SetActive (false);
	}

	public void PlayBtn () {
		// The menu goes first: its Update would take Escape in play as quit.
		Destroy (GameObject.Find ("MainMenu(Clone)"));
		GameObject.Find ("ManuManger").GetComponent<ManuManger> ().gamePlayActive ();
	}
}
