/*
 * Each frame stretches this object's LineRenderer from sndJoin to fstJoin so the line follows
 * both.
 */
using UnityEngine;

[System.Serializable]
public class lineJoin : MonoBehaviour {
    public Transform fstJoin;
    public Transform sndJoin;
	
	public void Update() {
        LineRenderer lineRend = (LineRenderer)GetComponent(typeof(LineRenderer));
        lineRend.SetPosition(0, sndJoin.position);
        lineRend.SetPosition(1, fstJoin.position);
    }
	
}
