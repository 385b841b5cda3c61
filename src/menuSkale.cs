using UnityEngine;

[System.Serializable]
public class menuSkale : MonoBehaviour {

	public menuSkale () 
	{
		
	}
	
	public void Start ()
	{		
		// pixelInset is authored for 800x480 and each field is scaled on its own axis: x = 400
		// becomes 800 on a 1600-wide screen, and a height of 240 becomes 360 on a 720-high screen.
		float posX = ((float)guiTexture.pixelInset.x/(float)800) * (float)Screen.width;
		Rect insetX = guiTexture.pixelInset;
		insetX.x = posX;
		guiTexture.pixelInset = insetX;

		float posY = ((float)guiTexture.pixelInset.y/(float)480) * (float)Screen.height;
		Rect insetY = guiTexture.pixelInset;
		insetY.y = posY;
		guiTexture.pixelInset = insetY;

		float sizeW = (((float)guiTexture.pixelInset.width/(float)800) * (float)Screen.width);
		Rect insetW = guiTexture.pixelInset;
		insetW.width = sizeW;
		guiTexture.pixelInset = insetW;

		float sizeH = (((float)guiTexture.pixelInset.height/(float)480) * (float)Screen.height);
		Rect insetH = guiTexture.pixelInset;
		insetH.height = sizeH;
		guiTexture.pixelInset = insetH;
	}
	
}
