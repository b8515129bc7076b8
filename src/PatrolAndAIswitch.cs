/*
 * Switches an enemy between patrolling, with EnemyPatrolAI enabled, and attacking, with EnemyAI
 * enabled. A patrolling enemy switches to attack when tagetRootObject is within
 * ActivationDistance, or when a ray cast straight ahead from 0.3 units above its pivot, with no
 * length limit, hits an object tagged Player or PlayerSoldier. A static enemy only casts the ray
 * and draws debug lines. startPatrolAgain is static, so every instance shares it.
 */
using UnityEngine;
using System;

[System.Serializable]
public class PatrolAndAIswitch : MonoBehaviour
{
	public static bool startPatrolAgain;

	public bool isPatrollingEnemy;

	public bool isStaticEnemy;

	public GameObject tagetRootObject;

	public int ActivationDistance = 30;

	private Vector3 targetDir;

	public virtual void Start()
	{
		if (isPatrollingEnemy) {
			startPatrolAgain = false;
			BackToPatrol();
		}
	}

	public virtual void Update()
	{
		RaycastHit hit;
		Vector3 dir;
		Vector3 refl;
		if (isPatrollingEnemy) {
			// With the default of 30, for example, a target 25 units away switches on the attack
			// AI.
			if (Vector3.Distance(tagetRootObject.transform.position, transform.position) < ActivationDistance) {
				startPatrolAgain = false;
				ActivateMyAI();
			} else {
				targetDir = transform.forward;
				if (Physics.Raycast(transform.position + new Vector3(0f, 0.3f, 0f), targetDir, out hit)) {
					dir = hit.point - transform.position;
					refl = Vector3.Reflect(dir, hit.normal);
					Debug.DrawLine(transform.position, hit.point, Color.red);
					Debug.DrawRay(hit.point, refl, Color.green);
					if ((hit.collider.tag == "Player") || (hit.collider.tag == "PlayerSoldier")) {
						startPatrolAgain = false;
						ActivateMyAI();
					}
				}
			}
			// Any enemy that switches to attack clears the shared flag for all of them, so an
			// enemy goes back to patrol only on frames where the flag is set and nothing earlier
			// has cleared it.
			if (startPatrolAgain) {
				BackToPatrol();
			}
		} else if (isStaticEnemy) {
			targetDir = transform.forward;
			if (Physics.Raycast(transform.position + new Vector3(0f, 0.3f, 0f), targetDir, out hit)) {
				dir = hit.point - transform.position;
				refl = Vector3.Reflect(dir, hit.normal);
				Debug.DrawLine(transform.position, hit.point, Color.red);
				Debug.DrawRay(hit.point, refl, Color.green);
			}
		}
	}

	public virtual void ActivateMyAI()
	{
		((EnemyPatrolAI)gameObject.GetComponent(typeof(EnemyPatrolAI))).enabled = false;
		((EnemyAI)gameObject.GetComponent(typeof(EnemyAI))).enabled = true;
	}

	public virtual void BackToPatrol()
	{
		((EnemyAI)gameObject.GetComponent(typeof(EnemyAI))).enabled = false;
		((EnemyPatrolAI)gameObject.GetComponent(typeof(EnemyPatrolAI))).enabled = true;
	}
}
