/*
 * Holds a texture array set in the Inspector; Start does nothing.
 */
using UnityEngine;

[System.Serializable]
public class materialChang : MonoBehaviour {
    public Texture[] textureBoll;
	
	public void Start() {
    }
	
}
