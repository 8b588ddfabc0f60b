using UnityEngine;

public class PreFrameRaycast : MonoBehaviour {

	RaycastHit hitInfo;
	Transform tr;
	// Use this for initialization
	void Start () {
		
	}

	void Awake() {
		tr = transform;
	}
	
	// Update is called once per frame
	void Update () {
		hitInfo = new RaycastHit();
		Physics.Raycast(tr.position, tr.forward, out hitInfo);
		Debug.DrawRay(tr.position, tr.forward, Color.red);
	}

	/// <summary>
	/// Holds the hit from the latest Update. If that ray hit nothing, its collider is null.
	/// </summary>
	public RaycastHit GetHitInfo(){
		if(hitInfo.Equals(null)){
			Debug.LogWarning("hitInfo is null");
		}
		return hitInfo;
	}
}
