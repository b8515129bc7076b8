using UnityEngine;
using System;

/// <summary>
/// Attack state of an enemy, switched by PatrolAndAIswitch: turns to the player (tag Player), plays
/// Fire_standing and every fireInterval seconds fires its projectile from a unit in front of it at
/// the player's chest, the projectile's Rigidbody carrying it.
/// </summary>
[System.Serializable]
public class EnemyAI : MonoBehaviour
{
	public GameObject projectile;

	public float fireInterval = 1f;

	public float projectileSpeed = 20f;

	private GameObject target;

	private float nextFire;

	public virtual void Start()
	{
		target = GameObject.FindGameObjectWithTag("Player");
	}

	public virtual void Update()
	{
		Vector3 chest = target.transform.position + new Vector3(0f, 1f, 0f);
		transform.LookAt(new Vector3(chest.x, transform.position.y, chest.z));
		GetComponent<Animation>().Play("Fire_standing");
		if (Time.time >= nextFire) {
			nextFire = Time.time + fireInterval;
			Vector3 muzzle = transform.position + transform.forward;
			GameObject shot = (GameObject)Instantiate(projectile, muzzle, transform.rotation);
			shot.rigidbody.velocity = (chest - muzzle).normalized * projectileSpeed;
		}
	}
}
