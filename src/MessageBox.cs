/*
 * Holds the message panel: Awake publishes the instance, showInfoBox fills both texts and shows
 * the panel, and ClickOK hides it again.
 */
using UnityEngine;
using UnityEngine.UI;

public class MessageBox : MonoBehaviour {
	public static MessageBox instance;
	public GameObject panel;
	public Text txtMessage;
	public Text txtButton;

	void Awake(){
		instance = this;
	}

	public void showInfoBox(string message, string buttonText){
		txtMessage.text = message;
		txtButton.text = buttonText;
		panel.SetActive (true);
	}

	public void ClickOK(){
		panel.SetActive (false);
	}
}
