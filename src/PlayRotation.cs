using UnityEngine;

public class PlayRotation : MonoBehaviour {

	public float speed;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// Turns speed degrees per second about the local up axis, whatever the frame rate.
		transform.Rotate(Vector3.up*Time.deltaTime*speed);
	}
}
