/*
 * Gives the object a random starting orientation, then moves it along its local axis each frame.
 */
using UnityEngine;

public class CFX_Demo_Translate:MonoBehaviour {

	public float speed = 30;
	public bool gravity;
	public Vector3 rotation = Vector3.forward;
	public Vector3 axis = Vector3.forward;
	private Vector3 dir;

	void Start(){
		dir = new Vector3(
			Random.Range(0f, 360f),
			Random.Range(0f, 360f),
			Random.Range(0f, 360f)
		);
		// Only axes nonzero in rotation keep a random angle; with the default, just z gets 0 to
		// 360.
		dir.Scale(rotation);
		transform.localEulerAngles = dir;
	}
	void Update(){
		transform.Translate(axis * speed * Time.deltaTime, Space.Self);
	}
}
