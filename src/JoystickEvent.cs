/*
 * Controls the player character: joystick and button events set State, isJump and the Animator
 * bools, while Update applies jump and gravity through the CharacterController, picks the nearest
 * zombie and turns toward it. Health is a static field drawn as the width of the bloodGreen
 * texture. A laser touch, or health at zero, plays the death animation and loads level 3 after 1.3
 * seconds. Event handlers are added in OnEnable and removed in both OnDisable and OnDestroy.
 */
using UnityEngine;
using System.Collections;

public class JoystickEvent : MonoBehaviour {

	private Animator animator;
	private CharacterController characterController;
	private Vector3 moveDirection;
	private bool isJump;
	private bool isFight;
	public float jumpSpeed;
	public float gravity;
	private Vector3 velocity=Vector3.zero;
	public AudioSource stepSound;
	public AudioSource jumpSound;
	public AudioSource dieSound;
	public AudioSource hitSound;
	private GameObject fightCollider;
	/// <summary>
	/// Static, so it is shared by all instances; Start sets it to 150 and it is also the health
	/// bar's width in pixels.
	/// </summary>
	private static int playHelth;
	private int maxHelth;

	//主角移动状态
	private string State;
	private float minValue;
	private GameObject targetZombie;
	private GameObject barrelZombie;
	private GameObject[] zombies;
	public GUITexture bloodGreen;
	private float bloodGreenWidth;
	private AdMobUIManager adMobUIManager;//广告

	// Use this for initialization
	void Start () {
		animator = GetComponent<Animator> ();
		characterController = GetComponent<CharacterController> ();
		fightCollider = GameObject.Find ("fightCollider");
		// GameObject.Find only finds active objects, so the collider must be active when the scene
		// starts; it stays off until the fight button is pressed.
		fightCollider.SetActive (false);
		isJump = false;
		isFight = false;
		playHelth = 150;
		maxHelth=150;
		State = "idle";
		// Gathered once, so zombies spawned later are not targeted; destroyed entries compare
		// equal to null and are skipped.
		zombies = GameObject.FindGameObjectsWithTag ("zombie");
		bloodGreenWidth = bloodGreen.pixelInset.width;
		adMobUIManager = GameObject.Find ("AdMobUIManager").GetComponent<AdMobUIManager> ();//广告
	}

	void OnEnable()
	{
		//绑定事件
		EasyJoystick.On_JoystickMove += On_JoystickMove;
		EasyJoystick.On_JoystickMoveEnd += On_JoystickMoveEnd;
		EasyButton.On_ButtonDown += DownMethod;
		EasyButton.On_ButtonUp += UpMethod;
		EasyButton.On_ButtonDown += FightBeginMethod;
		EasyButton.On_ButtonUp += FightEndMethod;

	}

	void OnDisable()
	{
		//取消事件绑定
		EasyJoystick.On_JoystickMove -= On_JoystickMove;
		EasyJoystick.On_JoystickMoveEnd -= On_JoystickMoveEnd;
		EasyButton.On_ButtonDown -= DownMethod;
		EasyButton.On_ButtonUp -= UpMethod;
		EasyButton.On_ButtonDown -= FightBeginMethod;
		EasyButton.On_ButtonUp -= FightEndMethod;
	}

	void OnDestroy()
	{
		
		EasyJoystick.On_JoystickMove -= On_JoystickMove;
		EasyJoystick.On_JoystickMoveEnd -= On_JoystickMoveEnd;
		EasyButton.On_ButtonDown -= DownMethod;
		EasyButton.On_ButtonUp -= UpMethod;
		EasyButton.On_ButtonDown -= FightBeginMethod;
		EasyButton.On_ButtonUp -= FightEndMethod;
	}

	void GetNearestZombie()
	{
		// Acts as a 5-unit search radius: with zombies at 3 and 4 units the one at 3 wins. With
		// none in range targetZombie is not cleared and keeps its last value.
		float minDist = 5;

		for(int i = 0; i < zombies.Length; i++)
		{
			if (zombies[i]!=null)
			{
			    float dist = Vector3.Distance(transform.position, zombies[i].transform.position);
			    	if (dist < minDist) 
		      		{
		      		 	minDist = dist;
		      		 	targetZombie = zombies[i];
		      		}
			}
	   }
  }

	void RotateTo()
	{
		//转向
		Vector3 sorceRotation = transform.eulerAngles;
		// LookAt snaps to the target only to read the wanted yaw; the next lines turn from the
		// saved yaw by at most 60 degrees per second, 2 degrees per frame at 30 fps, and zero
		// pitch and roll.
		if(targetZombie!=null)
		{
			transform.LookAt(targetZombie.transform);
		}
		float targetAngle = transform.eulerAngles.y;
		float rotateSpeed = 60*Time.deltaTime;
		float newAngle = Mathf.MoveTowardsAngle (sorceRotation.y, targetAngle, rotateSpeed);
		transform.eulerAngles = new Vector3 (0, newAngle, 0);
	}

	void Update () {
			MoveUpdate();
		GetNearestZombie ();
		RotateTo ();
	}

	void On_JoystickMoveEnd(MovingJoystick move){
		if(move.joystickName==("Move_Turn_Joystick"))
		{
			State = "idle";
			if(stepSound.isPlaying)
			{
				stepSound.Stop();
			}
			if (animator) {
				// The bools change only while the Move state is playing; in any other state a
				// joystick release leaves the Animator alone.
				if (animator.GetCurrentAnimatorStateInfo (0).IsName ("Base Layer.Move")) {
					animator.SetBool ("IsIdle", true);
					animator.SetBool ("IsMove", false);
					animator.SetBool ("IsJump", false);
					animator.SetBool ("IsFight", false);
				}
			}
		}
	}

	void On_JoystickMove(MovingJoystick move){
		if(move.joystickName==("Move_Turn_Joystick"))
		 {
			State ="move";
			if(!stepSound.isPlaying)
			{
				stepSound.Play();
			}
			if(animator)
			{

			    if(animator.GetCurrentAnimatorStateInfo(0).IsName("Base Layer.Idle")){
				   animator.SetBool("IsMove",true);
				   animator.SetBool("IsIdle",false);
			    }
            }
		 }
	}

	void OnCollisionEnter(Collision collision)
	{
		if(collision.gameObject.tag =="LaserSphere")
		{
			Destroy(gameObject);//使角色消失
			Application.LoadLevel (3);
			adMobUIManager.OnGameOver();//广告
		}
	}

	void OnTriggerEnter(Collider collision)
	{
		if(collision.tag =="LaserSphere")
		{
			// A laser touch empties the bar at once, whatever the health is.
			bloodGreen.pixelInset = new Rect(0,0,0,21);
			if(animator)
			{
				AnimatorStateInfo currentBaseState=animator.GetCurrentAnimatorStateInfo(0);
				//判断是否处于某个动画状态
				if(currentBaseState.IsName("Base Layer.Idle")||currentBaseState.IsName("Base Layer.Move")
					   ||currentBaseState.IsName("Base Layer.Fight")||currentBaseState.IsName("Base Layer.Jump")){
				   animator.SetBool("IsDead",true);
			    }
				if(!dieSound.isPlaying)
				{
					dieSound.Play();
				}
				StartCoroutine("WaitForSomeTimes");
			}
		}
		if(collision.tag =="attackCollider")
		{
			// Each attack costs 5, so 30 hits empty a full 150. A fall below y = -7 counts as
			// death only when a hit arrives.
			playHelth-=5;
			Debug.Log(playHelth);
			bloodGreen.pixelInset = new Rect (0, 0, playHelth,21);
			if (playHelth <= 0||transform.position.y<=-7) {
				if (animator) {
					AnimatorStateInfo currentBaseState = animator.GetCurrentAnimatorStateInfo (0);
					//判断是否处于某个动画状态
					if (currentBaseState.IsName ("Base Layer.Idle") || currentBaseState.IsName ("Base Layer.Move")
						|| currentBaseState.IsName ("Base Layer.Fight") || currentBaseState.IsName ("Base Layer.Jump")) {
						animator.SetBool ("IsDead", true);
					}
					if (!dieSound.isPlaying) {
						dieSound.Play ();
					}
					StartCoroutine ("WaitForSomeTimes");

				}
			}
		}
		if(collision.tag=="HealthUp")
		{
			// Adds 50, capped at maxHelth: 120 becomes 150 and 80 becomes 130.
			int hp = playHelth+50;
			if(hp>maxHelth){
				playHelth=maxHelth;
			}else{
				playHelth=hp;
			}
			bloodGreen.pixelInset = new Rect (0, 0, playHelth,21);
		}
	}

	IEnumerator WaitForSomeTimes()
	{
		// The delay lets the death animation play before level 3 loads.
		yield return new WaitForSeconds (1.3f);
		Application.LoadLevel (3);
		adMobUIManager.OnGameOver();//广告
	}

	void MoveUpdate()
	{
		if(characterController.isGrounded){
			// Zeroed on each grounded frame, so this path moves only vertically; the joystick
			// changes State and animations but not this vector.
			moveDirection = Vector3.zero;
			//跳
			if (Input.GetKey(KeyCode.Space)||isJump==true)
			{
				if(!jumpSound.isPlaying)
				{
					jumpSound.Play();
				}
				if(animator)
				{
					if(animator.GetCurrentAnimatorStateInfo(0).IsName("Base Layer.Idle")){
					   animator.SetBool("IsJump",true);
				   	   animator.SetBool("IsIdle",false);
					}
				}

				moveDirection.y = jumpSpeed;
			}
		}
		else{
			// Vertical speed drops by gravity per second; with jumpSpeed 8 and gravity 20 the rise
			// lasts about 0.4 seconds.
			moveDirection.y -= gravity * Time.deltaTime;
		}
		characterController.Move (moveDirection * Time.deltaTime);

	}

	void FightBeginMethod(string btnName)
	{
		if(btnName=="btnFight"){
			State="fight";
		}
		// Every button-down reaches this handler, so the branch also runs for other buttons while
		// State is still "fight"; a joystick move, a release of btnFight or a release of btnUp
		// changes State.
		if(State=="fight")
		{
			isFight=true;
			fightCollider.SetActive(true);
			if(animator&&isFight)
			{
				if(animator.GetCurrentAnimatorStateInfo(0).IsName("Base Layer.Idle")){
				   animator.SetBool("IsFight",true);
				   animator.SetBool("IsIdle",false);
			    }
				if(!hitSound.isPlaying)
				{
					hitSound.Play();
				}
			}
		}
	}

	void FightEndMethod(string btnName)
	{
		if(btnName=="btnFight"){
			isFight=false;
			fightCollider.SetActive(false);
			if(animator)
			{
				if(animator.GetCurrentAnimatorStateInfo(0).IsName("Base Layer.Fight")){
				   animator.SetBool("IsFight",false);
			       animator.SetBool("IsIdle",true);
			    }
			}
			State="idle";
			enemyController.isHit =false;
			if(hitSound.isPlaying)
			{
				hitSound.Stop();
			}
		}
	}
	
	void DownMethod(string btnName)
	{
		if(btnName=="btnUp"){
			// While btnUp is held, MoveUpdate starts a new jump each time the character is
			// grounded.
			isJump = true;
		}
	}

	void UpMethod(string btnName)
	{
		if(btnName=="btnUp") {
             State = "idle";
		     isJump = false;
			if(animator)
			{
				animator.SetBool("IsJump",false);
				animator.SetBool("IsIdle",true);
			}
		}
	}
}
