using UnityEngine;

/// <summary>
/// Status of each ship (character) and weapon by index: 0 not owned, 1 owned, 2 equipped.
/// With nothing stored, index 0 is equipped.
/// </summary>
public class WeaponRefManager {

	public static int getCharacterStatus(int index){
		return getStatus ("character", index);
	}

	public static void setCharacterStatus(int index, int status){
		setStatus ("character", index, status);
	}

	public static int getCurrentCharacterEquipped(){
		return PlayerPrefs.GetInt ("character_equipped", 0);
	}

	public static int getWeaponStatus(int index){
		return getStatus ("weapon", index);
	}

	public static void setWeaponStatus(int index, int status){
		setStatus ("weapon", index, status);
	}

	public static int getCurrentWeaponEquipped(){
		return PlayerPrefs.GetInt ("weapon_equipped", 0);
	}

	private static int getStatus(string kind, int index){
		return PlayerPrefs.GetInt (kind + "_" + index, index == 0 ? 2 : 0);
	}

	private static void setStatus(string kind, int index, int status){
		PlayerPrefs.SetInt (kind + "_" + index, status);
		if (status == 2) {
			PlayerPrefs.SetInt (kind + "_equipped", index);
		}
	}
}
