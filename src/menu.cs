/*
 * Main menu controller. Start picks the language from the saved choice or the system language,
 * seeds default PlayerPrefs, and scales an 800x480 layout to the screen. OnGUI draws the Play,
 * Settings and Help buttons, and after Play a level grid that slides in and scrolls by grupRectY.
 * Update turns drags and arrow presses into a per-frame glide speed coff, then clamps the scroll.
 * The static dontdestroy.onMenu decides whether Play opens the grid or loads a level.
 */
using UnityEngine;

[System.Serializable]
public class menu : MonoBehaviour {
    public GUISkin MenuSkin;

    public string[] str_Score;
    public string[] str_Play;
    public string[] str_Settings;
    public string[] str_Help;

    public Texture menu_china;
    public Texture menu_japan;


    public GUISkin mySkin;
    public GUISkin mySkin2;
    public GUISkin mySkin3;
    public GUISkin mySkin4;
    public GUISkin mySkin5;
    
    public Texture icon;
    private int levelComplit;
    
    public int grupRectX;
    public int grupRectY;
    
    public Vector2 beginTouch;
    public float moveTime;
    public float coff;

    private Vector2 scale;
    private Vector2 pivotPoint;

    public float wScale;
    public float hScale;
    
    public bool choiseLvl;

    public int test;
    public bool moveDown;
    public bool moveUp;
    public int episode;
    public bool strelkaDown;
    public bool strelkaUp;
    
	public menu() {	
		levelComplit = 1;
		scale = new Vector2 (1, 1);
		test = 500;
		episode = 1;
        // Filled in Start; a match at position i gives Lid i + 1, the order helpMission's rows and
        // GameLang.chine also follow.
        SupportedLang = new string[9];
	}
	
	[System.NonSerialized]
    public static bool splashScr = true;

    private string[] SupportedLang;
	
	public void Awake() {
        // Only the Destroy depends on the count: with more than one "soundtrec1"-tagged object the
        // first one found is removed, while splashScr is cleared on every Awake.
        GameObject[] obj = GameObject.FindGameObjectsWithTag("soundtrec1"); if (obj.Length > 1)
        Destroy(obj[0]); splashScr = false; }
	
	public void Start() {
        if (!PlayerPrefs.HasKey("SelectedLanguage"))
		{
			// The enum name is matched exactly, e.g. Russian matches position 3 and gives Lid 4.
			// An unlisted language leaves Lid as it was, and 0 then becomes 1.
			string lang = Application.systemLanguage.ToString();
        
	        SupportedLang [0] = "English";
	        SupportedLang [1] = "Spanish";
	        SupportedLang [2] = "Portuguese";
	        SupportedLang [3] = "Russian";
	        SupportedLang [4] = "German";
	        SupportedLang [5] = "French";
	        SupportedLang [6] = "Italian";
            SupportedLang[7] = "Chinese";
            SupportedLang[8] = "Japanese";

            for (int i = 0; i < SupportedLang.Length; i++)
	            if(SupportedLang [i] == lang)
	            {
	                GameLang.Lid = i + 1;

                    break;
	            }
            
            if (GameLang.Lid == 0) { GameLang.Lid = 1; }

        } else {
            GameLang.Lid = PlayerPrefs.GetInt("SelectedLanguage");
        }    

        // Cleared so the first Play press opens the level grid rather than loading a level.
        dontdestroy.onMenu = false;
        Screen.sleepTimeout = 0;

        episode = 1;
        moveDown = false;
        moveUp = false;

        choiseLvl = false;
        if (!PlayerPrefs.HasKey("soundOn")) { PlayerPrefs.SetInt("soundOn", 1); }
        if (!PlayerPrefs.HasKey("musicOn")) { PlayerPrefs.SetInt("musicOn", 1); }

        // levelComplit is the highest unlocked level; grid buttons up to it are enabled, and Play
        // loads it once the grid is open.
        if (!PlayerPrefs.HasKey("levelComplCount")) PlayerPrefs.SetInt("levelComplCount", 1);
        else levelComplit = PlayerPrefs.GetInt("levelComplCount");

        if (!PlayerPrefs.HasKey("bollTexture")) PlayerPrefs.SetInt("bollTexture", 0);

        if (!PlayerPrefs.HasKey("allPoint")) PlayerPrefs.SetInt("allPoint", 0);

        grupRectX = -800;
        
        wScale = Screen.width / 800f;
        hScale = Screen.height / 480f;
        // All menu Rects use 800x480 units; a 1600x960 screen gives scale (2, 2).
        scale = new Vector2(wScale, hScale);
    }
	
	public void OnGUI () {
        pivotPoint = new Vector2(0, 0);
        GUIUtility.ScaleAroundPivot(scale, pivotPoint);

        if (splashScr == false)
        {
            int starAll = PlayerPrefs.GetInt("allPoint");

            GUI.skin = mySkin3;
            if (starAll > 0) GUI.Label(new Rect(570, 120, 400, 60), new GUIContent("  " + starAll, icon));

            GUI.skin = MenuSkin;

            if (GameLang.Lid == GameLang.chine)
            {
                GUI.Box(new Rect(530, 210, 220, 220), menu_china);
            }
            if (GameLang.Lid == GameLang.japan)
            {
                GUI.Box(new Rect(530, 210, 220, 220), menu_japan);
            }

            if (GUI.Button(new Rect(510, 218, 250, 60), str_Play[GameLang.Lid - 1]))
            {
                // The first press only opens the grid; with the grid open, Play loads level
                // levelComplCount directly.
                if (!dontdestroy.onMenu)
                {
                    audio.Play();

                    dontdestroy.onMenu = true;
                    choiseLvl = true;
                }
                else if (dontdestroy.onMenu)
                {
                    audio.Play();

                    lvlLoad(PlayerPrefs.GetInt("levelComplCount"));
                }
            }

            if (GUI.Button(new Rect(510, 282, 250, 60), str_Settings[GameLang.Lid - 1]))
            {
                audio.Play();
                Application.LoadLevel("custom");
            }

            if (GUI.Button(new Rect(510, 352, 250, 60), str_Help[GameLang.Lid - 1]))
            {
                audio.Play();
                Application.LoadLevel("help");
            }
        }
       
        if (dontdestroy.onMenu == true)
        {
            GUI.skin = mySkin;

            // Moves 40 units per OnGUI call, which can run several times a frame; from -800 it
            // steps to -120, then snaps back to -130.
            if (grupRectX < -130)
                grupRectX += 40;
            else grupRectX = -130;

            Rect rectik = new Rect(grupRectX, 0, 800, 480);
            GUI.BeginGroup(rectik);
            // The inner group is shifted by grupRectY, so scrolling moves the two 500-unit pages
            // under the fixed outer frame.
            GUI.BeginGroup(new Rect(0, grupRectY, 800, 1500));

            for (int i = 1; i <= 2; ++i)
            {
                GUI.skin = mySkin;

                for (int j = 1; j <= 4; ++j)
                {
                    for (int k = 1; k <= 5; ++k)
                    {
                        // Two pages of 4 rows by 5 buttons cover levels 1 to 40; e.g. i 2, j 3, k
                        // 4 gives level 34 at x 450, y 750.
                        int lvl = (j - 1) * 5 + k + (i - 1) * 20;

                        Rect rectek = new Rect(k * 90 + 90, 50 + (j - 1) * 100 + (i - 1) * 500, 80, 80);

                        if (levelComplit >= lvl)

                            {
                            // coff == 0 keeps a tap from loading a level while the grid is still
                            // gliding.
                            if (GUI.Button(rectek, string.Empty + lvl) && coff == 0)
                            {
                                audio.Play();

                                lvlLoad(lvl);
                                
                            }

                            // Shows the saved star count for this level over its button.
                            if (PlayerPrefs.HasKey("levelStar" + lvl))
                            {
                                GUI.Label(rectek, new GUIContent("  " + PlayerPrefs.GetInt("levelStar" + lvl)));
                            }
                        }
                        else
                            GUI.Box(rectek, string.Empty);
                    }

                }


            }

            GUI.skin = mySkin3;
            // The arrows scroll with the grid at y 430 and 500, the bottom of page one and the top
            // of page two.
            if (GUI.Button(new Rect(130, 430, 60, 50), " "))
            {
                audio.Play();

                strelkaDown = true;
            }

            GUI.skin = mySkin5;
            if (GUI.Button(new Rect(130, 500, 60, 50), " "))
            {
                audio.Play();

                strelkaUp = true;
            }

            GUI.EndGroup();
            GUI.EndGroup();
        }
    }
	
	public void lvlLoad(int lvl) {
        // Mutes the music before the scene change; the level number is used directly as the build
        // index.
        GameObject.Find("soundtrec1").audio.mute = true;
        Application.LoadLevel(lvl);
    }
	
	public void Update() {
        if (PlayerPrefs.GetInt("musicOn") > 0) GameObject.Find("soundtrec1").audio.volume = 0.5f;
        else GameObject.Find("soundtrec1").audio.volume = 0;

        if (Input.touchCount > 0)
        {
            if (Input.GetTouch(0).phase == TouchPhase.Began)
            {
                beginTouch = Input.GetTouch(0).position;
                moveTime = Time.time;
                coff = 0;
            }

            if (Input.GetTouch(0).phase == TouchPhase.Moved)
            {
                // Screen y grows upward, so this is the finger moving down by more than 20 px. The
                // grid shifts 30 units toward page one and moveUp is set. The anchor moves to the
                // finger, so each further 20 px repeats the shift.
                if (beginTouch.y - Input.GetTouch(0).position.y > 20)
                    if (Input.GetTouch(0).position.y < beginTouch.y)
                    {
                        moveTime = Time.time;
                        if (beginTouch.y > Input.GetTouch(0).position.y)
                        {
                            if (grupRectY <= 0)
                            {
                                grupRectY += 30;
                                beginTouch.y = Input.GetTouch(0).position.y;
                                moveUp = true;
                            }
                        }

                        if (beginTouch.y < Input.GetTouch(0).position.y)
                        {
                            if (grupRectY >= -500)
                            {
                                grupRectY -= 30;
                                beginTouch.y = Input.GetTouch(0).position.y;
                            }
                        }
                    }

                // Mirror case for the finger moving up: the grid shifts 30 toward page two, no
                // lower than about -500, and moveDown is set.
                if (beginTouch.y - Input.GetTouch(0).position.y < -20)
                    if (Input.GetTouch(0).position.y > beginTouch.y)
                    {
                        moveTime = Time.time;
                        if (beginTouch.y > Input.GetTouch(0).position.y)
                        {
                            if (grupRectY <= 0)
                            {
                                grupRectY += 30;
                                beginTouch.y = Input.GetTouch(0).position.y;
                            }
                        }

                        if (beginTouch.y < Input.GetTouch(0).position.y)
                        {
                            if (grupRectY >= -500)
                            {
                                grupRectY -= 30;
                                beginTouch.y = Input.GetTouch(0).position.y;
                                moveDown = true;
                            }
                        }
                    }
            }

            if (Input.GetTouch(0).phase == TouchPhase.Ended)
            {
                // On release, a final move of over 20 px sets a glide of 40 toward page two
                // (finger up) or -40 toward page one (finger down). From -50 upward it always
                // glides back to the top.
                if (beginTouch.y - Input.GetTouch(0).position.y < -20)
                    if (Input.GetTouch(0).position.y > beginTouch.y)
                    {
                        coff = 40;
                    }

                if (beginTouch.y - Input.GetTouch(0).position.y > 20)
                    if (Input.GetTouch(0).position.y < beginTouch.y)
                    {
                        coff = -40;
                    }

                if (grupRectY >= -50) coff = -40;
            }
        }

        // Between -50 and -450 a drag direction keeps the glide going until a clamp stops it; e.g.
        // from -200 with moveDown the value runs -240, -280 and on to -500.
        if (grupRectY < -50 && grupRectY > -450 && moveDown == true)
        {
            coff = 40;
        }

        if (grupRectY > -450 && grupRectY < -50 && moveUp == true)
        {
            coff = -40;
        }

        if (strelkaDown == true)
        {
            coff = 40;
            strelkaDown = false;
        }

        if (strelkaUp == true)
        {
            coff = -40;
            strelkaUp = false;
        }

        // Positive coff lowers grupRectY toward page two; the float result is truncated to int.
        grupRectY = (int)(grupRectY - coff);

        // Top clamp: stops the glide and clears moveUp so it cannot restart it.
        if (grupRectY > 0)
        {
            grupRectY = 0;
            coff = 0;
            moveUp = false;
            episode = 1;
        }

        // Bottom clamp at -500, where page two is fully in view.
        if (grupRectY < -500 && episode == 1)
        {
            grupRectY = -500;
            coff = 0;
            episode = 1;
            moveDown = false;
        }
    }
	
	/// <summary>
	/// Sets the glide speed the next Update applies: 40 heads to page two, -40 to page one.
	/// </summary>
	public void CoffAdd(int nCoff) { coff=nCoff; }
	
}
