/*
 * Draws the immediate-mode HUD and menus: score, best score, health bar, crosshair and pause
 * button while playing; a level-clear screen once no CapsuleCollider remains under level; a pause
 * menu; and a game-over screen when FireButton.MAX_HEALTH reaches 0 or below. Start re-enables the
 * controls, resets the static score that FireButton.checkHit raises, and loads textures from
 * Resources. Pausing sets Time.timeScale to 0, and every exit path puts it back to 1.
 */
using UnityEngine;

public class GameController : MonoBehaviour {

    private Texture targetPointer;

    /// <summary>
    /// SW and SH are captured when the component is created and do not follow later screen size
    /// changes, while other lines read Screen directly.
    /// </summary>
    private float SW = Screen.width;
    private float SH = Screen.height;

    public GUISkin guiSkin;

    private Texture texPause;
    private Texture texResume;
    private Texture texRestart;
    private Texture texMenu;
    private Texture texBG;
    private Texture pausetex;
    private Texture gameOver;

    public static bool isPause = false;

    private Texture clockBG;
    private Texture clockFG;

    public Texture levelClearTex;
    public Texture comingsoon;

    public float currentHealth;
    private int btnHealthX;
    private int btnHealthY;
    private int btnHealthWidth;
    private int btnHealthHeight;
    public bool isDeathAds = true;
    public GameObject joystick;
    public GameObject touchpad;
    public GameObject fireButton;

    public GameObject level;
    /// <summary>
    /// Static so FireButton can add to it; Start zeros it because statics survive scene loads.
    /// </summary>
    public static int score = 0;
    private int bestScore = 0;
    public void Start () {
    
    joystick.SetActive(true);
    touchpad.SetActive(true);
    fireButton.SetActive(true);
    isPause = false;
    score = 0;
    // PlayerPrefs.GetInt returns 0 when no best score has been saved.
    bestScore = PlayerPrefs.GetInt("bestScore");
    // Health bar sizes are fractions of the screen height; at 800 pixels high they come to 265
    // wide, 34 high, at x 136, y 52.
    btnHealthWidth = (int)((Screen.height * 33.2f) / 100);
    btnHealthHeight = (int)((Screen.height * 4.3f) / 100);
    btnHealthX = (int)((Screen.height * 17f) / 100);
    btnHealthY = (int)((Screen.height * 6.5f) / 100);
    loadResources();

    currentHealth = FireButton.MAX_HEALTH;
    }

    public void Update () {

    }
    /// <summary>
    /// Paths are relative to a Resources folder and have no file extension.
    /// </summary>
    public void loadResources() {

    gameOver = (Texture)Resources.Load("game-over",typeof(Texture));
    pausetex = (Texture)Resources.Load("texPause",typeof(Texture));
    texPause = (Texture)Resources.Load("pause",typeof(Texture));
    targetPointer   = (Texture)Resources.Load("targetPointer",typeof(Texture));
    texResume = (Texture)Resources.Load("texResume",typeof(Texture));
    texRestart = (Texture)Resources.Load("texRestart",typeof(Texture));
    texMenu = (Texture)Resources.Load("texMenu",typeof(Texture));
    texBG = (Texture)Resources.Load("texBG",typeof(Texture));

    clockBG = (Texture)Resources.Load("clockBG",typeof(Texture));
    clockFG = (Texture)Resources.Load("clockFG",typeof(Texture));

    }

    public void OnGUI(){
    
    GUI.skin = guiSkin;

    // Font size follows the width; at 1280 pixels it is 32.
    guiSkin.customStyles[4].fontSize = Screen.width / 40;
    GUI.Label(new Rect((Screen.height * 3.5f) / 100 , (Screen.height * 16f) / 100, (Screen.height * 20f) / 100, (Screen.height * 20f) / 100),"Score : " + score,guiSkin.customStyles[4]);
    GUI.Label(new Rect((Screen.height * 3.5f) / 100 , (Screen.height * 21f) / 100, (Screen.height * 20f) / 100, (Screen.height * 20f) / 100),"Best   : " + PlayerPrefs.GetInt("bestScore"),guiSkin.customStyles[4]);
        
        // The level counts as cleared when no CapsuleCollider is found under level.
        if(level.GetComponentsInChildren(typeof(CapsuleCollider)).Length == 0) {
            //Landscape Mode
            GUI.DrawTexture(new Rect (SW * 0.30f, Screen.height * 0.25f,SH * 0.55f, Screen.height * 0.1f),levelClearTex);
            GUI.DrawTexture(new Rect (SW * 0.25f,Screen.height * 0.7f,Screen.height * 0.9f, Screen.height * 0.25f),comingsoon);
            joystick.SetActive(false);
            touchpad.SetActive(false);
            fireButton.SetActive(false);
    
            if (GUI.Button (new Rect (SW*0.30f,SH*0.4f,SH*0.2f,SH*0.2f),"",guiSkin.customStyles[1])) 
                {
                            // timeScale is global and survives scene loads, so it is set back to 1
                            // here and on every other exit in case the game was paused.
                            Application.LoadLevel(1);    
                            Time.timeScale = 1;
                }

            if (GUI.Button (new Rect (SW*0.55f,SH*0.4f,SH*0.2f,SH*0.2f),"",guiSkin.customStyles[2])) 
                {
                            Application.LoadLevel(0);    
                            Time.timeScale = 1;
                }

        }

    
    float healthWidth;
    // At exactly 999, currentHealth is not refreshed and is scaled by 100; otherwise it copies
    // MAX_HEALTH and scales by 1000, so 1000 health with a 265 pixel bar gives 265 / 1.23 ≈ 215.4
    // pixels.
    if(FireButton.MAX_HEALTH == 999) 
    {
        healthWidth = ((currentHealth / 100) * btnHealthWidth) / 1.23f;
    } 
    else 
    {
        currentHealth = FireButton.MAX_HEALTH;
        healthWidth = ((currentHealth / 1000) * btnHealthWidth) / 1.23f;
    }
    // The height works out to −0.6 × btnHealthHeight, about −20.4 at 34, and y is 1.55 ×
    // btnHealthY.
    GUI.DrawTexture(new Rect((Screen.height * 21f) / 100, btnHealthY + (btnHealthY *  0.55f), healthWidth, btnHealthHeight - (btnHealthHeight * 1.6f)),clockFG);
    GUI.DrawTexture(new Rect(btnHealthX,btnHealthY,btnHealthWidth,btnHealthHeight),clockBG);

    // Playing and paused are the branches here; game over is tested separately below and can draw
    // in the same event.
    if(!isPause && FireButton.MAX_HEALTH > 0) {

        if(level.GetComponentsInChildren(typeof(CapsuleCollider)).Length != 0) 
        {

            //Landscape Mode
            GUI.DrawTexture(new Rect (SW / 1.95f - targetPointer.width/3.5f,SH / 1.89f - targetPointer.height/3f,targetPointer.width/3,targetPointer.height/3),targetPointer);


            if (GUI.Button (new Rect (SW*0.02f,SH*0.04f,SH*0.108f,SH*0.108f),texPause,guiSkin.customStyles[0])) {
                isPause = true;
                // A timeScale of 0 stops physics and time-based updates until resume or a scene
                // load.
                Time.timeScale = 0;
            }



        }

    } else if(isPause && FireButton.MAX_HEALTH > 0) 
    {
        // Controls are hidden on every event while paused and shown again only by resume.
        joystick.SetActive(false);
        touchpad.SetActive(false);
        fireButton.SetActive(false);
        GUI.DrawTexture(new Rect(0,0,SW,SH),texBG);
        GUI.DrawTexture(new Rect (SW * 0.30f, Screen.height * 0.20f,SH * 0.55f, Screen.height * 0.1f),pausetex);
        if (GUI.Button (new Rect (SW*0.27f,SH*0.40f,SH*0.2f,SH*0.2f),"",guiSkin.customStyles[3])) {
            isPause = false;
            joystick.SetActive(true);
            touchpad.SetActive(true);
            fireButton.SetActive(true);
            Time.timeScale = 1;
        }
         if (GUI.Button (new Rect (SW*0.45f,SH*0.40f,SH*0.2f,SH*0.2f),"",guiSkin.customStyles[1])) {
            Time.timeScale = 1;
            Application.LoadLevel(1);
         }

        if (GUI.Button (new Rect (SW*0.63f,SH*0.40f,SH*0.2f,SH*0.2f),"",guiSkin.customStyles[2])) {
         Time.timeScale = 1;
            Application.LoadLevel(0);
       }

    } 

    if(FireButton.MAX_HEALTH <= 0 ) 
        {
            // Best score is saved only when beaten, and PlayerPrefs.Save writes it out at once.
            if(score > bestScore) {
                    bestScore = score;
                    PlayerPrefs.SetInt("bestScore",bestScore);
                    PlayerPrefs.Save();
            }


        joystick.SetActive(false);
        touchpad.SetActive(false);
        fireButton.SetActive(false);
        GUI.DrawTexture(new Rect(0,0,SW,SH),texBG);
        GUI.DrawTexture(new Rect (SW * 0.3f, Screen.height * 0.20f,SH * 0.55f, Screen.height * 0.1f),gameOver);

        if (GUI.Button (new Rect (SW*0.3f,SH*0.40f,SH*0.2f,SH*0.2f),"",guiSkin.customStyles[1]))  {

                Application.LoadLevel(1);    
                Time.timeScale = 1;
         }

         if (GUI.Button (new Rect (SW*0.55f,SH*0.40f,SH*0.2f,SH*0.2f),"",guiSkin.customStyles[2])) 
            {
                    Application.LoadLevel(0);    
                    Time.timeScale = 1;
            }
        if(isDeathAds) isDeathAds = false;
     } 
    }
}
