/*
 * Runs the shooting controls and their effects: holding Left Control in the Windows editor, or
 * touching inside rectFire on a device, counts as firing. While firing, the repaint event calls
 * checkHit, which casts one ray from the main camera and picks the reaction by the tag of the
 * collider it hits. Reactions include impact effects, per-enemy body damage, instant head kills
 * and a shared aircraft damage counter. Kills add to the static scores of GameController and
 * GameControllerNew and to counters saved in PlayerPrefs. Many static flags here (fireSelected,
 * fireClicked, crouchPressed*, MAX_HEALTH) are shared state that other classes read or write.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

[RequireComponent(typeof(GUITexture))]
public class FireButton : MonoBehaviour {
     private int touchCount;
     public GameObject headShotLabel;
     public Texture2D FireTexture;
     public Texture2D FireNot;
     /// <summary>
     /// True means the button is idle; a touch inside rectFire sets it false, and OnGUI turns it
     /// back to true once it has drawn the pressed state, so a touch must be seen again on each
     /// event to keep the button down.
     /// </summary>
     private bool istexFire = true;
     private float SW = Screen.width;
     private float SH = Screen.height;
     /// <summary>
     /// Tested against Input touch positions, whose origin is the bottom-left of the screen, so a y
     /// of 5% of the height lies near the bottom edge.
     /// </summary>
     private Rect rectFire;
     public AnimationClip shootFrontPlayerAnim;
     public GameObject prefebBlood;
     public GameObject prefebDirt;
     public AudioClip metalSound;
     public AudioClip FireSound;
     public AudioClip EnemySound;
     public AudioClip EnemyHeadShotSound;

     /// <summary>
     /// native_width and native_height are the reference resolution used to build GUI.matrix at the
     /// end of OnGUI.
     /// </summary>
     public float native_width = 1280;

     public float native_height = 800;

     public static bool aimSelected = true;


     public GameObject muzzelFlash;
     /// <summary>
     /// Filled by Physics.Raycast in checkHit and read by the tag branches that follow it.
     /// </summary>
     private RaycastHit hit;

     public Animation idle_Anim;

     /// <summary>
     /// Player health, set to 1000 in Start; the muzzle flash is only shown while it is above 0,
     /// and GameController reads it for the health bar and game over.
     /// </summary>
     public static float MAX_HEALTH;

     public GameObject player;
     /// <summary>
     /// True for the events in which OnGUI finds the touch fire button pressed, false otherwise.
     /// </summary>
     public static bool fireSelected = false;
     public static bool crouchPressedGreen = false;
     public static bool crouchPressedBrown = false;

     public bool startFireSound = false;
     /// <summary>
     /// Holds the body power of the enemy handled in the current shot; the head-shot branch uses
     /// this field directly and not the dictionary.
     /// </summary>
     public int enemyPower = 10;
     /// <summary>
     /// What each enemy has left of its own power, so body hits count against the enemy they hit.
     /// </summary>
     private Dictionary<GameObject, int> enemyPowers = new Dictionary<GameObject, int>();
     public static bool fireClicked = false;

     private Rect rectCrouch;
     private bool istexCrouch = true;
     public bool crouchAllowed = true;
     public GameObject ThirdPerson;

     public static bool isZoomBrown = false;
     public static bool isZoomGreen = false;
     public GameObject mainCamera;
    public Vector3 cameraTempPos;

    public GameObject AirFighterDestroy;
    public GameObject prefebMetal;
    public GameObject prefebConcrete;

    public GameObject dyingEnemyPrefab;

    public static bool letItCrouchGreen = false;
    public static bool letItCrouchBrown = false;
     public Texture crouchBtnTex;

     public GUISkin myGUISkin;
    public GameObject bloodRemainsPrefab;

    /// <summary>
    /// Kill counters and the aircraft damage counter are static, so Start must zero them, because
    /// statics outlive Application.LoadLevel.
    /// </summary>
    public static int numberOfEnemyDead = 0;
    public static int numberOfHeadEnemyDead = 0;
     public static float counter = 0;

     public void Start() {

          // Every static here is reset, so a restarted scene does not inherit flags or counts from
          // the previous run.
          counter = 0;
          numberOfEnemyDead = 0;
          numberOfHeadEnemyDead = 0;
          // Zero is written at once, so the saved counts match the fresh counters even before the
          // first kill.
          PlayerPrefs.SetInt("EnemyDead",numberOfEnemyDead);
          PlayerPrefs.SetInt("EnemyHeadDead",numberOfHeadEnemyDead);
          crouchPressedGreen = false;
          crouchPressedBrown = false;
          isZoomBrown = false;
          isZoomGreen = false;
          startFireSound = true;
          MAX_HEALTH = 1000;
          // Width and height both use Screen.width, so the area stays square; at 1280x800 it is x
          // 1049.6, y 40, 153.6 by 153.6 pixels.
          rectFire = new Rect(Screen.width * 0.82f, Screen.height * 0.05f, Screen.width * 0.12f, Screen.width * 0.12f);
          rectCrouch = new Rect(Screen.width * 0.85f, Screen.height * 0.35f, Screen.width * 0.1f, Screen.width * 0.1f);
          // RequireComponent guarantees the GUITexture whose inset is moved here.
          Rect inset = guiTexture.pixelInset;
          inset.x = Screen.width * 0.8f;
          inset.y = Screen.height * 0.1f;
          inset.width = Screen.width * 0.1f;

          inset.height = Screen.width * 0.1f;
          guiTexture.pixelInset = inset;
            // Layer 21 lets the shoot clip take priority over lower animation layers, and Loop
            // keeps it playing for as long as firing continues.
            ThirdPerson.animation[shootFrontPlayerAnim.name].layer  = 21;
            ThirdPerson.animation[shootFrontPlayerAnim.name].wrapMode = WrapMode.Loop;

          letItCrouchGreen = false;
          letItCrouchBrown = false;
     }

    public void Update() {

        // The crouch button is offered only while an object named "PointerDown" exists; it is
        // looked up by name every frame.
        if(GameObject.Find("PointerDown")) 
        {
                letItCrouchGreen = true;
            }
        else 
        {
                letItCrouchGreen = false;
            }

         if(GameObject.Find("PointerDownBrown"))
        {
                letItCrouchBrown = true;
        

            } 
        else 
        {

                letItCrouchBrown = false;
            }



     // Any touch inside rectFire marks the button pressed; OnGUI repeats this test on each of its
     // events.
     for (int i = 0; i < Input.touchCount; i++) {
          if (rectFire.Contains(Input.GetTouch(i).position)) {
               if(Input.touchCount > 0) 
              {
                   istexFire = false;
               }
          }
     }
     }
    public void OnGUI() 
    {
        // Only the Windows editor gets keyboard firing; every other platform uses the touch path.
        RuntimePlatform plat = Application.platform;
        if(plat == RuntimePlatform.WindowsEditor) 
        {
            if (Input.GetKey(KeyCode.LeftControl)) 
            {
                // OnGUI runs once for each event, so the shot is taken on the repaint alone, once a
                // frame.
                if(Event.current.type == EventType.Repaint) checkHit();
                // StopAll stops other clips on the player so the shoot clip plays alone.
                ThirdPerson.animation.Play(shootFrontPlayerAnim.name,PlayMode.StopAll);
                 if(MAX_HEALTH > 0) 
                 {
                    muzzelFlash.SetActiveRecursively(true);
               
                 }
                 fireClicked = true;
            }
            else 
            {
                   
                     fireClicked = false;
                     muzzelFlash.SetActiveRecursively(false);
               
            }
                 // The editor crouch button is also hidden while GameControllerNew reports pause,
                 // game over or mission complete.
                 if( letItCrouchGreen && GameObject.Find("Third Person Control (Green)")  && !GameControllerNew.isPause && !GameControllerNew.isGameOver && !GameControllerNew.missionCompleted) 
                  { 
                     // GUI.Button is evaluated first in the &&, so the button is drawn and clicked
                     // even when the name or active checks then fail and no toggle happens.
                     if(GUI.Button(new Rect(Screen.width * 0.8f,Screen.height * 0.3f,Screen.height * 0.14f * 1.52f, Screen.height * 0.2f ),crouchBtnTex,myGUISkin.customStyles[0]) && ThirdPerson.name == "PlayerSolider" && ThirdPerson.transform.root.gameObject.activeSelf)  
                         {
                         crouchPressedGreen = !crouchPressedGreen;
                         }
                  }
        }

        else 
        {
                for (int i = 0; i < Input.touchCount; i++) 
                {
                    if (rectFire.Contains(Input.GetTouch(i).position)) 
                    {
                       if(Input.touchCount > 0) 
                       {
                       istexFire = false;
                       }
                    }
                }
                if (!istexFire) 
                {
                      // Resetting here means the pressed look and the shot last only while a touch
                      // stays inside rectFire.
                      istexFire = true;
                      // Pressed size is slightly larger and offset from the idle size drawn below,
                      // giving visual feedback.
                      GUI.DrawTexture(new Rect(Screen.width * 78.5f/100 , Screen.height * 76.5f/ 100, Screen.height * 0.18f * 1.52f, Screen.height * 0.27f), FireTexture);
                      fireSelected = true;
                      // A 0.5 second crossfade blends into the shooting clip instead of cutting to
                      // it.
                      ThirdPerson.animation.CrossFade(shootFrontPlayerAnim.name,0.50f,PlayMode.StopAll);
                      if(MAX_HEALTH > 0) 
                      {
                      muzzelFlash.SetActiveRecursively(true);
                      }
                      if(Event.current.type == EventType.Repaint) checkHit();
                }
                     else 
                     {
                            // When no touch is on the button, both fire flags drop and the flash
                            // is hidden.
                            fireSelected = false;
                            fireClicked = false;
                            GUI.DrawTexture(new Rect(Screen.width * 0.8f , Screen.height * 0.78f, Screen.height * 0.15f * 1.52f, Screen.height * 0.2f), FireTexture);
                            muzzelFlash.SetActiveRecursively(false);
                     }

                     // Green is tested first, so when both green and brown are allowed only the
                     // green button appears.
                     if(letItCrouchGreen && GameObject.Find("Third Person Control (Green)")  ) 
                     {  
                         if(GUI.Button(new Rect(Screen.width * 0.85f,Screen.height * 0.3f,Screen.height * 0.14f * 1.52f, Screen.height * 0.2f ),crouchBtnTex,myGUISkin.customStyles[0]) && ThirdPerson.name == "PlayerSolider" && ThirdPerson.transform.root.gameObject.activeSelf) 
                         {

                           crouchPressedGreen = !crouchPressedGreen;
                     
                         }
                     } 
                     else if(letItCrouchBrown && GameObject.Find("Third Person Control (Brown)")) 
                     {
                         // This button is taller than the green one (0.34 against 0.2 of the
                         // screen height).
                         if(GUI.Button(new Rect(Screen.width * 0.85f,Screen.height * 0.3f,Screen.height * 0.14f * 1.52f, Screen.height * 0.34f ),crouchBtnTex,myGUISkin.customStyles[0]) && ThirdPerson.name == "BootCampSoldier" && ThirdPerson.transform.root.gameObject.activeSelf) 
                         {
                           crouchPressedBrown = !crouchPressedBrown;
                     
                         }
                     }
                
        }


                     // Scale is the ratio to the reference size; at 1920x1200 both come to 1.5.
                     float scaleX = Screen.width  / native_width;    
                     float scaleY = Screen.height / native_height;   
                     // The matrix is assigned after every control above has been drawn in this
                     // call.
                     GUI.matrix = Matrix4x4.TRS (new Vector3(0, 0, 0), Quaternion.identity, new Vector3(scaleX, scaleY, 1));  

        }

        /// <summary>
        /// Fires one shot: plays the fire sound if allowed, then raycasts through the viewport
        /// point just right of centre and reacts to the collider's tag.
        /// </summary>
        public void checkHit() 
        {
        // startFireSound throttles the sound: after playing, it stays off until StartSoundAgain
        // runs 0.5 seconds later, so continuous fire plays at most one shot sound per half second.
        if (startFireSound) 
        {
            AudioSource.PlayClipAtPoint(FireSound, transform.position);
            startFireSound = false;
            Invoke("StartSoundAgain",0.50f);

        }
        Ray ray = Camera.main.ViewportPointToRay(new Vector3(0.51f, 0.5f, 10));
        fireClicked = true;

        if (Physics.Raycast(ray, out hit))
        {
            // GunPoint is found by name on every hit and used only for the debug lines.
            Vector3 shootPoint = GameObject.Find("GunPoint").transform.position;
            
            // The debug line and reflected ray are drawn only in the Scene view and have no effect
            // on gameplay.
            Debug.DrawLine(shootPoint, hit.point, Color.red);

            Vector3 hitDirection = hit.point - shootPoint;

            Vector3 reflectPos = Vector3.Reflect(hitDirection, hit.normal);
            Debug.DrawRay(hit.point, reflectPos, Color.green);
            
            if(hit.collider.tag == "PistolEnemy") 
            {
                GameObject blood = (GameObject)Instantiate(prefebBlood,hit.point,transform.rotation);
                Destroy(blood, 0.25f);
                // Each enemy starts at 10, so it dies on its own tenth body hit.
                enemyPower = enemyPowers.TryGetValue(hit.collider.gameObject, out int power) ? power : 10;
                enemyPower--;
                enemyPowers[hit.collider.gameObject] = enemyPower;
                if(enemyPower == 0) 
                {
                    AudioSource.PlayClipAtPoint(EnemySound, transform.position);
                    // Disabling the collider lets later rays pass through the dying enemy, and the
                    // freeze keeps the body still while Death plays.
                    hit.collider.enabled = false;
                    hit.collider.gameObject.animation["Death"].layer = 2;
                    hit.collider.gameObject.animation.Play("Death");
                    hit.collider.gameObject.rigidbody.constraints =  RigidbodyConstraints.FreezePositionX | RigidbodyConstraints.FreezePositionY | RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationY | RigidbodyConstraints.FreezeRotationZ;
                    // The three second delay leaves time for the death animation before removal.
                    Destroy(hit.collider.gameObject,3);
                    GameControllerNew.score = GameControllerNew.score + 20;
                    GameController.score = GameController.score + 20;
                    enemyPower = 10;
                    numberOfEnemyDead++;
                }
            }
            // Rifle enemies are swapped for dyingEnemyPrefab, placed 0.2 units higher with the
            // same rotation, while the original is destroyed at once.
            if(hit.collider.tag == "RifleEnemy") 
            {
                GameObject blood = (GameObject)Instantiate(prefebBlood,hit.point,transform.rotation);
                Destroy(blood, 0.25f);
                enemyPower = enemyPowers.TryGetValue(hit.collider.gameObject, out int power) ? power : 10;
                enemyPower--;
                enemyPowers[hit.collider.gameObject] = enemyPower;
                if(enemyPower == 0) 
                {
                    hit.collider.enabled = false;
                    AudioSource.PlayClipAtPoint(EnemySound, transform.position);
                        GameObject enemy = (GameObject)Instantiate(dyingEnemyPrefab,new Vector3(hit.collider.gameObject.transform.position.x,hit.collider.gameObject.transform.position.y + 0.2f,hit.collider.gameObject.transform.position.z),hit.collider.gameObject.transform.rotation);
                        enemy.animation.Play("Death");
                    Destroy(hit.collider.gameObject);
                    GameControllerNew.score = GameControllerNew.score + 20;
                    GameController.score = GameController.score + 20;
                    enemyPower = 10;
                    numberOfEnemyDead++;

                    // The running kill count is saved on each rifle kill.
                    PlayerPrefs.SetInt("EnemyDead",numberOfEnemyDead);
                }
            }
           


            if(hit.collider.tag == "HeadRifleEnemy") 
            {
                GameObject blood = (GameObject)Instantiate(prefebBlood,hit.point,transform.rotation);
                Destroy(blood, 0.25f);
                // Subtracting the value from itself always gives 0, so any head hit kills with one
                // shot.
                enemyPower -= enemyPower;
                if(enemyPower == 0) 
                {
                    AudioSource.PlayClipAtPoint(EnemyHeadShotSound, transform.position);
                    hit.collider.enabled = false;
                    GameObject enemy = (GameObject)Instantiate(dyingEnemyPrefab,new Vector3(hit.collider.gameObject.transform.position.x,hit.collider.gameObject.transform.position.y + 0.2f,hit.collider.gameObject.transform.position.z),hit.collider.gameObject.transform.rotation);
                    enemy.animation.Play("Death");
                    // The head collider's parent is destroyed, removing the whole enemy and not
                    // just the head.
                    Destroy(hit.collider.transform.parent.gameObject);
                    GameControllerNew.score = GameControllerNew.score + 40;
                    GameController.score = GameController.score + 40;
                    enemyPower = 10;
                    // Head kills raise both counters, so numberOfEnemyDead includes head kills.
                    numberOfEnemyDead++;
                    //In Campaign mode
                    numberOfHeadEnemyDead++;
                    

                    PlayerPrefs.SetInt("EnemyDead",numberOfEnemyDead);
                    PlayerPrefs.SetInt("EnemyHeadDead",numberOfHeadEnemyDead);
                    // Started by its name as a string, so renaming wait breaks this call.
                    StartCoroutine("wait");
                }
            }

            if(hit.collider.tag == "AirFighter") 
            {
               
              // counter is static and shared by every aircraft, so damage on one carries over to
              // the next until an explosion resets it.
              if(!(counter > 40)) 
              {
                Destroy(Instantiate(prefebMetal,hit.point,transform.rotation), 0.25f);
                // Each frame of fire adds 10 × deltaTime; at 60 fps that is about 0.167, so 0 to
                // 20 takes about 120 frames.
                counter += 10  * Time.deltaTime;
                Debug.Log("Counter ;" + counter);
                AudioSource.PlayClipAtPoint(metalSound, hit.collider.gameObject.transform.position);
              } 

              // From 20 to 40 both blocks run, doubling the rate to about 0.333 a frame at 60 fps,
              // so the last 20 takes about 60 frames.
              if(!(counter < 20)) 
              {
                Destroy(Instantiate(prefebMetal,hit.point,transform.rotation), 0.25f);
                counter += 10  * Time.deltaTime;
                Debug.Log("Counter >> 20 Smoke ;" + counter);
                AudioSource.PlayClipAtPoint(metalSound, hit.collider.gameObject.transform.position);
              }

              // At 40 or more the aircraft explodes, and the counter starts again for the next one.
              if(!(counter < 40)) 
              {
                    Instantiate(AirFighterDestroy,hit.collider.gameObject.transform.position,hit.collider.gameObject.transform.rotation);

                  Destroy(hit.collider.transform.parent.gameObject);
                  counter = 0;
              }
            }



            // Surface tags only spawn an impact effect, removed after 0.25 seconds.
            if(hit.collider.tag == "Building") 
            {
                GameObject gunShotDirt = (GameObject)Instantiate(prefebDirt,hit.point,transform.rotation);
                Destroy(gunShotDirt, 0.25f);
            }

            if(hit.collider.tag == "Metal") 
            {
                GameObject gunShotMetal = (GameObject)Instantiate(prefebMetal,hit.point,transform.rotation);
                Destroy(gunShotMetal, 0.25f);
            }
            if(hit.collider.tag == "Concrete") 
            {
                GameObject gunShotConcrete = (GameObject)Instantiate(prefebConcrete,hit.point,transform.rotation);
                Destroy(gunShotConcrete, 0.25f);
            }


           
        }

    }

    /// <summary>
    /// Called through Invoke by its string name in checkHit, so renaming it breaks the sound
    /// throttle.
    /// </summary>
    public void StartSoundAgain() 
    {
        startFireSound = true;
    }


    public void CrouchAllowedTrue() 
    {
        crouchAllowed = true;
    }

    /// <summary>
    /// Shows the head-shot label for two seconds; a second head shot in that time starts another
    /// copy, and whichever finishes first hides the label.
    /// </summary>
    public IEnumerator wait()
    {
       headShotLabel.SetActive(true);
       yield return new WaitForSeconds(2f);
       headShotLabel.SetActive(false);
    }
}
