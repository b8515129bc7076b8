/*
 * An object that destroys itself after a delay. If it touches an object named PlayerSolider or
 * Player first, it spawns blood and lowers both PlayerHealthGreen.myHealth and
 * FireButton.MAX_HEALTH.
 */
using UnityEngine;
 
[System.Serializable]
public class MGE_destroyThisTimed : MonoBehaviour {
GameObject player;
public float destroyTime=5;
public GameObject blood;
 void  Start (){
 player = GameObject.FindGameObjectWithTag ("PlayerSoldier");
 // This is set at spawn, so the object dies after destroyTime seconds even if nothing hits it.
 Destroy (this.gameObject, destroyTime);
 }
 
void OnTriggerEnter ( Collider collision   ){
 if (collision.gameObject.name == "PlayerSolider"){
 Instantiate (blood, new Vector3 (.5f,.5f,1f), Quaternion.identity);
 // Damage scales with frame time: at 60 fps, 1000 * (1/60) takes off about 16.7.
 PlayerHealthGreen.myHealth -= 1000 * Time.deltaTime;
 FireButton.MAX_HEALTH -= 1000 * Time.deltaTime;
 Destroy (this.gameObject, .2f);
 }
 
 
 else if (collision.gameObject.name == "Player"){
 Instantiate (blood, new Vector3 (.5f,.5f,1f), Quaternion.identity);
 PlayerHealthGreen.myHealth -= 1000 * Time.deltaTime;
 FireButton.MAX_HEALTH -= 1000 * Time.deltaTime;
 Destroy (this.gameObject, .2f);
 }
 
}
 
}
