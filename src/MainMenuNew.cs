/*
 * A touch-screen main menu drawn with Unity's immediate-mode GUI. Awake reads the saved sound
 * setting. Start then loads every texture from Resources and builds the layout rects, scaled from
 * an 800x480 design to the current screen. OnGUI draws either the about view or the main menu. On
 * the main menu, Escape sets Isdialog, which greys out the menu controls and draws a quit popup
 * over them until Yes quits or No closes it.
 */
using System;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class MainMenuNew : MonoBehaviour
{
    public Texture2D backgroundScreen1;
    public static bool isMenuAds = true;
    public Texture2D backgroundScreen;
    public Texture2D backgroundScreen2;
    public Texture2D backgroundScreen3;
    public Texture2D logo;
    public Texture2D logo1;
    public Texture2D bottomLine;
    public Texture2D Sound;
    public GUIStyle SoundStyle;
    public GUIStyle playStyle;
    public GUIStyle rateStyle;
    public GUIStyle moreStyle;
    public Texture2D dialogframe;
    public GUIStyle yes;
    public GUIStyle no;
    public GUIStyle aboutStyle;
    public GUIStyle exitStyle;
    public GUIStyle backStyle;
    /// <summary>
    /// Screen rect of the sound toggle, built in Start from design coordinates.
    /// </summary>
    private Rect SoundRect;
    public Texture2D sound_ON_Tex;
    public Texture2D Sound_OFF_Tex;
    public GUIStyle soundButton;
    /// <summary>
    /// While it is set, showGUI unpauses the listener and stores "true".
    /// </summary>
    private bool soundOn = true;
    public Rect backgroundScreenPos1;
    public Rect backgroundScreenPos;
    public Rect backgroundScreenPos3;
    public Rect logoPos;
    public Rect logoPos1;
    public Rect bottomLinePos;
    public Rect menuPos;
    public Rect playPos;
    public Rect ratePos;
    public Rect morePos;
    public Rect SoundPos;
    public Rect exitPos;
    public Rect aboutPos;
    public Rect backPos;
    /// <summary>
    /// Full-screen group rect for the popup, so rects drawn inside it keep plain screen
    /// coordinates.
    /// </summary>
    private Rect GroupRect;
    public bool showAbout;
    public bool isDeathAds = true;
    /// <summary>
    /// Escape in Update sets this, and the popup's No button clears it; showGUI reads it every GUI
    /// pass.
    /// </summary>
    public bool Isdialog;
    
    /// <summary>
    /// A missing key defaults to "true", so a first launch has sound on; any stored value other
    /// than exactly "true" means off.
    /// </summary>
    public virtual void  Awake (){
        if (PlayerPrefs.GetString("SOUND","true") == "true")
		soundOn = true;
		else
		soundOn = false;
    }
    
    /// <summary>
    /// The sound button starts on the silent texture, but showGUI replaces it on its first pass
    /// based on soundOn.
    /// </summary>
    public virtual void  Start (){
        sound_ON_Tex = Resources.Load("MainMenu/sound_btn") as Texture2D;
        Sound_OFF_Tex = Resources.Load("MainMenu/silent_btn") as Texture2D;
	    soundButton.normal.background = Resources.Load("MainMenu/silent_btn") as Texture2D;
        backgroundScreen1 = (Texture2D)Resources.Load("MainMenu/bg");
        backgroundScreen = (Texture2D)Resources.Load("LevelsMenu/background");
        backgroundScreen3 = (Texture2D)Resources.Load("popup");
        Sound = (Texture2D)Resources.Load("LevelsMenu/sound_btn");
        dialogframe = (Texture2D)Resources.Load("truck_park_game/exit_dialogbox");
		
//MENU STYLE
	    playStyle.normal.background = (Texture2D)Resources.Load("MainMenu/Start-off");
        playStyle.hover.background = (Texture2D)Resources.Load("MainMenu/Start-on");
        playStyle.active.background = (Texture2D)Resources.Load("MainMenu/Start-on");
	    rateStyle.normal.background = (Texture2D)Resources.Load("MainMenu/rate-off");
        rateStyle.hover.background = (Texture2D)Resources.Load("MainMenu/rate-on");
        rateStyle.active.background = (Texture2D)Resources.Load("MainMenu/Srate-on");
	    moreStyle.normal.background = (Texture2D)Resources.Load("MainMenu/more_btn");
        moreStyle.hover.background = (Texture2D)Resources.Load("MainMenu/more_btn");
        moreStyle.active.background = (Texture2D)Resources.Load("MainMenu/more_btn");
	    yes.normal.background = (Texture2D)Resources.Load("truck_park_game/ok_btn");
	    yes.hover.background = (Texture2D)Resources.Load("truck_park_game/ok_btn");
	    yes.active.background = (Texture2D)Resources.Load("truck_park_game/ok_btn");
	    no.normal.background = (Texture2D)Resources.Load("truck_park_game/no_btn");
	    no.hover.background = (Texture2D)Resources.Load("truck_park_game/no_btn_on");
	    no.active.background = (Texture2D)Resources.Load("truck_park_game/no_btn_on");
	    backStyle.normal.background = (Texture2D)Resources.Load("back");
	    backStyle.hover.background = (Texture2D)Resources.Load("back-on");
	    backStyle.active.background = (Texture2D)Resources.Load("back-on");
	
		// Each rect is given in 800x480 design units; on a 1600x960 screen, playPos becomes x 60,
		// y 420, 160 wide and 70 high.
		backgroundScreenPos1 = new Rect (0, 0, GetWidth(800), GetHeight(480));
		backgroundScreenPos = new Rect (0, 0, GetWidth(800), GetHeight(480));
		backgroundScreenPos3 = new Rect (0, 0, GetWidth(800), GetHeight(480));
	    playPos = new Rect (GetWidth(30), GetHeight(210), GetWidth(80), GetHeight(35));
	    ratePos = new Rect (GetWidth(157), GetHeight(150), GetWidth(250), GetHeight(59));
	    morePos = new Rect (GetWidth(698), GetHeight(235), GetWidth(75), GetHeight(23));
	    aboutPos = new Rect (GetWidth(600), GetHeight(310), GetWidth(180), GetHeight(180));
	    GroupRect = new Rect (0, 0, GetWidth(800), GetHeight(480));
	    exitPos = new Rect (GetWidth(185), GetHeight(220), GetWidth(75), GetHeight(55));
		SoundRect = new Rect(GetWidth(610), GetHeight(192), GetWidth(75), GetHeight(23));
		backPos = new Rect (GetWidth(10), GetHeight(438), GetWidth(104), GetHeight(40));
    }
    
    public virtual void  loadDisplayAd (){
    }
    
    public virtual void  OnEnable (){
    }
    
    /// <summary>
    /// On Android the back key also arrives as KeyCode.Escape, so it opens the quit popup too.
    /// </summary>
    public virtual void  Update (){
        if (Input.GetKeyDown(KeyCode.Escape))
			Isdialog = true;
    }
    
    /// <summary>
    /// Unity may call OnGUI several times per frame, once for each GUI event, so everything below
    /// runs on each of those calls.
    /// </summary>
    public virtual void  OnGUI (){
        if (showAbout)
            showAboutWindow();
		else
            showGUI();
    }
    
    public virtual void  showGUI (){
	    // The background is drawn first so that the buttons drawn after it appear on top.
	    GUI.DrawTexture (backgroundScreenPos1, backgroundScreen1);
		// While the quit popup is open, the controls beneath it take no clicks.
		GUI.enabled = !Isdialog;
		if (GUI.Button (playPos, string.Empty, playStyle)) {
			Application.LoadLevel("LevelsMenu");
		}
		if (GUI.Button (morePos, string.Empty, moreStyle)) {
            Application.OpenURL ("https://play.google.com/store/apps/developer?id=Example%20Games&hl=en");
		}
		if (GUI.Button (exitPos, string.Empty, exitStyle)) {
		}
		// GUI.Toggle returns the new state each pass. Whichever branch follows then sets the
		// listener pause and writes and saves the pref on every call, not only when the state
		// changes.
		soundOn = GUI.Toggle(SoundRect, soundOn, string.Empty, soundButton);
		if(soundOn)
		{
			soundButton.normal.background = sound_ON_Tex;
			AudioListener.pause = false;
			PlayerPrefs.SetString("SOUND", "true");
			PlayerPrefs.Save();
		}
		else 
		{
			AudioListener.pause = true;
			soundButton.normal.background = Sound_OFF_Tex;
			PlayerPrefs.SetString("SOUND", "false");
				PlayerPrefs.Save();
		}
		// GUI.enabled is turned back on first, or the popup's own buttons would be disabled along
		// with the menu.
		if (Isdialog) {
			GUI.enabled = true;
			GUI.BeginGroup (GroupRect);
	   		GUI.DrawTexture (backgroundScreenPos3, backgroundScreen3);
	   		GUI.DrawTexture(new Rect(GetWidth(150),GetHeight(130),GetWidth(500),GetHeight(250)),dialogframe);
	    	// Application.Quit has no effect when running inside the editor.
	    	if (GUI.Button (new Rect (GetWidth (310), GetHeight (250), GetWidth(85), GetHeight(85)), string.Empty, yes)) {
				Application.Quit();
			}
	    	if (GUI.Button (new Rect (GetWidth (440), GetHeight (250), GetWidth(85), GetHeight(85)), string.Empty, no)) {
				Isdialog = false;
			}
				GUI.EndGroup ();
		}
    }
    
    /// <summary>
    /// Clicking back clears showAbout, so the next OnGUI call draws the main menu again.
    /// </summary>
    public virtual void  showAboutWindow (){
	    GUI.DrawTexture (SoundPos, Sound);
        if (GUI.Button (backPos, string.Empty, backStyle)) {
            showAbout = false;
        }
    }
    
    /// <summary>
    /// Maps a value on the 480-unit design height to pixels; for 240 on a 720-pixel screen, percent
    /// is 50 and the result is 360.
    /// </summary>
    public virtual int  GetHeight ( float value ){
        float percent = value * 100 / 480;
        return UnityBuiltins.parseInt (Screen.height * percent / 100);
    }
    /// <summary>
    /// The same mapping against an 800-unit design width; for 400 on a 1280-pixel screen, the
    /// result is 640.
    /// </summary>
    public virtual int  GetWidth ( float value ){
        float percent = value * 100 / 800;
        return UnityBuiltins.parseInt (Screen.width * percent / 100);
    }
    /// <summary>
    /// A second popup layout, where Yes loads the "MainMenu" scene and No reloads whichever scene
    /// is current.
    /// </summary>
    public virtual void  dialog (){
		print("dialog");
	    GUI.BeginGroup (GroupRect);
	   	GUI.DrawTexture (backgroundScreenPos3, backgroundScreen3);
	   	GUI.DrawTexture(new Rect(GetWidth(180),GetHeight(40),GetWidth(400),GetHeight(440)),dialogframe);
	    if (GUI.Button (new Rect (GetWidth (260), GetHeight (340), GetWidth(215), GetHeight(60)), string.Empty, yes)) {
			Application.LoadLevel("MainMenu");
		}
	    if (GUI.Button (new Rect (GetWidth (275), GetHeight (250), GetWidth(215), GetHeight(60)), string.Empty, no)) {
			Application.LoadLevel(Application.loadedLevelName);
		}
			GUI.EndGroup ();
    }
    
    public virtual void  Main (){
    }
}
