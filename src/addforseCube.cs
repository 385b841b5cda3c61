/*
 * While upOn is set, pushes the body along -transform.right with forceObj, then waits a random 2–4
 * seconds before the next push; doIt prevents overlapping pushes.
 */
using UnityEngine;
using System.Collections;

public class addforseCube : MonoBehaviour {
	public bool upOn;
	private bool doIt;
	
	public int forceObj = 2000;
	 
	public void LateUpdate () {
		if (upOn == false) {
			rigidbody.AddForce ( 0, 0, 0 ); 
		}else{
			if (doIt == false) {
				StartCoroutine(upObg());
			}
		}
	}

	public IEnumerator upObg() {
		rigidbody.AddForce ( -transform.right * forceObj ); 
		doIt = true;
		yield return new WaitForSeconds(Random.Range(2f, 4f));
		doIt = false;
	}
}
