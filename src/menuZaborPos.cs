/*
 * Scales this object's x position once by screen width over 800; x 2 becomes 4 at 1600 wide, and y
 * and z stay as they are.
 */
using UnityEngine;

[System.Serializable]
public class menuZaborPos : MonoBehaviour {
    private Vector2 scale;
    private Vector2 pivotPoint;

    public float wScale;
    public float hScale;
	
	public menuZaborPos() {
		scale = new Vector2 (1, 1);
	}
	
	public void Start() {
        wScale = Screen.width / 800f;
        hScale = Screen.height / 480f;
        scale = new Vector2(wScale, hScale);

        Vector3 point = transform.position;
        point.x *= scale.x;
        transform.position = point;
    }
	
}
