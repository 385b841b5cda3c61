/*
 * Switches the object between a ball form and an unrolled form by texture animation, depending on
 * whether its position changed since the last frame. A ball that has stood still for over a second
 * gets the Sphere object's z angle set to 180, is narrowed and lowered, and plays
 * AnimationUnGroupe. Once it moves again, AnimationGroupe plays and MakeAnimation restores the
 * scale and position saved in Start. animOn blocks any new switch while a sequence runs.
 */
using UnityEngine;
using System.Collections;

public class Ezhik_transformation : MonoBehaviour {
	
	public Texture[] AnimationGroupe;

	public Texture[] AnimationUnGroupe;
	

	private GameObject SphereObj;

	private int EzhikStaticTime;
	public bool EzhikActive = true;
	public bool EzhikIsBall = true;
	private bool animOn = false;
	private int n = 0;
	
	private Vector3 EzhikLastPos;
	private Vector3 EzikLocalScale;
	private Vector3 EzikLocalPosition;

	
	public void Start () {
		EzikLocalScale = transform.localScale;
		EzikLocalPosition = transform.localPosition;
		
		SphereObj = GameObject.Find("Sphere");
	}	

	public void Update () {
		if (EzhikLastPos != transform.position) {
			EzhikActive = true;
		}else{
			if (EzhikActive == true) {
				EzhikActive = false;
				// The stop time is truncated: stopping at 7.8 stores 7, so unrolling starts once
				// Time.time passes 8, about 0.2 seconds later.
				EzhikStaticTime = (int)Time.time;
			}
		}


		if (animOn == false && renderer.enabled == true) {
			if (EzhikActive == false && EzhikIsBall == true && Time.time > EzhikStaticTime+1) {

				Quaternion sphereRotation = SphereObj.transform.rotation;
				// Turns the sphere to 180 degrees about z, keeping its x and y angles.
				sphereRotation = Quaternion.Euler(new Vector3(sphereRotation.eulerAngles.x, sphereRotation.eulerAngles.y, 180));
				SphereObj.transform.rotation = sphereRotation;

				Vector3 ezhikScale = transform.localScale;
				ezhikScale.x = 0.13f;
				ezhikScale.z = 0.171f;
				transform.localScale = ezhikScale;
				
				Vector3 ezhikPosition = transform.localPosition;
				ezhikPosition.y = -0.3f;
				transform.localPosition = ezhikPosition;

				StartCoroutine( MakeAnimation(AnimationUnGroupe, 1) );
				EzhikIsBall = false;
			}else if (EzhikActive == true && EzhikIsBall == false && Time.time > EzhikStaticTime+0.5f) {
				StartCoroutine( MakeAnimation(AnimationGroupe, 0) );
				EzhikIsBall = true;
			}
		}
		EzhikLastPos = transform.position;
	}

	public void OnGUI () {
	}

	public IEnumerator MakeAnimation (Texture[] CurrentAmination, int OnOff) {
		animOn = true;
		n = 0;
		while (n < CurrentAmination.Length) {
			// The saved scale and position come back on the seventh frame, so a Groupe array with
			// six or fewer frames leaves the object narrowed and lowered.
			if (OnOff == 0 && n == 6) {

				transform.localScale = EzikLocalScale;
				transform.localPosition = EzikLocalPosition;
			}
			transform.renderer.material.mainTexture = CurrentAmination[n];

			yield return new WaitForSeconds(0.03f);
			n++;
		}

		animOn = false;
	}
}
