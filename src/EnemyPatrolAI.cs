using UnityEngine;
using System;

/// <summary>
/// Patrol state of an enemy, switched by PatrolAndAIswitch: walks between the waypoints in turn at
/// speed units a second, facing where it goes.
/// </summary>
[System.Serializable]
public class EnemyPatrolAI : MonoBehaviour
{
	public Transform[] waypoints;

	public float speed = 2f;

	private int current;

	public virtual void Update()
	{
		Vector3 target = waypoints[current].position;
		transform.LookAt(target);
		transform.position = Vector3.MoveTowards(transform.position, target, speed * Time.deltaTime);
		if (Vector3.Distance(transform.position, target) < 0.01f) {
			current = (current + 1) % waypoints.Length;
		}
	}
}
