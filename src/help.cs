/*
 * Draws the help screen on a 960x640 canvas scaled to the screen: an image when the language is
 * Chinese or Japanese, otherwise a text box from str_chose_lang for the current language.
 */
using UnityEngine;

[System.Serializable]
public class help : MonoBehaviour {
    public GUISkin HelpSkin;
    public GUISkin HelpSkinJap;
    public string[] str_chose_lang;
    public Texture help_china;
    public Texture help_japan;
    private Vector2 scale;
    private Vector2 pivotPoint;
    private float wScale;
    private float hScale;
	
	public help() {
		scale = new Vector2 (1, 1);
	}
	
	public void Start() {
        wScale = Screen.width / 960f;
        hScale = Screen.height / 640f;
        scale = new Vector2(wScale, hScale);
    }
	
	public void OnGUI () {
        pivotPoint = new Vector2(0, 0);
        // Scaling around the origin lets every Rect below use 960x640 units; a 1920x1280 screen
        // gives scale (2, 2).
        GUIUtility.ScaleAroundPivot(scale, pivotPoint);
        
        GUI.BeginGroup(new Rect(0, 0, 960, 640));

        GUI.skin = HelpSkinJap;
        if (GameLang.Lid == 0) { GameLang.Lid = 1; }

        if (GameLang.Lid == GameLang.chine)
        {
            GUI.Box(new Rect(110, 0, 700, 700), help_china);
        }
        else if (GameLang.Lid == GameLang.japan)
        {
            GUI.Box(new Rect(110, 0, 700, 700), help_japan);
        }   
        else
        {
            GUI.skin = HelpSkin;
            // Lid is one-based, so Lid 1 reads entry 0.
            GUI.Box(new Rect(30, 170, 900, 300), str_chose_lang[GameLang.Lid - 1]);

        }
        
        GUI.EndGroup();
    }
	
	public void Update() {}
	
}
