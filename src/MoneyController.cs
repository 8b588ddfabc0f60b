/*
 * Plays its sound once on start, then drifts upward by 0.01 per frame while easing its heading
 * toward the player. It is destroyed about two seconds after its first frame.
 */
using UnityEngine;

public class MoneyController : MonoBehaviour {
	public AudioSource soundKaiXiang;
	private GameObject player;
	// Use this for initialization
	void Start () {
		player = GameObject.Find("fighter char");
		if(!soundKaiXiang.isPlaying){
			soundKaiXiang.Play();
		}
	}
	
	// Update is called once per frame
	void Update () {
		transform.position = new Vector3(transform.position.x,transform.position.y+0.01f,transform.position.z);
		transform.localRotation = new Quaternion(transform.localRotation.x,transform.localRotation.y,transform.localRotation.z+0.1f,transform.localRotation.w);
		RotateTo();
		Destroy(gameObject,2);
	}
	/// <summary>
	/// LookAt only reads the wanted yaw. The old yaw then moves toward it by at most 60 degrees per
	/// second, which is 2 degrees per frame at 30 fps. Pitch and roll are zeroed.
	/// </summary>
	void RotateTo(){
		Vector3 oldEulerAngles = transform.eulerAngles;
		transform.LookAt(player.transform);
		float newY = transform.eulerAngles.y;
		float range = 60 * Time.deltaTime;
		float y = Mathf.MoveTowardsAngle(oldEulerAngles.y,newY,range);
		transform.eulerAngles =new Vector3(0,y,0);
	}
}
