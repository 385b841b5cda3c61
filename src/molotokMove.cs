/*
 * Plays this object's sound half a second after it first leaves the spot where it stood one second
 * after start.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class molotokMove : MonoBehaviour {
    public Vector3 startPoss;
    public bool posOn;
	
	public IEnumerator Start() {
        yield return new WaitForSeconds(1);
        startPoss = transform.position;
        posOn = true;
    }
	
	public void Update() {
        if (posOn && startPoss != transform.position)
        {
            StartCoroutine_Auto(MolotMove());
            // Clearing posOn makes the sound play only once per start.
            posOn = false;
        }
    }
	
	public IEnumerator MolotMove() {
        yield return new WaitForSeconds(0.5f);
        audio.Play();
    }
	
}
