/*
 * Sets the shared brown health to 1000. Each frame, while this object is unparented, it sets
 * GameControllerNew.blinkSwitchPlayer when any rifle enemy found at start is closer than 10 units,
 * or is one of the two named brown rifle troops playing "Fire_standing".
 */
using UnityEngine;
using System;

[System.Serializable]
public class PlayerHealthBrown : MonoBehaviour
{
	public static float myHealth;

	private GameObject[] closeEnemies;

	public virtual void Start()
	{
		closeEnemies = GameObject.FindGameObjectsWithTag("RifleEnemy");
		myHealth = 1000;
	}

	public virtual void Update()
	{
		float distance;
		for (int i = 0; i < closeEnemies.Length; i++) {
			// Destroyed enemies compare as false here and are skipped.
			if (closeEnemies[i]) {
				distance = Vector3.Distance(gameObject.transform.position, closeEnemies[i].transform.position);
				if ((distance < 10) || (((closeEnemies[i].gameObject.name == "Marine_Troop_rifle_Static_br") || (closeEnemies[i].gameObject.name == "Marine_Troop_rifle_Patrol_br")) && closeEnemies[i].GetComponent<Animation>().IsPlaying("Fire_standing"))) {
					CheckToBlink();
				}
			}
		}
	}

	public virtual void CheckToBlink()
	{
		if (gameObject.transform.parent == null) {
			GameControllerNew.blinkSwitchPlayer = true;
		}
	}
}
