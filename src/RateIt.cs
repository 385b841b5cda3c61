/*
 * Draws a one-time rating prompt in several languages on a 960×640 layout scaled to the screen,
 * and can send free-text feedback to a server. OnGUI draws the screen selected by Pos and moves
 * between screens when buttons are pressed. SendAbuse posts the feedback and advances Pos when the
 * reply arrives. Every closing button stores the RateIt pref and reloads the current level, after
 * which OnGUI draws nothing.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// Rating dialog shown until the "RateIt" pref exists. Pos 0 asks, 1 asks for a store rating, 2
/// takes feedback text, 4 waits for it to be sent, 3 shows the send result.
/// </summary>
public class RateIt : MonoBehaviour {
	public GUISkin mySkin1;
	public GUISkin mySkin2;
	public AudioClip click;

	public Texture empty_button;

	public Texture next_button;

	public Texture BoxMenu;

	private Vector2 scale = new Vector2(1, 1);
	private Vector2 pivotPoint;

	private float wScale;
	private float hScale;

	public void Start () {
        // Scale factors against the 960×640 design size: a 1920×1080 screen gives (2, 1.6875), so
        // each Rect below is stretched to fill the screen.
        wScale = Screen.width / 960f;
        hScale = Screen.height / 640f;
    	scale = new Vector2(wScale, hScale);
    	Pos = 0;
	}

	private int Pos;

	/// <summary>
	/// One row per language, selected by GameLang.Lid minus one. Each row holds 11 strings in a
	/// fixed order: 0 question, 1 No, 2 Yes, 3 feedback prompt, 4 Cancel, 5 Submit, 6 sent message,
	/// 7 error message, 8 rating request, 9 decline, 10 rate button. The last two rows repeat the
	/// English row.
	/// </summary>
	private string[][] RateItStr = new string[][] {
		new string[] {"Like this game? ", 
		"No", 
		"YES", 
		"Write what you do not like,\n we'll try to fix it.", 
		"Cancel", 
		"Submit", 
		"Thank you.\nMessage sent.", 
		"Error!\nCan not connect to the server.", 
		"Give us a minute.\nPlease rate Frodo.\nIt is important to us.",
		"I do not want",
		"5 stars"
		},
		new string[] {"Al igual que este juego?", 
		"No", 
		"SI", 
		"Díganos lo que no me gusta,\nvamos a tratar de arreglarlo.", 
		"Cancelar", 
		"Enviar", 
		"Gracias.\nMensaje enviado.", 
		"¡Error!\nNo hay conexión con el servidor.", 
		"Danos un minuto.\nPor favor, Frodo tasa.\nEs importante para nosotros.",
		"No quiero",
		"5 estrellas"},
		new string[] {"Como este jogo?",
		"Não",
		"SIM",
		"Diga-nos o que você não gosta,\nvamos tentar corrigi-lo.", 
		"Cancelar",
		"Enviar",
		"Obrigado.\nMensagem enviada.", 
		"Erro!\nSem ligação para o servidor.", 
		"Dê-nos um minuto.\nPor favor, Frodo taxa.\nÉ importante para nós.",
		"Eu não quero",
		"5 estrelas"},
		new string[] {"Вам нравится эта игра?",
		"Нет",
		"ДА",
		"Напишите, что Вам не нравится,\nмы постараемся это исправить.",
		"Отмена",
		"Отправить",
		"Спасибо.\nСообщение отправлено.",
		"Ошибка!\nНет связи с сервером.",
		"Уделите нам 1 минуту.\nПожалуйста оцените Frodo.\nЭто важно для нас.",
		"Не хочу",
		"5 звезд"},
		new string[] {"Das Spiel gefallen?",
		"Nein",
		"JA.",
		"Was magst Du nicht? Wir\nwerden versuchen, es zu beheben.",
		"Abbrechen.",
		"Senden.",
		"Danke.\nNachricht wurde gesendet.",
		"Error!\nKeine Verbindung zum Server.",
		"Geben Sie uns eine Minute.\nBitte bewerten Sie Frodo.\nEs ist uns wichtig.",
		"Ich will nicht",
		"5 Sternen"},
		new string[] {"Comme ce jeu?",
		"Non",
		"OUI",
		"Dites-nous ce que vous n'aimez pas,\nnous allons essayer de le réparer.",
		"Annuler",
		"Envoyer",
		"Merci.\nMessage envoyé.",
		"Erreur!\nN connexion au serveur.",
		"Donnez-nous une minute.\nS'il vous plaît Frodon taux.\nIl est important pour nous.",
		"Je ne veux pas",
		"5 étoiles."},
		new string[] {"Piace questo gioco?",
		"No",
		"SI",
		"Facci sapere che cosa non ti piace,\ncercheremo di risolvere il problema.",
		"Annulla",
		"Invia",
		"Grazie.\nMessaggio inviato.",
		"Errore!\nNessuna connessione al server.",
		"Dacci un minuto.\nSi prega di tasso di Frodo.\nE 'importante per noi.",
		"Non voglio",
		"5 stelle"},
		new string[] {"Like this game? ", 
		"No", 
		"YES", 
		"Write what you do not like,\n we'll try to fix it.", 
		"Cancel", 
		"Submit", 
		"Thank you.\nMessage sent.", 
		"Error!\nCan not connect to the server.", 
		"Give us a minute.\nPlease rate Frodo.\nIt is important to us.",
		"I do not want",
		"5 stars"
		},
		new string[] {"Like this game? ", 
		"No", 
		"YES", 
		"Write what you do not like,\n we'll try to fix it.", 
		"Cancel", 
		"Submit", 
		"Thank you.\nMessage sent.", 
		"Error!\nCan not connect to the server.", 
		"Give us a minute.\nPlease rate Frodo.\nIt is important to us.",
		"I do not want",
		"5 stars"
		}};

	/// <summary>
	/// Initial text of the feedback box; Submit treats this exact value, like an empty string, as
	/// no feedback and stays on the screen.
	/// </summary>
	private string stringToEdit = "...";
	
	/// <summary>
	/// Outcome of the last send; only the Pos 3 screen reads it.
	/// </summary>
	private bool SendError=false;
	
	public void OnGUI() {
		if(PlayerPrefs.HasKey("RateIt")==false)
		{
			// The skin is set again on every call because the Pos 1 and Pos 2 screens switch to
			// mySkin2 for their buttons.
			GUI.skin=mySkin1;

			pivotPoint = Vector2.zero;
			// Scaling about (0,0) lets every Rect below be written in 960×640 coordinates.
			GUIUtility.ScaleAroundPivot(scale, pivotPoint);
			// Lid 0 is treated as language 1, because Lid is used as a 1-based row index into
			// RateItStr.
			if(GameLang.Lid==0)GameLang.Lid = 1;
			GUI.BeginGroup (new Rect (0,0, 960,640));

			GUI.Box(new Rect(180,100,600,430), BoxMenu);

			if( Pos == 0){
			GUI.Box(new Rect(180,200,600,430), RateItStr[GameLang.Lid-1][0]);
			// These image boxes sit under buttons drawn at the same rects, so the button labels
			// appear on top of empty_button.
			GUI.Box(new Rect(270,330,130,130), empty_button);
			GUI.Box(new Rect(570,330,130,130), empty_button);
				if( GUI.Button(new Rect(270,330,130,130), RateItStr[GameLang.Lid-1][1])){
					audio.clip = click;
		            audio.Play();
		            Pos = 2;
				}
				if( GUI.Button(new Rect(570,330,130,130), RateItStr[GameLang.Lid-1][2])){
					audio.clip = click;
		            audio.Play();
		            Pos = 1;
				}
			}else if( Pos == 1){
			GUI.Box(new Rect(180,160,600,430), RateItStr[GameLang.Lid-1][8]);
			GUI.skin=mySkin2;
				if( GUI.Button(new Rect(230,350,250,80), RateItStr[GameLang.Lid-1][9])){
					PlayerPrefs.SetInt("RateIt",1);
					audio.clip = click;
		            audio.Play();
		            Application.LoadLevel(Application.loadedLevel);
				}
				if( GUI.Button(new Rect(483,350,250,80), RateItStr[GameLang.Lid-1][10])){
					PlayerPrefs.SetInt("RateIt",1);
					audio.clip = click;
		            audio.Play();
		            // Opens the store page for GameLang.GameID, then reloads the level; the pref
		            // set above keeps the prompt from showing again.
		            Application.OpenURL("market://details?id="+GameLang.GameID);
		            Application.LoadLevel(Application.loadedLevel);
				}
			}else if( Pos == 2){
			GUI.Box(new Rect(180,140,600,430), RateItStr[GameLang.Lid-1][3]);
			GUI.skin=mySkin2;
			// Input is capped at 500 characters.
			stringToEdit=GUI.TextArea(new Rect (230,240,500,160), stringToEdit,500);
				if( GUI.Button(new Rect(230,415,250,60), RateItStr[GameLang.Lid-1][4])){
					PlayerPrefs.SetInt("RateIt",1);
					audio.clip = click;
		            audio.Play();
		            Application.LoadLevel(Application.loadedLevel);
				}
				if( GUI.Button(new Rect(483,415,250,60), RateItStr[GameLang.Lid-1][5])){
					audio.clip = click;
		            audio.Play();
		            if(stringToEdit != "..." && stringToEdit != "" ){
		            StartCoroutine(SendAbuse());
			            // Pos 4 shows no result and no button until SendAbuse has the reply and sets
			            // Pos 3, so the next button cannot reload the level while the request runs.
			            Pos = 4;
		            }
				}
			}else if( Pos == 3){
				if(SendError)GUI.Box(new Rect(180,160,600,430), RateItStr[GameLang.Lid-1][7]);
				else GUI.Box(new Rect(180,160,600,430), RateItStr[GameLang.Lid-1][6]);

				if( GUI.Button(new Rect(430,340,100,100), next_button)){
					PlayerPrefs.SetInt("RateIt",1);
					audio.clip = click;
		            audio.Play();
		            Application.LoadLevel(Application.loadedLevel);
				}
			}
			GUI.EndGroup();
		}
    }

	public void Update() {
	}
	
	public IEnumerator SendAbuse() 
	{
		WWWForm form = new WWWForm();
		// The form posts the GameLang game, version, platform and tellID values together with the
		// feedback text.
		form.AddField("a", GameLang.GameIntID);
		form.AddField("v", GameLang.VerIntID);
		form.AddField("p", GameLang.Platform);
		form.AddField("h", GameLang.tellID);
		form.AddField("txt", stringToEdit);
		
		WWW download = new WWW(GameLang.abuseURL, form);
		yield return download;
		// The second check decides the result: SendError ends false only when the reply text is
		// exactly "ok", whatever the error field held.
		if(!string.IsNullOrEmpty(download.error)) {
			SendError = true;        
		} else {
			SendError = false;
		}
		if(download.text != "ok") {
			SendError = true;
		}else{
			SendError = false;
		}
		// Pos 3 makes the next OnGUI show the sent or error message, along with the button that
		// closes the prompt.
		Pos = 3;
	}
}
