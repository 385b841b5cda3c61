/*
 * Rescales this GUITexture's pixel inset once from an 800x480 layout to the screen; x 400 becomes
 * 960 at 1920 wide.
 */
using UnityEngine;

[System.Serializable]
public class menuSkale : MonoBehaviour {

	public void Start ()
	{		
		Rect inset = guiTexture.pixelInset;
		inset.x = inset.x / 800 * Screen.width;
		inset.y = inset.y / 480 * Screen.height;
		inset.width = inset.width / 800 * Screen.width;
		inset.height = inset.height / 480 * Screen.height;
		guiTexture.pixelInset = inset;
	}
	
}
