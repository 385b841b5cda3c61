using UnityEngine;

/// <summary>
/// Sits on the music object "soundtrec1" and keeps it over scene loads. onMenu is set while the
/// menu's level grid is open.
/// </summary>
public class dontdestroy : MonoBehaviour {
	[System.NonSerialized]
	public static bool onMenu;

	public void Awake() {
		DontDestroyOnLoad(gameObject);
	}
}
