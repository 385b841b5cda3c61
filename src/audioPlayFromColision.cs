/*
 * Plays collisionSound at a random pitch of 0.8–1.2 on collisions with anything not tagged boll,
 * unless a sound is already playing.
 */
using UnityEngine;

public class audioPlayFromColision : MonoBehaviour {
	public AudioClip collisionSound;
	public void OnCollisionEnter (Collision collision) {
		if (collision.gameObject.tag != ("boll")) {
			audio.clip = collisionSound;
			audio.pitch = Random.Range(0.8f,1.2f);
			if (!audio.isPlaying) audio.Play();
		}
	}

	public void Update () {
	}
}
