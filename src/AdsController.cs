using UnityEngine;
using System.Collections;

/// <summary>
/// Scene controller for the score display, the win check and the pause menu; it also sets up the
/// AdMob banner when the scene starts.
/// </summary>
public class AdsController : MonoBehaviour {

	private bool isShowPause;
	public GUIStyle scoresStyle;
	public GUIStyle restartStyle;
	public GUIStyle returnStyle;
	public GUIStyle exitStyle;
	public AudioSource winSound;
	private GameObject[] laserBox;
	private GameObject zombies;
	private AdMobUIManager adMobUIManager;
	public GUIText scores;
	private string scoresStr;

	// Use this for initialization
	void Start () {
		isShowPause = false;
		laserBox = GameObject.FindGameObjectsWithTag ("laserBox");
		// Start throws if no object named "AdMobUIManager" exists in the scene, because
		// GetComponent is called on the result of Find.
		adMobUIManager = GameObject.Find ("AdMobUIManager").GetComponent<AdMobUIManager> ();//广告
		adMobUIManager.Init ();//广告
		adMobUIManager.CreateSmallbanner2 ();
	}
	/// <summary>
	/// The pause handler is removed in both OnDisable and OnDestroy, so no stale delegate stays on
	/// the static EasyButton event.
	/// </summary>
	void OnEnable()
	{
		EasyButton.On_ButtonDown += PauseMethod;
	}
	void OnDisable()
	{
		EasyButton.On_ButtonDown -= PauseMethod;
	}
	void OnDestroy()
	{
		EasyButton.On_ButtonDown -= PauseMethod;
	}

	// Update is called once per frame
	void Update () {
		scores.text = enemyController.scores + "/200";
		Debug.Log (enemyController.scores);
		// The win branch only runs when the label reads "200/200" and no "zombie_regular" object
		// is left; Update keeps calling it every frame after that, so StartCoroutine can be
		// entered more than once.
		if(scores.text == "200/200")
		{
			if(GameObject.Find("zombie_regular")==null)
			{
				if(!winSound.isPlaying)
				{
					winSound.Play();
				}
				StartCoroutine("WaitForSomeTimes2");
			}
		}
	}

	IEnumerator WaitForSomeTimes()
	{
		yield return new WaitForSeconds (2f);
		if(winSound.isPlaying)
		{
			winSound.Stop();
		}
	}

	/// <summary>
	/// After two seconds this stops the win sound, loads scene index 2 and then notifies the ad
	/// manager.
	/// </summary>
	IEnumerator WaitForSomeTimes2()
	{
		yield return new WaitForSeconds (2f);
		if(winSound.isPlaying)
		{
			winSound.Stop();
		}
		Application.LoadLevel (2);
		adMobUIManager.OnGameOver();//广告
	}

	void PauseMethod(string btnName)
	{
		if (btnName == "btnPause") {
			isShowPause=true;
			Time.timeScale = 0;
			adMobUIManager.OnGameOver();//广告
		}
	}

	void OnGUI()
	{
		if(isShowPause)
		{
			// The three 200x60 buttons are stacked down from 60 px above the screen's vertical
			// centre, one row each.
			if(GUI.Button(new Rect(Screen.width/2-200/2,Screen.height/2-60,200,60),string.Empty,restartStyle))
			{
				Time.timeScale = 1;
				Application.LoadLevel(0);
			}
			if(GUI.Button(new Rect(Screen.width/2-200/2,Screen.height/2-60+60,200,60),string.Empty,returnStyle))
			{
				isShowPause=false;
				Time.timeScale = 1;
			}
			if(GUI.Button(new Rect(Screen.width/2-200/2,Screen.height/2-60+60+60,200,60),string.Empty,exitStyle))
			{
				Application.Quit();
			}
		}
	}
}
