using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A market box: its price, and its status (0 not owned, 1 owned, 2 equipped) shown in its Text.
/// </summary>
public class CharacterBox : MonoBehaviour {
	public int price;
	private int status = 0;

	public void setStatus(int status){
		this.status = status;
		string[] labels = { price.ToString (), "Owned", "Equipped" };
		GetComponent<Text> ().text = labels [status];
	}

	public int getStatus(){
		return status;
	}

	public int getPrice(){
		return price;
	}

	public void setReadyToEquip(){
		setStatus (1);
	}

	public void setEquipped(){
		setStatus (2);
	}
}
