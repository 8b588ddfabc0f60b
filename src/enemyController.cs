/*
 * Monster behaviour driven by a string state: patrol, move, attack or die. Gravity is applied
 * while the monster is airborne. Once grounded, each frame runs death handling, patrol or walk,
 * and then the chase decision, in that order. The state set by MoveAtPlayer carries into the next
 * frame's PatrolArea, which performs the walk. A health bar appears over the monster once it has
 * started chasing.
 */
using UnityEngine;
using System.Collections;

public class enemyController : MonoBehaviour {

	private CharacterController characterController;
	public static float playLife;
	Vector3 velocity = Vector3.zero;
	private GameObject player;
	private string state;
	public int health;
	private float num;
	/// <summary>
	/// scores and isHit are static, so they are shared by every enemy and read by NPC. Each enemy's
	/// Start resets them.
	/// </summary>
	public static int scores;
	private float lastThinkTime;
	private Vector3 targetPosition;
	//怪物音效
	public AudioSource zombieAttack;
	public AudioSource zombieMove;
	public AudioSource zombieDie;
	//怪物对象
	private GameObject obj;
	public static bool isHit;
	//怪物攻击碰撞对象
	private GameObject attackCollider;
	
	//怪物的血值
	private int lifeValue;
	
	private Camera camera;// 主摄像机
	private float npcHeight; // 玩家模型的高度
	private int HP = 100; // 血的数值
	public Texture2D blood_red; // 前面的血图片
	public Texture2D blood_black; // 后面的血图片
	
	private bool isShowBloodBar;//是否显示血条

	void OnGUI(){
		if(isShowBloodBar){
			Vector3 worldPosition = new Vector3(transform.position.x,transform.position.y + npcHeight,transform.position.z);
			Vector2 position = camera.WorldToScreenPoint(worldPosition); // 转换成屏幕坐标
			position= new Vector2(position.x,Screen.height - position.y);
			Vector2 bloodSize = GUI.skin.label.CalcSize(new GUIContent(blood_red));
			// lifeValue counts hits, and each hit removes 5% of the bar. After 4 hits the fill is
			// width*80/100.
			int blood_x = blood_red.width*(HP-lifeValue*5)/100;
			GUI.DrawTexture (new Rect(position.x - bloodSize.x/2+20,position.y-bloodSize.y-30, bloodSize.x -30, bloodSize.y - 5), blood_black); // 先把后面的块显示出来
			GUI.DrawTexture (new Rect(position.x - bloodSize.x/2+20,position.y - bloodSize.y - 30, blood_x -30, bloodSize.y - 5), blood_red);
		}
	}

	// Use this for initialization
	void Start () {
		characterController = GetComponent<CharacterController>();
		player = GameObject.Find("fighter char");
		state = "idle";
		health = 200;
		lifeValue = 0;
		scores = 0;
		obj = transform.GetChild(0).gameObject;
		attackCollider = transform.GetChild(2).gameObject;
		attackCollider.SetActive(false);
		isHit = false;
		
		camera = Camera.main;
		float length = collider.bounds.size.y;
		float yScale = transform.localScale.y;
		npcHeight = length*yScale;

		isShowBloodBar = false;//默认不显示血条
	}
	
	// Update is called once per frame
	void Update () {
		// Velocity gains 10 units/s² downward while airborne, and it is reset on landing.
		if(characterController.isGrounded == false){
			characterController.Move(velocity * Time.deltaTime);
 			velocity.y -= Time.deltaTime * 10.0f;
		}
		if(characterController.isGrounded){
			velocity.y = 0;
			DestroyMonster();
			PatrolArea();
			MoveAtPlayer();
		}
	}

	//销毁怪物
	void DestroyMonster(){
		// Health starts at 200, and each trigger hit removes 20, so ten hits bring it to zero.
		if(health <= 0){//当怪物血值小于0时，怪物为死亡状态
			state = "die";
			isHit = false;
		}

		if(state == "die"){//当怪物为死亡状态时，摧毁怪物
			if(obj != null){
				obj.animation.Play("die");
				//播放怪物死亡音效
				if(!zombieDie.isPlaying){
					zombieDie.Play ();
				}
				Destroy(gameObject,1.5f);
			}
		}
	}
	IEnumerator WaitSomeTime(){
		yield return new WaitForSeconds(obj.animation["die"].length);
		Destroy(gameObject);
		scores++;
	}
	//碰撞监听（怪物碰撞监听）
	void OnCollisionEnter(Collision other){
		if(other.gameObject.tag == "fightCollider"){
			//当碰撞碰到攻击怪物的碰撞器时，怪物死亡
			Destroy(gameObject);
			//播放怪物被击中动画
			obj.animation.Play("hit");
			isHit = true;
			health -= 20;
			scores+= 20;
		}
	}

	void OnTriggerEnter(Collider collision){
		if(collision.tag == "fightCollider"){
			// Hits landing after death are ignored.
			if(state != "die"){//当怪物不处于死亡状态
				lifeValue++;
				health -= 20;//减少怪物血值
				obj.animation.Play("hit");
				isHit = true;
				scores++;
			}
		}
	}

	//巡逻区域
	void PatrolArea(){
		if(player != null && Vector3.Distance(gameObject.transform.position,player.transform.position) > 3){
			state = "patrol";
		}
		
		if(state == "patrol"){
			// Every three real-time seconds this picks 0 or 1, since the integer Range excludes
			// its upper bound, and plays idle or attack1 to match.
			if(Time.realtimeSinceStartup - lastThinkTime >= 3){
				int x = Random.Range(0,2);
				if(x == 0){
					obj.animation.Play("idle");
					//播放怪物待机动画
				}else if(x == 1){
					//播放怪物攻击动画
					obj.animation.Play ("attack1");
				}
				lastThinkTime = Time.realtimeSinceStartup;
			}
		}
		if(state == "move"){
			//播放怪物行走音效
			if(!zombieMove.isPlaying){
				zombieMove.Play();
			}

			obj.animation.Play("walk1");
			// Each frame's step toward the player is capped at 0.05 units, so the speed depends on
			// frame rate. LookAt at the monster's own height keeps it upright.
			Vector3 velc = Vector3.ClampMagnitude(player.transform.position-transform.position,0.05f);
			characterController = GetComponent<CharacterController>();
			transform.LookAt(new Vector3(player.transform.position.x,transform.position.y,player.transform.position.z));
			characterController.Move(velc);

			// Nothing here hides the bar again.
			isShowBloodBar = true;//怪物出现，显示血条
		}
	}


	//攻击玩家方法
	void AttackToPlayer(){
		// Attacking needs the player within 1 unit and the shared isHit flag clear.
		if(Vector3.Distance(gameObject.transform.position,player.transform.position) < 1 && !isHit){
			state = "attack";
		}
		
		if(state == "attack" ){
			if(!zombieAttack.isPlaying){
				zombieAttack.Play();
				zombieMove.Stop();
			}
			obj.animation.Play("attack1");
			//开启攻击事件碰撞体
			attackCollider.SetActive(true);
			// The attack collider is active only briefly; the coroutine switches it off after 0.4
			// seconds.
			StartCoroutine("WaitFormSomeTimes");
		}
	}


	IEnumerator WaitFormSomeTimes(){
		yield return new WaitForSeconds(0.4f);
		//怪物攻击动画完成后，攻击碰撞体失效
		attackCollider.SetActive(false);
	}
	

	//追击玩家方法
	void MoveAtPlayer(){
		if(state != "die"){//当怪物不处于死亡状态
			if(player != null){
				var distance = Vector3.Distance(gameObject.transform.position,player.transform.position);
				// At exactly 3 units neither branch runs, so the state stays as it was.
				if(distance < 3 && !isHit){
					state = "move";
					RotateTo();
					AttackToPlayer();
				}else if(distance > 3){
					state = "patrol";
				}
			}else{
				state = "patrol";
			}
		}
	}

	/// <summary>
	/// Turns the yaw toward the player by at most 60 degrees per second, the same way as in
	/// MoneyController.
	/// </summary>
	void RotateTo(){
		//暂存保留老方向
		Vector3 oldEulerAngles = transform.eulerAngles;
		transform.LookAt(player.transform);//转向目标
		//暂存目标方向
		float newY = transform.eulerAngles.y;

		//计算移动角度并且朝目标移动，这里的range表示两次方向改变之间的差值角度
		float range = 60f * Time.deltaTime;

		//通过插值的方法求得新y轴方向角度
		float y = Mathf.MoveTowardsAngle(oldEulerAngles.y,newY,range);
		//更改为新方向
		transform.eulerAngles = new Vector3(0,y,0);

	}

}
