/*
 * A turret that fires a bullet at the object named "fighter char" whenever its child "Laser"
 * pointer reports that object by name. Shots are spaced at least two seconds apart in real time.
 * The turret destroys itself when it touches, or is entered by, anything tagged "Player".
 */
using UnityEngine;

public class LaserBoxController : MonoBehaviour {

	public GameObject goBullet;
	private Transform laserSpherePos;
	private GameObject player;
	private float lastFireTime;
	private bool isShoot;
	//存放所以的子节点
	public GameObject[] getchilds;
	private pointerCtrl pointerCtrlCom;
	void Start () {
		laserSpherePos = transform.FindChild("laserSpherePos");
		player = GameObject.Find("fighter char");
		pointerCtrlCom = transform.FindChild("Laser").GetComponent<pointerCtrl>();
		isShoot = false;

	}

	// Update is called once per frame
	void Update () {
		if(pointerCtrlCom.objName == "fighter char"){
			isShoot = true;
		}else{
			isShoot = false;
		}
		if(isShoot){
			// This uses real time, so it ignores the time scale. lastFireTime starts at 0, so the
			// first shot waits until two seconds after startup.
			if(Time.realtimeSinceStartup - lastFireTime > 2){
				GameObject bullet = (GameObject)Instantiate(goBullet,laserSpherePos.position,Quaternion.identity);
				Vector3 target = new Vector3(player.transform.position.x,player.transform.position.y+0.3f,player.transform.position.z); 
				// The impulse grows with distance. It is measured from the box's own position, not
				// the spawn point, to a point 0.3 above the player. A target 4 units away gives an
				// impulse of magnitude 6.
				bullet.rigidbody.AddForce((target-(transform.position))*1.5f,ForceMode.Impulse);
				Destroy(bullet,2);
				lastFireTime = Time.realtimeSinceStartup;
			}
		}
	}
	
	void OnCollisionEnter(Collision collision){
		if(collision.gameObject.tag == "Player"){
			Destroy(gameObject);
		}
	}
	
	void OnTriggerEnter(Collider collision){
		if(collision.tag == "Player"){
			Destroy(gameObject);
		}		
	}
}
