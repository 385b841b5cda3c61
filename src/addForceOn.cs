/*
 * Catches a ball entering this trigger and holds it hidden and still. After one second it places
 * the ball at the pushkaCell child, plays the sound and fires it along transform.right with
 * forceBoll. OnTriggerEnter makes the capture, WaitForShot times the launch and LateUpdate applies
 * the force.
 */
using UnityEngine;
using System.Collections;

public class addForceOn : MonoBehaviour {
	public bool addBollForce;
	public bool addBollForcePre;
	
	public int forceBoll = 1000;
	
	public GameObject boll;
	
	public bool shot=false;
	public bool notRedy=false;

	public void Start () {
		shot=false;
		notRedy=false;
	}

	public void OnTriggerEnter (Collider other) {
		// shot is never reset, so an object tagged boll is captured at most once per component,
		// while bollOthe objects can be captured again.
		if (!shot) {
			if (other.gameObject.tag == ("boll") && notRedy == false) {
				notRedy = true;
				boll = other.gameObject;
				boll.transform.Find("Plane").renderer.enabled = false;
				boll.collider.isTrigger = true;
				boll.rigidbody.velocity = new Vector3(0,0,0);
				boll.rigidbody.isKinematic = true;
				addBollForcePre = true;
				shot = true;
				StartCoroutine(WaitForShot());
			}
		}
		if (other.gameObject.tag == ("bollOthe") && notRedy == false) {
			notRedy = true;
			boll = other.gameObject;
			boll.transform.Find("Plane").renderer.enabled = false;
			boll.collider.isTrigger = true;
			boll.rigidbody.velocity = new Vector3(0,0,0);
			boll.rigidbody.isKinematic = true;
			addBollForcePre = true;
			StartCoroutine(WaitForShot());
		}
	}

	public void LateUpdate() {
		if (addBollForce == true) {
			boll.collider.isTrigger = false;
			boll.rigidbody.isKinematic = false;
			boll.rigidbody.AddForce (transform.right * forceBoll ); 
			addBollForce = false;
		}
	}

	public IEnumerator WaitForShot() {
		if (addBollForcePre == true) {
			yield return new WaitForSeconds(1);
			boll.transform.position = transform.Find("pushkaCell").transform.position;
			boll.transform.Find("Plane").renderer.enabled = true;
			audio.Play();
			addBollForce = true;
			addBollForcePre = false;
			yield return new WaitForSeconds(1);
			// notRedy stays set until one second after the launch, blocking any new capture until
			// then.
			notRedy = false;
		}
	}
}
