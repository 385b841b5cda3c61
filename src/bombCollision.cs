/*
 * Plays a bounce sound on ordinary hits. On striking an object tagged "destructPalka" or
 * "destrBoxIn", it plays a boom, spawns two effects, hides its own body and destroys both objects
 * through DestroyOn. Only "destrBoxIn" hits add starScore to psichic.pScore and set collOn, so
 * that OnGUI shows the score above the object.
 */
using UnityEngine;

[System.Serializable]
public class bombCollision : MonoBehaviour {
	
	public AudioClip bollSound1;
	public AudioClip boomSound;
	public  GameObject fx;
	public	GameObject fx2;
	GameObject destroyWall;
	public int starScore;
	public bool collOn = false;	
	public  GUISkin mySkin;
	public  Rect grupRect = new  Rect (0,0,0,0);
	
	
	
	public 
	void  Start (){
		// Only levels 5, 10 … 60 roll a score; other levels keep the value set in the Inspector.
		// The integer Random.Range excludes its maximum, so level 5 yields 20 to 99.
		if (Application.loadedLevel == 5)  starScore =  Random.Range(20, 100);
		if (Application.loadedLevel == 15)  starScore =  Random.Range(80, 200);
		if (Application.loadedLevel == 25)  starScore =  Random.Range(150, 300);
		if (Application.loadedLevel == 35)  starScore =  Random.Range(220, 400);
		if (Application.loadedLevel == 45)  starScore =  Random.Range(350, 500);
		if (Application.loadedLevel == 55)  starScore =  Random.Range(420, 600);
		if (Application.loadedLevel == 10)  starScore =  Random.Range(20, 100);
		if (Application.loadedLevel == 20)  starScore =  Random.Range(80, 200);
		if (Application.loadedLevel == 30)  starScore =  Random.Range(150, 300);
		if (Application.loadedLevel == 40)  starScore =  Random.Range(220, 400);
		if (Application.loadedLevel == 50)  starScore =  Random.Range(350, 500);
		if (Application.loadedLevel == 60)  starScore =  Random.Range(420, 600);
		collOn = false;
	}

	public 
	void  OnGUI (){
		GUI.skin = mySkin;
		if (collOn == true){
			var  mPosition = Camera.mainCamera.WorldToScreenPoint(transform.position);
			// GUI coordinates start at the top of the screen, while WorldToScreenPoint starts at
			// the bottom, so y is flipped.
			grupRect = new  Rect (mPosition.x, Screen.height - mPosition.y, 160, 60);
			GUI.Box(grupRect, string.Empty + starScore);
		}
	}

	
	public 
	void  OnCollisionEnter ( Collision collision  ){
			// A sound that is still playing is not restarted by a new hit.
			if (collision.gameObject.tag != "destructPalka" && collision.gameObject.tag != "destrBoxIn"){
									audio.clip = bollSound1;
		 							audio.pitch =  Random.Range(0.8f, 1.2f);		
                      				if (!audio.isPlaying) audio.Play();}
							
				
		if ( collision.gameObject.tag == "destructPalka"  ){
		
					audio.clip = boomSound;
		 			audio.pitch =  Random.Range(0.8f, 1.2f);		
                    if (!audio.isPlaying) audio.Play();
					
				
	 	Instantiate(fx, transform.position, transform.rotation);
	 	Instantiate(fx2, transform.position, transform.rotation);
	 	destroyWall = collision.gameObject;
		transform.Find("Plane").renderer.enabled =  false ;
		// As a kinematic trigger, the hidden object stops getting collision callbacks and physics
		// pushes while its sound plays out.
		transform.collider.isTrigger =  true ;
		transform.rigidbody.isKinematic =  true ;
			DestroyOn ();
		} 
		if ( collision.gameObject.tag == "destrBoxIn"  ){
					audio.clip = boomSound;
		 			audio.pitch =  Random.Range(0.8f, 1.2f);		
                    if (!audio.isPlaying) audio.Play();
	 	Instantiate(fx, transform.position, transform.rotation);
	 	Instantiate(fx2, transform.position, transform.rotation);
	 	destroyWall = collision.gameObject;
		transform.Find("Plane").renderer.enabled =  false ;
		transform.collider.isTrigger =  true ;
		transform.rigidbody.isKinematic =  true ;
			psichic.pScore += starScore;
			collOn = true;
			DestroyOn ();
		} 
		  
		
	}
	
	
	public 
	void  Update (){
		
	}
	/// <summary>
	/// DestroyOn relies on destroyWall being set just before, and adds two more effects at the
	/// struck object.
	/// </summary>
	public  void  DestroyOn (){
	 	Instantiate(fx, destroyWall.transform.position, destroyWall.transform.rotation);
	 	Instantiate(fx2, destroyWall.transform.position, destroyWall.transform.rotation);
                      if (!audio.isPlaying) audio.Play();
		Destroy(destroyWall);
		// Waiting for the clip's length at its pitch lets the boom sound finish before the piece is
		// removed.
		Destroy(gameObject, audio.clip.length / audio.pitch);
	}
}
