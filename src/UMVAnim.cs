/*
 * Cycles youTexture on this object's material, showing each frame for speedAnim seconds. animOn
 * stays false while a frame waits, so Update starts the next frame only after that wait ends.
 */
using UnityEngine;
using System.Collections;

public class UMVAnim : MonoBehaviour {

	public Texture[] youTexture;
	
	public bool animOn = true;
	
	public float speedAnim = 0;
	private int i;
	
	public void Update(){
		if (animOn == true) {
			StartCoroutine( AnimateMaterial(i) );
			i++;
		}
		if (i == youTexture.Length) i = 0;
	}
	
	public IEnumerator AnimateMaterial (int cadr) {
		animOn = false;
		transform.renderer.material.mainTexture = youTexture[cadr];
		yield return new WaitForSeconds (speedAnim);
		animOn = true;
	}
}
