using UnityEngine;

/// <summary>
/// Names the object that the PreFrameRaycast on this object hits; empty when it hits nothing.
/// </summary>
public class pointerCtrl : MonoBehaviour {

	public string objName = "";
	private PreFrameRaycast preFrameRaycast;

	void Start () {
		preFrameRaycast = GetComponent<PreFrameRaycast> ();
	}

	void Update () {
		RaycastHit hitInfo = preFrameRaycast.GetHitInfo ();
		objName = hitInfo.collider != null ? hitInfo.collider.name : "";
	}
}
