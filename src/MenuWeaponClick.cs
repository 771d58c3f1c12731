/*
 * Handles presses on weapon-menu buttons. It plays a clip through the main menu's AudioSource and
 * hands each action to the assigned MenuWeaponControlar, passing this button's gunItem when a gun
 * is picked.
 */
using UnityEngine;

public class MenuWeaponClick : MonoBehaviour {
	
	public MenuWeaponControlar.GunItems gunItem;
	public MenuWeaponControlar menuWeaponControlar;	
	public MainMenuAnimController mainMenuAnimController;
	
	public Animator animatorRight;
	public Animator animatorLeft;

	public Animator GunSelection;
	
	public AudioClip[] audioClip;
	private AudioSource source;
	private GameObject mainMenu;
	
	private void Start()
	{
		// Finds the menu by the name Unity gives the copy made in ManuManger.Awake, so that copy
		// must exist before this Start runs.
		this.mainMenu = GameObject.Find("MainMenu(Clone)");
		this.source = mainMenu.GetComponent<AudioSource>();
	}
	
	private void animationPlay()
	{
	}

	
	
	public void btnClick()
	{
		// audioClip index 0 is the click sound and index 1 the play sound.
		this.source.PlayOneShot (this.audioClip [0]);
		this.animationPlay ();
		
		menuWeaponControlar.ChangeItem (gunItem);
	}
	
	public void btnPlay()
	{
		this.source.PlayOneShot (this.audioClip [1]);
		menuWeaponControlar.rewardScreen ();
	}
	
	public void btnUpgarde()
	{
		menuWeaponControlar.Upgarde ();
	}
	
	public void dailogBoxbtnClick(string btnName)
	{
		this.source.PlayOneShot (this.audioClip [0]);
	}

	/// <summary>
	/// Only btnBack is handled, and it hides the controller's dialog box; other names do nothing.
	/// </summary>
	public void dailogBoxbtn(string btnName)
	{
		switch (btnName)
		{
		case "btnBack":
			this.source.PlayOneShot (this.audioClip [0]);
			menuWeaponControlar.DaligBox.SetActive (false);			
			break;
		}
	}
	
	public void btnGunPurchaseclick()
	{
		this.source.PlayOneShot (this.audioClip [0]);
		this.menuWeaponControlar.btnGunPurchase ();
	}
	
	public void btnStartGameclick()
	{		
		this.menuWeaponControlar.PlayBtn ();
	}
	
	public void btnCountinue()
	{
		this.menuWeaponControlar.continu ();
	}

}
