using UnityEngine;

/// <summary>
/// Scene singleton holding the player's power.
/// </summary>
public class PowerManager : MonoBehaviour {
	public static PowerManager instance;
	public int power;

	void Awake(){
		if (instance == null) {
			instance = this;
		} else if (instance != this) {
			Destroy (gameObject);
		}
	}

	public static PowerManager getInstance(){
		return instance;
	}

	/// <summary>
	/// Takes the amount off only when the power holds it.
	/// </summary>
	public bool decreasePower(int amount){
		if (amount > power) {
			return false;
		}
		power -= amount;
		return true;
	}
}
