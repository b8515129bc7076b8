/*
 * Turns on ParticleEffect once, the first frame FireButton.counter reaches 20 or more; isShown
 * stops repeats.
 */
using UnityEngine;
 
[System.Serializable]
public class AirFighterDamage : MonoBehaviour {
 public GameObject ParticleEffect;
 
 bool isShown;
 
public void  Start (){
 isShown = false;
 }
 
 
public void  Update (){
 if (FireButton.counter < 20)
 return;
 
 if (isShown)
 return;
 
 isShown = true;
 
 ParticleEffect.SetActive (true);
 }
 
}
