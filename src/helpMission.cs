/*
 * Runs a one-time tutorial of speech boxes in the selected language. Update moves the static step
 * counter helpInt from 0 to 6, either after a delay through WaitForHelp or once helpBoxObj01 or
 * helpBoxObj02 is gone, and sets the box position for each step. OnGUI draws HelpString[Lid -
 * 1][helpInt] at that position. Step 6 hides the box and saves the "helpViev" key, so later runs
 * start hidden.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class helpMission : MonoBehaviour {
    public GUISkin helpMissionSkin;
	
	private string[][] HelpString;
	
	public helpMission() {
		// Rows follow the order of menu's SupportedLang, so row Lid - 1 matches. The empty seventh
		// entry is drawn in the frame where the coroutine has set step 6 but Update has not yet
		// hidden the box.
		HelpString = new string[][]{
			// English
			new string[]{
				"Hello!\nI am Frodo.",//1step
				"Please help\nme get home",//2step
				"Please\nclick here",//3step
				"\nWELL",//4step
				"Now, \nclick here",//5step
				"Excellent!\nThank you.",//6step
				""
			},
			// Spanish
			new string[]{
				"¡Hola!\nYo Frodo.",
				"Por favor,\nayúdame a\nllegar a casa",
				"Por favor,\nhaga clic aquí",
				"\nBIEN",
				"Ahora,\nhaga clic aquí",
				"Excelente!\nGracias.",
				""
			},
			// Portuguese
			new string[]{
				"Olá!\nEu Frodo.",
				"Por favor me\najude chegar\nem casa",
				"Por favor,\nclique aqui",
				"\nBEM",
				"Agora,\nclique aqui",
				"Excelente!\nObrigado.",
				""
			},
			// Russian
			new string[]{
				"Привет!\nЯ Frodo.",
				"Пожалуйста.\nПомогите мне\nдойти домой",
				"Пожалуйста\nнажмите тут",
				"\nХОРОШО",
				"Теперь\nнажмите тут",
				"Отлично!\nСпасибо.",
				""
			},
			// German
			new string[]{
				"Hallo!\nIch Frodo.",
				"Bitte helfen\nSie mir nach\nHause kommen",
				"Bitte klicken\nSie hier",
				"\nWELL",
				"Nun,\nhier klicken",
				"Exzellent!\nDanke.",
				""
			},
			// French
			new string[]{
				"Bonjour!\nJe Frodo.",
				"S'il vous plaît\naidez-moi rentrer\nà la maison",
				"S'il vous\nplaît cliquez\nici",
				"\nBIEN",
				"Maintenant,\ncliquez ici",
				"Excellent!\nMerci.",
				""
			},
			// Italian
			new string[]{
				"Ciao!\nI Frodo.",
				"Please help\n me tornare\na casa",
				"Fare\nclic qui",
				"\nBENE",
				"Ora,\nclicca qui",
				"Eccellente!\nGrazie.",
				""
			},
			// Chinese
			new string[]{
				"Hello!\nI am Frodo.",
				"Please help\nme get home",
				"Please\nclick here",
				"\nWELL",
				"Now, \nclick here",
				"Excellent!\nThank you.",
				""
			},
			// Japanese
			new string[]{
				"Hello!\nI am Frodo.",
				"Please help\nme get home",
				"Please\nclick here",
				"\nWELL",
				"Now, \nclick here",
				"Excellent!\nThank you.",
				""
			}
		};
		scale = new Vector2 (1, 1);
		// waitOn starts true so the first WaitForHelp call can begin its wait.
		waitOn = true;
		helpOn = true;
	}

    public GameObject helpBoxObj01;
    public GameObject helpBoxObj02;

    private Vector2 scale;
    private Vector2 pivotPoint;
    private float wScale;
    private float hScale;

    private float grupRectX;
    private float grupRectY;

    [System.NonSerialized]
    public static int helpInt;
    private bool waitOn;

    private bool helpOn;
    
    
    public void Start() {
        wScale = Screen.width / 960f;
        hScale = Screen.height / 640f;
        scale = new Vector2(wScale, hScale);

        if (!PlayerPrefs.HasKey("helpViev"))
        {
            helpOn = true;
        }
        else
        {
            // A finished tutorial stays hidden, but Update still walks the steps and rewrites the
            // key at step 6.
            helpOn = false;
        }
        
        helpInt = 0;

        if (GameLang.Lid == 0) { GameLang.Lid = 1; }
    }

    public void OnGUI()
    {
        pivotPoint = new Vector2(0, 0);
        GUIUtility.ScaleAroundPivot(scale, pivotPoint);

        GUI.skin = helpMissionSkin;

        if (helpOn)
        {
            Rect rectik = new Rect(grupRectX, grupRectY, 256, 256);
            GUI.BeginGroup(rectik);
            GUI.Box(new Rect(0, 0, 256, 190), HelpString[GameLang.Lid - 1][helpInt]);
            GUI.EndGroup();
        }
    }


    public void Update()
    {
        // Update re-enters the current step every frame, but WaitForHelp lets only one wait run at
        // a time. The steps therefore last 4 s, 3 s, a click, 4 s, a click, then 3 s.
        if (helpInt == 0)//1 step
        {
            grupRectX = 80;
            grupRectY = 150;
            StartCoroutine_Auto(WaitForHelp(4, 1)); 
        }

        if (helpInt == 1)//2 step
        {
            grupRectX = 80;
            grupRectY = 150;
            StartCoroutine_Auto(WaitForHelp(3, 2));
        }

        if (helpInt == 2)//3 step
        {
            
            grupRectX = 580;
            grupRectY = 15;
            
            // Unity's bool check on a GameObject is false once it is destroyed or unassigned, so
            // this step ends when helpBoxObj01 is gone.
            if (!helpBoxObj01) { helpInt = 3; }
        }

        // These are plain ifs, so a step set just above is handled in the same frame.
        if (helpInt == 3)//4 step
        {
            grupRectX = 80;
            grupRectY = 150;
            StartCoroutine_Auto(WaitForHelp(4, 4));
        }
        
        if (helpInt == 4)//5 step
        {
            grupRectX = 320;
            grupRectY = 310;
            if (!helpBoxObj02) { helpInt = 5; }
        }

        if (helpInt == 5)//6 step
        {
            grupRectX = 80;
            grupRectY = 150;
            StartCoroutine_Auto(WaitForHelp(3, 6));
        }

        if (helpInt == 6)
        {
            helpOn = false;
            PlayerPrefs.SetInt("helpViev", 1);
        }
    }
    
    public IEnumerator WaitForHelp(int timeWait, int nextStep)
    {
        // StartCoroutine runs up to the first yield at once, so a call made while a wait is
        // pending finds waitOn false and ends. The pending wait sets nextStep and reopens the
        // gate.
        if (waitOn == true)
        {
            waitOn = false;
            yield return new WaitForSeconds(timeWait);
            helpInt = nextStep;
            waitOn = true;
        }
    }
	
}
