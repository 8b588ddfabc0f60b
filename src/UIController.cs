/*
 * A start menu drawn with immediate-mode GUI. It shows a centred title, a start button that
 * notifies the banner manager and loads scene index 1, and an exit button.
 */
using UnityEngine;

public class UIController : MonoBehaviour {
	public GUIStyle titleStyle;
	public GUIStyle startStyle;
	public GUIStyle exitStyle;
	public static GUIStyle textStyle;
	AdMobUIManager adMobUIManager;
	// Use this for initialization
	void Start () {
		// This needs a scene object named "AdMobUIManager" that carries that component. Init runs
		// before the banner is created.
		adMobUIManager = GameObject.Find("AdMobUIManager").GetComponent<AdMobUIManager>();
		adMobUIManager.Init();
		adMobUIManager.CreateSmallbanner();
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void OnGUI(){
		// The title is 250x60, centred horizontally and raised 120 above centre. The two 200x60
		// buttons are stacked 60 apart below it.
		GUI.Label(new Rect(Screen.width/2-250/2,Screen.height/2-60-60,250,60),string.Empty,titleStyle);
		if(GUI.Button(new Rect(Screen.width/2-100,Screen.height/2-60,200,60),string.Empty,startStyle)){
			adMobUIManager.OnGameOver();
			Application.LoadLevel(1);
		}
		if(GUI.Button(new Rect(Screen.width/2-100,Screen.height/2-60+60,200,60),string.Empty,exitStyle)){
			Application.Quit();
		}
	}

}
