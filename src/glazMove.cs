/*
 * Makes this object trail the "boll"-tagged object by a small fraction of its movement, offset
 * from a fixed start point.
 */
using UnityEngine;

[System.Serializable]
public class glazMove : MonoBehaviour {
    public GameObject bollObj;
    public float startPosX;
    public float startPosY;
    public float coffX;
    public float coffY;
	
	public glazMove() {
		startPosX = 13.7f;
		startPosY = -14.1f;
		coffX = 0.015f;
		coffY = -0.03f;
	}
	
	public void Start() {
        bollObj = GameObject.FindWithTag("boll");
    }
	
	public void Update() {
        Vector3 point = transform.position;
        point.x = startPosX + bollObj.transform.position.x * coffX;

        // With coffY negative, a boll y of 10 gives -14.1 + 0.3 = -13.8.
        point.y = startPosY - bollObj.transform.position.y * coffY;
        transform.position = point;
    }
}
