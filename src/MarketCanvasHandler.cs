using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Market canvas handler.
/// </summary>
public class MarketCanvasHandler : MonoBehaviour {

	/// <summary>
	/// Shows totalCoin, which is only read from PlayerPrefs in Start; buying updates it through
	/// updateUI.
	/// </summary>
	public Text txtCoinTotal; // Text tota coin

	public CharacterBox[] characterBoxs; // Box ship
	public WeaponBox[] weaponBoxs; // Weapon box
	
	public MessageBox msgBox;

	public GameObject characterTab; // tab ship
	public GameObject weaponTab; // tab weapon

	private int totalCoin = 0; // total coin
	/// <summary>
	/// Start this instance.
	/// </summary>
	private void Start () {
		// Coins must be loaded before updateUI, otherwise the label shows the starting value of 0.
		loadScoreFromRef ();
		initCharacterBox ();
		initWeaponBox ();
		updateUI ();
		
		msgBox.gameObject.SetActive (true);
		// Opens on the ship tab; setActiveTab hides both tabs before showing one.
		setActiveTab (0);
		
		SoundManager.getInstance().pauseBgMusic();
	}

	/// <summary>
	/// A value other than 0 or 1 leaves both tabs hidden.
	/// </summary>
	public void setActiveTab(int val = 0){
		characterTab.SetActive (false);
		weaponTab.SetActive (false);
		switch (val) {
		case 0:
			characterTab.SetActive(true);
			break;
		case 1:
			weaponTab.SetActive(true);
			break;
		}
	}

	/// <summary>
	/// Inits the character box.
	/// </summary>
	private void initCharacterBox(){
		int size = characterBoxs.Length;
		for(int i = 0; i < size; i++){
			// Box i shows stored status i, so the array order must match the stored indices.
			characterBoxs[i].setStatus(WeaponRefManager.getCharacterStatus(i));
		}

		//init characters selected
		int index = WeaponRefManager.getCurrentCharacterEquipped ();
		// The stored equipped index must fall inside characterBoxs, or this throws.
		characterBoxs[index].setEquipped();
	}

	/// <summary>
	/// Inits the weapon box.
	/// </summary>
	private void initWeaponBox(){
		int size = weaponBoxs.Length;
		for (int i = 0; i < size; i++) {
			weaponBoxs[i].setStatus(WeaponRefManager.getWeaponStatus(i));
		}

		//init weapons selected
		int index = WeaponRefManager.getCurrentWeaponEquipped ();
		weaponBoxs [index].setEquipped ();
	}

	/// <summary>
	/// Updates the user interface.
	/// </summary>
	public void updateUI(){
		// For example, 1234567 shows as "1 234 567", and 0 as "0".
		txtCoinTotal.text = totalCoin.ToString ("### ### ##0");
	}
	  
	#region Score
	/// <summary>
	/// Loads the score from reference.
	/// </summary>
	public void loadScoreFromRef(){
		// The market scene reads and writes the "total_coin" key. The default is 0 when the key is
		// absent.
		this.totalCoin = PlayerPrefs.GetInt ("total_coin", 0);
	}

	/// <summary>
	/// Saves the total coin to reference.
	/// </summary>
	public void saveTotalCoinToRef(){
		PlayerPrefs.SetInt ("total_coin", this.totalCoin);
	}
	#endregion

	/// <summary>
	/// Clicks the back.
	/// </summary>
	public void ClickBack(){
		Application.LoadLevel (Config.fromScene);
	}

	/// <summary>
	/// Clicks the free coin.
	/// </summary>
	public void ClickFreeCoin(){
		Application.LoadLevel ("FreeCoin");
	}

	/// <summary>
	/// Clicks the buy coin.
	/// </summary>
	public void ClickBuyCoin(){
		Application.LoadLevel ("BuyCoin");
	}

	/// <summary>
	/// Clicks the ship box.
	/// </summary>
	/// <param name="boxIndex">Box index.</param>
	public void ClickCharacterBox(int boxIndex){
		// This sound also plays on the recursive re-click after a purchase.
		SoundManager.getInstance ().playPrepower ();

		CharacterBox box = characterBoxs[boxIndex];
		int status = box.getStatus ();
		int price = box.getPrice ();
		int equippedIndex = WeaponRefManager.getCurrentCharacterEquipped ();
		switch (status) {
		// Status 0 is not owned, 1 is owned, and 2 is equipped. Clicking an equipped box matches
		// no case, so only the sound plays.
		case 0:// need buy by coin
			//check condition
			if(price <= totalCoin){
				totalCoin = totalCoin - price;

				SoundManager.getInstance().playCoin(); //sound buy element

				saveTotalCoinToRef(); // save total coin
				updateUI(); //update ui
				// Coins are saved before ownership is stored.
				WeaponRefManager.setCharacterStatus(boxIndex, 1); // save to local store to sync with market scene
				box.setReadyToEquip(); //reset ui
				// Re-enters this method so a purchase goes on to the equip branch once the box
				// reports status 1.
				ClickCharacterBox(boxIndex);// re-click box
				
			}else{
				SoundManager.getInstance().playPrepower ();
				MessageBox.instance.showInfoBox("Not enough coin!", "OK");
			}
			break;
		// The old box drops to 1 before the new one is set to 2, so only one stored index holds 2.
		case 1:// equip for character
			SoundManager.getInstance().playGotGift(); //sound equip for element
			//prev equip
			characterBoxs[equippedIndex].setReadyToEquip();
			//save
			WeaponRefManager.setCharacterStatus(equippedIndex, 1);
			//current equip
			box.setEquipped();
			//save
			WeaponRefManager.setCharacterStatus(boxIndex, 2);
			break;
		}
	}

	/// <summary>
	/// Clicks the weapon box.
	/// </summary>
	/// <param name="boxIndex">Box index.</param>
	public void ClickWeaponBox(int boxIndex){
		// Unlike ships, a weapon click has no opening sound.
		WeaponBox box = weaponBoxs [boxIndex];
		int status = box.getStatus ();
		int price = box.getPrice ();
		int equippedIndex = WeaponRefManager.getCurrentWeaponEquipped ();
		switch (status) {
		case 0:// need buy by coin
			//check condition
			if(price <= totalCoin){
				totalCoin = totalCoin - price;

				SoundManager.getInstance().playCoin(); //sound buy element

				saveTotalCoinToRef(); // save total coin
				updateUI(); //update ui
				WeaponRefManager.setWeaponStatus(boxIndex, 1); // save to local store to sync with market scene
				box.setReadyToEquip(); //reset ui
				ClickWeaponBox(boxIndex);// re-click box
				
			}else{
				SoundManager.getInstance().playPrepower ();
				MessageBox.instance.showInfoBox("Not enough coin!", "OK");
			}
			break;
		case 1:// equip weapon
			SoundManager.getInstance().playGotGift(); //sound equip for element
			//prev equip
			weaponBoxs[equippedIndex].setReadyToEquip();
			//save
			WeaponRefManager.setWeaponStatus(equippedIndex, 1);
			//current equip
			box.setEquipped();
			//save
			WeaponRefManager.setWeaponStatus(boxIndex, 2); 
			break;
		}
	}

	/// <summary>
	/// Clicks the tab gift.
	/// </summary>
	public void ClickTabGift(){
		SoundManager.getInstance().playPrepower ();
		MessageBox.instance.showInfoBox("Coming soon!", "OK");
	}

	public void ClickSetActiveTab(int tabIndex){
		SoundManager.getInstance().playFastFly ();
		setActiveTab (tabIndex);
	}

}
