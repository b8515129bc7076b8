/*
 * At start, moves MyPlayer to one of the first four player_position points, picked at random.
 */
using UnityEngine;
 
[System.Serializable]
public class PlayerPosition : MonoBehaviour {
public GameObject MyPlayer;
 public Transform[] player_position;
 void  Start (){       
 // Integer Random.Range leaves out the upper bound, so playerNum is 0 to 3.
 int playerNum = Random.Range (0,4);
 
MyPlayer.transform.position = player_position[playerNum].position;
 }
 
}
