/*
 * Draws a red-over-black health bar just above this object in screen space. The fill comes from
 * the shared enemyController.scores rather than the local HP alone. The mouse callbacks only write
 * log messages.
 */
using UnityEngine;

public class NPC : MonoBehaviour {
	private Camera camera;// 主摄像机
	private float npcHeight; // 玩家模型的高度
	private int HP = 100; // 血的数值
	public Texture2D blood_red; // 前面的血图片
	public Texture2D blood_black; // 后面的血图片
	
	void Start () {
		camera = Camera.main;
		float length = collider.bounds.size.y;
		float yScale = transform.localScale.y;
		// This is the height offset above the pivot where the bar is anchored. It is the
		// collider's world height multiplied by the local y scale.
		npcHeight = length*yScale;
	}
	
	void Update () {
	
	}
	
	void OnGUI(){
		Vector3 worldPosition = new Vector3(transform.position.x,transform.position.y + npcHeight,transform.position.z);
		Vector2 position = camera.WorldToScreenPoint(worldPosition); // 转换成屏幕坐标
		// WorldToScreenPoint puts the origin at the bottom-left, while GUI puts it at the
		// top-left, so y is flipped.
		position= new Vector2(position.x,Screen.height - position.y);
		Vector2 bloodSize = GUI.skin.label.CalcSize(new GUIContent(blood_red));
		// Integer math, where each score point removes a tenth of the width. With a 100-pixel
		// texture and scores 3, this gives 100*(100-30)/100 = 70.
		int blood_x = blood_red.width*(HP-enemyController.scores*10)/100;
		// The black background is drawn first so the red fill overlays it.
		GUI.DrawTexture (new Rect(position.x - bloodSize.x/2+20,position.y-bloodSize.y-30, bloodSize.x -30, bloodSize.y - 5), blood_black); // 先把后面的块显示出来
		GUI.DrawTexture (new Rect(position.x - bloodSize.x/2+20,position.y - bloodSize.y - 30, blood_x -30, bloodSize.y - 5), blood_red);
	}
	
	void OnMouseDrag() {
         Debug.Log("鼠标拖动该模型区域时");
     }
 
     void OnMouseUp() {
         Debug.Log("鼠标抬起时");
     }
 
     void OnMouseEnter() {
         Debug.Log("鼠标进入该对象区域时");
     }
 
     void OnMouseExit() {
         Debug.Log("鼠标离开该模型区域时");
     }
 
     void OnMouseOver() {
         Debug.Log("鼠标停留在该对象区域时");
     }
}
