/*
 * Moves this object at start to a fraction of the screen, such as (0.5, 0.5) for the centre, in
 * world space with z set to transZ.
 */
using UnityEngine;

public class ScreenPosition : MonoBehaviour {
	public Vector2 screenPosition;
	public float transZ;
	public Camera cam;
	// Use this for initialization
	void Start () {
		var screenVector = new Vector3 (Screen.width*screenPosition.x, Screen.height*screenPosition.y);
		if(cam == null){
			cam = Camera.main;
		}
		var newVec = cam.ScreenToWorldPoint(screenVector);
		newVec.z = transZ;
		transform.position = newVec;
	}
}
