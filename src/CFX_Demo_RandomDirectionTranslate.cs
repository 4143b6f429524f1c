/*
 * Moves the object each frame along a direction chosen once at start, optionally adding physics
 * gravity drift.
 */
using UnityEngine;

public class CFX_Demo_RandomDirectionTranslate:MonoBehaviour {

	public float speed = 30;
	public bool gravity;
	public Vector3 baseDir = Vector3.zero;
	public Vector3 axis = Vector3.forward;
	private Vector3 dir;

	void Start(){
		dir = new Vector3(
			Random.Range(0f, 360f),
			Random.Range(0f, 360f),
			Random.Range(0f, 360f)
		).normalized;
		// Zero components of axis cancel that direction; baseDir is added afterwards, so the
		// result may not be unit length.
		dir.Scale(axis);
		dir += baseDir;
	}
	void Update(){
		transform.Translate(dir * speed * Time.deltaTime);
		if(gravity){
			transform.Translate(Physics.gravity * Time.deltaTime);
		}
	}
}
