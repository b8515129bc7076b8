/*
 * Fits the object's capsule collider to a crouching or standing pose each frame and, for the two
 * player soldier objects, keeps replaying the idle or crouch clip. Which crouch flag counts
 * depends on the object's name: FireButton.crouchPressedGreen for "PlayerSolider",
 * crouchPressedBrown for "BootCampSoldier".
 */
using UnityEngine;
using System;

[System.Serializable]
public class PlayIdleJS : MonoBehaviour
{
	public AnimationClip idleAnim;

	public AnimationClip crouchAnim;

	public virtual void Start()
	{
	}

	public virtual void Update()
	{
		Vector3 colliderCenter;
		// The collider follows whichever clip was playing before this frame's Play call below.
		// Crouching gives height 1.6 with center y 0.75, otherwise height 1.93 with center y 1.07;
		// center x and z are kept.
		if (GetComponent<Animation>().IsPlaying(crouchAnim.name)) {
			((CapsuleCollider)gameObject.GetComponent(typeof(CapsuleCollider))).height = 1.6f;
			colliderCenter = ((CapsuleCollider)gameObject.GetComponent(typeof(CapsuleCollider))).center;
			colliderCenter.y = 0.75f;
			((CapsuleCollider)gameObject.GetComponent(typeof(CapsuleCollider))).center = colliderCenter;
		} else {
			((CapsuleCollider)gameObject.GetComponent(typeof(CapsuleCollider))).height = 1.93f;
			colliderCenter = ((CapsuleCollider)gameObject.GetComponent(typeof(CapsuleCollider))).center;
			colliderCenter.y = 1.07f;
			((CapsuleCollider)gameObject.GetComponent(typeof(CapsuleCollider))).center = colliderCenter;
		}
		// Forces idle every frame when not crouching, and the crouch clip when crouching, only for
		// these exact object names and only when unparented. StopAll cuts other clips.
		if (!FireButton.crouchPressedGreen && (gameObject.name == "PlayerSolider")) {
			if (!gameObject.transform.parent) {
				GetComponent<Animation>().Play(idleAnim.name, PlayMode.StopAll);
			}
		} else if (!FireButton.crouchPressedBrown && (gameObject.name == "BootCampSoldier")) {
			if (!gameObject.transform.parent) {
				GetComponent<Animation>().Play(idleAnim.name, PlayMode.StopAll);
			}
		} else if (((gameObject.name == "PlayerSolider") || (gameObject.name == "BootCampSoldier")) && !gameObject.transform.parent) {
			GetComponent<Animation>().Play(crouchAnim.name, PlayMode.StopAll);
		}
	}
}
