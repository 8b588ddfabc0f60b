/*
 * A third-person camera that runs in LateUpdate, so it reads the target after the target has moved
 * that frame. It eases its yaw and height toward wanted values, places itself distance behind the
 * look-at point, and keeps facing that point. Horizontal input from the "Move_Turn_Joystick" event
 * adds a yaw offset. The handler is subscribed in OnEnable and removed in OnDisable and OnDestroy.
 */
using UnityEngine;

public class SmoothFollow : MonoBehaviour {

	public Transform target; // 主角
	public float distance = 10.0f; // 距离主角的长度
	public float height = 5.0f; // 距离主角的高度
	public float heightDamping = 2.0f; // 相机高度
	public float rotationDamping = 3.0f; // 摄相机角度

	public float targetHeight;

	public float turnFromInput;
	private float vX;
	private float vY;


	void OnEnable(){
		EasyJoystick.On_JoystickMove += On_JoystickMove;
	}
	
	void OnDisable(){
		EasyJoystick.On_JoystickMove -= On_JoystickMove;
	}
	
	void OnDestroy(){
		EasyJoystick.On_JoystickMove -= On_JoystickMove;
	}
	
	
	void On_JoystickMove (MovingJoystick move){
		if(move.joystickName == "Move_Turn_Joystick"){
			vX = move.joystickAxis.x;
			vY = move.joystickAxis.y;
		}
	}

	void LateUpdate () {
		// Without a target the camera stays where it is.
		if(!target)return;

		var wantedAngle = 0.0f;

		// When the target is nearly still, the current yaw is kept. Otherwise the heading comes
		// from velocity plus the target's forward vector.
		if(target.rigidbody.velocity.magnitude < 0.01){
			wantedAngle = transform.eulerAngles.y;
		}else{
			Vector3 dir = (target.rigidbody.velocity + target.transform.forward);
			wantedAngle = Quaternion.LookRotation(dir).eulerAngles.y;
		}

		// For example, an axis value of 0.5 with turnFromInput 40 turns the wanted yaw by 20
		// degrees.
		wantedAngle += vX*turnFromInput;

		var wantedHeight = target.position.y + height;
		var currentAngle = transform.eulerAngles.y;
		var currentHeight = transform.position.y;

		// Each frame closes a damping*deltaTime fraction of the gap. With damping 3 at 60 fps,
		// that is 5% of the remaining difference.
		currentAngle = Mathf.LerpAngle(currentAngle, wantedAngle, rotationDamping*Time.deltaTime);
		currentHeight = Mathf.Lerp(currentHeight, wantedHeight, heightDamping*Time.deltaTime);

		var currentRotation = Quaternion.Euler(0, currentAngle, 0);
		Vector3 lookAtPos = target.position;
		lookAtPos.y += targetHeight;

		// The look-at point is pulled back along the eased yaw, and then its height is replaced by
		// the eased height.
		transform.position = lookAtPos;
		transform.position -= currentRotation * Vector3.forward * distance;
		transform.position = new Vector3(transform.position.x,currentHeight,transform.position.z);
		// 一直对着主角
		transform.LookAt(lookAtPos);
	}
}
