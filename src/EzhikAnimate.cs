/*
 * Plays frame-by-frame texture animations on this object's material, and hides the renderer while
 * dontdestroy.onMenu is set. Start waits one second, plays MashetTexture once and stamps the three
 * Last fields. Update then starts the first set whose interval has passed, checking Morganie,
 * Mashet and Pokazuet in that order. animOn, set by MakeAnimation, stops a new animation from
 * starting until the current one ends.
 */
using UnityEngine;
using System.Collections;

public class EzhikAnimate : MonoBehaviour {

	public Texture[] MorganieTexture;

	public Texture[] MashetTexture;

	public Texture[] PokazuetTexture;



	public int intervalMorganie;

	public int intervalMashet;

	public int intervalPokazuet;

	

	private bool animOn = false;

	private int n = 0;

	

	private int LastMorganie;

	private int LastMashet;

	private int LastPokazuet;

	

	public IEnumerator Start() {

		yield return new WaitForSeconds(1);

		// Until this point the Last fields are 0, so during the first second Update measures every
		// interval from time zero.
		if (animOn == false && dontdestroy.onMenu == false) StartCoroutine( MakeAnimation(MashetTexture, 0.03f) );

		LastMorganie = (int)Time.time;

		LastMashet = (int)Time.time;

		LastPokazuet = (int)Time.time;

	}

	

	public void Update(){

		if(dontdestroy.onMenu == true) renderer.enabled = false;

		else renderer.enabled = true;



		if (animOn == false && dontdestroy.onMenu == false) {

			if(Time.time > LastMorganie + intervalMorganie){

				StartCoroutine( MakeAnimation(MorganieTexture, 0.03f) );

				LastMorganie = (int)Time.time;

			}else if (Time.time > LastMashet + intervalMashet){

				StartCoroutine( MakeAnimation(MashetTexture, 0.03f) );

				LastMashet = (int)Time.time;

			}else if (Time.time > LastPokazuet + intervalPokazuet){

				StartCoroutine( MakeAnimation(PokazuetTexture, 0.04f) );

				LastPokazuet = (int)Time.time;

			}

		}

	}

	

	public IEnumerator MakeAnimation (Texture[] CurrentAmination, float speed) {

		animOn = true;

		n = 0;

		while (n < CurrentAmination.Length) {

			transform.renderer.material.mainTexture = CurrentAmination[n];

			// Only the Pokazuet set is started with 0.04, so only its fifth frame holds for one
			// extra second.
			if (speed == 0.04f && n == 4) yield return new WaitForSeconds(1);

			yield return new WaitForSeconds(speed);

			n++;

		}

		animOn = false;

	}

}
