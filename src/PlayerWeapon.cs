using UnityEngine;

/// <summary>
/// A weapon prefab: fires its bullet every fireRate seconds, with one power a level.
/// </summary>
public class PlayerWeapon : MonoBehaviour {
	public GameObject bullet;
	public float fireRate;
	public int[] powers;
	private int level = 0;

	public void startFireShotAuto(float delay){
		InvokeRepeating ("fireShot", delay, fireRate);
	}

	private void fireShot(){
		Instantiate (bullet, Player.getInstance ().getSpaws () [0].position, Quaternion.identity);
	}

	public int getWeaponPower(){
		return powers [level];
	}

	public void upgradeWeapon(){
		if (level < powers.Length - 1) {
			level++;
		}
	}
}
