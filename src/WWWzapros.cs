/*
 * On start, sends one GET request to GameLang.statsURL with endGame and the stored levelComplCount
 * minus one (0 when none is stored); the reply is ignored.
 */
using UnityEngine;
using System.Collections;

public class WWWzapros : MonoBehaviour {
	private int LevelComplete;
	public int endGame;

	public IEnumerator Start () {
		if(PlayerPrefs.GetInt("levelComplCount")>0)LevelComplete=PlayerPrefs.GetInt("levelComplCount")-1;

		string zaprosURL = GameLang.statsURL+"a="+GameLang.GameIntID+"&v="+GameLang.VerIntID+"&p="+GameLang.Platform+"&h="+GameLang.tellID+"&e="+endGame+"&l="+LevelComplete;

		WWW hs_post  = new WWW(zaprosURL);
		yield return hs_post;
	}	
}
