/*
 * Runs the player's input and HUD for a level scene. Start fixes gravity, flips this object to 180
 * degrees on Z, sets the GUI scale against an 800x480 layout, resets the shared score and builds a
 * textured LineRenderer used as an aiming line. Each frame Update raycasts the mouse or first
 * touch. Hitting a tagged box destroys it with particles and a random sound, while hitting an
 * object named speedTrg starts aiming. Aiming lasts until release, with the aimed object kept in
 * beginTouchOn and moveTouchObject. OnGUI draws home and restart buttons and the score, and
 * LateUpdate applies a one-shot force.
 */
using UnityEngine;
using System;

[System.Serializable] 
public class psichic : MonoBehaviour
{
    
    public RaycastHit hit;
    public Ray ray;

    public Vector2 beginTouch;
    /// <summary>
    /// Set when a press hits speedTrg and cleared on button release; while true, taps do not
    /// destroy boxes.
    /// </summary>
    public bool beginTouchOn;
    /// <summary>
    /// Must have a child named pushkaCell, which starts the aiming line.
    /// </summary>
    public GameObject moveTouchObject;
    public AudioClip bollSound1;
    public AudioClip clickSound;
    public Texture beckText;
    public Texture homeText;

    public Texture startPoint;
    /// <summary>
    /// One clip is picked at random per destroyed box; integer Random.Range excludes its max, so
    /// indices run 0 to Length-1.
    /// </summary>
    public AudioClip[] boxDestr = new AudioClip[3];
    public GameObject particlPref;
    /// <summary>
    /// Consumed in LateUpdate, so setting it gives exactly one push.
    /// </summary>
    public bool addBollForce;

    public GUISkin mySkin;
    private Vector2 scale = new Vector2(1,1);
    private Vector2 pivotPoint;
    
    /// <summary>
    /// Ratio of the screen to the 800x480 layout, e.g. a 1600x960 screen gives 2 and 2, so an 80x80
    /// button draws at 160x160.
    /// </summary>
    public float wScale;
    public float hScale;

    /// <summary>
    /// Static, so every instance shares one score; formatted with at least two digits, e.g. 5 shows
    /// as "05".
    /// </summary>
    static public float pScore;

    public GameObject starPref;

    private Vector3 mouse_pos;
    private Vector3 object_pos;
    private float angle;

    public LineRenderer lineRenderer;
    public Texture shotTrajectory;
    public Material lrMaterial;

    public virtual void Start(){
        // Only the y component is replaced; x and z keep their current values.
        Vector3 gravity = Physics.gravity;
        gravity.y = -9.81f;
        Physics.gravity = gravity;
        Quaternion rotation = transform.rotation;
        // Keeps the current X and Y angles and forces Z to 180.
        rotation = Quaternion.Euler(new Vector3(rotation.eulerAngles.x, rotation.eulerAngles.y, 180));
        transform.rotation = rotation;

        wScale = Screen.width / 800f;
        hScale = Screen.height / 480f;
        scale = new Vector2(wScale,hScale);
        
        pScore = 999;
        gameObject.AddComponent(typeof(LineRenderer));
        lineRenderer = (LineRenderer)GetComponent(typeof(LineRenderer));
        lrMaterial = new Material(Shader.Find("User/Transparent/VertexColor"));
        
        lineRenderer.material = lrMaterial;
        shotTrajectory = (Texture)Resources.Load("shootPoint");
        lineRenderer.material.mainTexture = shotTrajectory;
        // Tiles the texture ten times along the line.
        lineRenderer.material.SetTextureScale("_MainTex", new Vector2(10.0f, 1.0f));

    }
    
    public virtual void OnGUI() {
        GUI.skin = mySkin;
        pivotPoint = new Vector2(0,0);
        // Pivot at the top-left corner, so every later GUI rect is laid out in 800x480 units.
        GUIUtility.ScaleAroundPivot(scale, pivotPoint);        
        
        // Scene 0 shows no buttons.
        if(Application.loadedLevel !=0){
        if(GUI.Button(new Rect (20,0,80,80),homeText)) {
                // Unmutes the object named soundtrec1 before going back to scene 0.
                GameObject.Find("soundtrec1").GetComponent<AudioSource>().mute = false;
                 audio.clip= clickSound;
                audio.Play();
              Application.LoadLevel(0);
            }
            
        // The help and custom scenes get no restart button or score box.
        if(Application.loadedLevelName != "help" && Application.loadedLevelName != "custom") {
        if(GUI.Button(new Rect (110,0,80,80),beckText)) {
            audio.clip= clickSound;
            audio.Play();
            Application.LoadLevel(Application.loadedLevel);}
        GUI.Box(new Rect (640,7,140,60), "\n"+ string.Format("{0:00}",pScore));
        }
        
        }
        
    }

    public virtual void OnCollisionEnter(Collision collision) {
        // A new impact sound starts only when nothing is playing, so rapid collisions do not cut
        // each other off.
        if (!audio.isPlaying) {
            audio.clip = bollSound1;
            audio.pitch = UnityEngine.Random.Range(0.8f,1.2f);
            audio.Play();
        }
    }
    

    public virtual void Update(){
        if(Input.GetMouseButtonDown(0)){
          
           ray = Camera.mainCamera.ScreenPointToRay (Input.mousePosition); 
           beginTouch = Input.mousePosition;
        // Casts up to 100 units from the pressed screen point.
        if(Physics.Raycast(ray, out hit, 100)){
            if(hit.collider.tag == "destrBox" && !beginTouchOn){
            Instantiate(particlPref,hit.collider.transform.position,hit.collider.transform.rotation);  
            audio.clip = boxDestr[UnityEngine.Random.Range(0,boxDestr.Length)];
            audio.pitch = UnityEngine.Random.Range(0.8f,1.2f);
            audio.Play();   
            Destroy(hit.collider.gameObject);
            }
            if(hit.collider.tag == "destrBoxIn" && !beginTouchOn){
            Instantiate(particlPref,hit.collider.transform.position,hit.collider.transform.rotation);     
            audio.clip = boxDestr[UnityEngine.Random.Range(0,boxDestr.Length)];
            audio.pitch = UnityEngine.Random.Range(0.8f,1.2f);
            audio.Play(); 
            Destroy(hit.collider.gameObject);
            }
            // Checked by name, not tag, after the box checks.
            if(hit.collider.name == "speedTrg"){
            beginTouchOn = true;
            moveTouchObject = hit.collider.gameObject;
            }
            }
        }
        
        if(Input.GetMouseButton(0) && beginTouchOn){
            mouse_pos = Input.mousePosition;
            object_pos = Camera.main.WorldToScreenPoint(moveTouchObject.transform.position);
            mouse_pos.x = mouse_pos.x - object_pos.x;
            mouse_pos.y = mouse_pos.y - object_pos.y;
            // Angle of the pointer offset in screen pixels, e.g. 100 right and 100 up gives 45
            // degrees, which turns transform.right toward the pointer.
            angle = Mathf.Atan2(mouse_pos.y,mouse_pos.x)*Mathf.Rad2Deg;
            moveTouchObject.transform.rotation= Quaternion.Euler(new Vector3(0,0,angle));
            lineRenderer.SetPosition(0, moveTouchObject.transform.FindChild("pushkaCell").transform.position);
            // The line runs from pushkaCell to a point 30 units along the object's right axis.
            lineRenderer.SetPosition(1, moveTouchObject.transform.position + moveTouchObject.transform.right * 30);
            lineRenderer.SetWidth(0.5f,0.5f);
            // Alpha 1 shows the line; release sets alpha 0 to hide it.
            lineRenderer.material.color = new Color(1, 1, 1, 1);
        }
        if(Input.GetMouseButtonUp(0)){
         beginTouchOn = false;     
         lineRenderer.material.color = new Color(1, 1, 1, 0);
        }
        // Escape loads the scene named menu from any scene.
        if(Input.GetKeyDown(KeyCode.Escape))Application.LoadLevel ("menu");
    if(Input.touchCount > 0){
           // Raycasts on every frame a touch exists, not only when it begins; beginTouch is
           // recorded only at Began.
           ray = Camera.mainCamera.ScreenPointToRay (Input.GetTouch(0).position); 
           if(Input.GetTouch(0).phase == TouchPhase.Began)beginTouch = Input.GetTouch(0).position;
        
           if(Physics.Raycast(ray, out hit, 100)){
            if(hit.collider.tag == "destrBox" && !beginTouchOn){
            Instantiate(particlPref,hit.collider.transform.position,hit.collider.transform.rotation);      
            audio.clip = boxDestr[UnityEngine.Random.Range(0,boxDestr.Length)];
            audio.pitch = UnityEngine.Random.Range(0.8f,1.2f);
            audio.Play();
            Destroy(hit.collider.gameObject);
            }
            
            
            if(hit.collider.tag == "destrBoxIn" && !beginTouchOn){

            Instantiate(particlPref,hit.collider.transform.position,hit.collider.transform.rotation); 
            audio.clip = boxDestr[UnityEngine.Random.Range(0,boxDestr.Length)];
            audio.pitch = UnityEngine.Random.Range(0.8f,1.2f);
            audio.Play();
            // Only the touch path spawns starPref for destrBoxIn.
            Instantiate(starPref,hit.collider.transform.position,hit.collider.transform.rotation);
            Destroy(hit.collider.gameObject);
            }
            if(hit.collider.name == "speedTrg"){
            beginTouchOn = true;
            moveTouchObject = hit.collider.gameObject;
            }
            
            
            
           }
           
        // Aiming follows only Moved phases, so a stationary finger leaves the last angle in place.
        if(Input.GetTouch(0).phase == TouchPhase.Moved && beginTouchOn){
            mouse_pos = Input.GetTouch(0).position;
            object_pos = Camera.main.WorldToScreenPoint(moveTouchObject.transform.position);

            mouse_pos.x = mouse_pos.x - object_pos.x;
            mouse_pos.y = mouse_pos.y - object_pos.y;
            angle = Mathf.Atan2(mouse_pos.y,mouse_pos.x)*Mathf.Rad2Deg;
            moveTouchObject.transform.rotation= Quaternion.Euler(new Vector3(0,0,angle));
            
            lineRenderer.SetPosition(0, moveTouchObject.transform.FindChild("pushkaCell").transform.position);
            lineRenderer.SetPosition(1, moveTouchObject.transform.position + moveTouchObject.transform.right * 30);
            lineRenderer.SetWidth(0.5f,0.5f);
            lineRenderer.material.color = new Color(1, 1, 1, 1);
        }
        
   // The touch path ends aiming through the same mouse-button release check.
   if(Input.GetMouseButtonUp(0)){
       beginTouchOn = false;
       lineRenderer.material.color = new Color(1, 1, 1, 0);
        }
        
    }

    }
    public virtual void  LateUpdate() {
        if(addBollForce){
            // A force of 500 along world X in the default force mode, applied once and then
            // cleared.
            rigidbody.AddForce(500,0,0);
            addBollForce = false;
        }
    }
}
