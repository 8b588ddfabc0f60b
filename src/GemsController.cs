/*
 * Opens a chest when a "Player"-tagged object touches it: plays "open", shows the "money" child
 * and turns on its MoneyController, then after one second hides the "chest_large_gold" child and
 * removes the Animation. Trigger contacts also add 100 to the static scores shared by every chest,
 * which each chest's Start resets to 0.
 */
using UnityEngine;
using System.Collections;

public class GemsController : MonoBehaviour {

	public static int scores;
	private Animation animation;
	private Transform moneyNum;
	private MoneyController moneyController;
	private bool isAnimation;
	private float lastFireTime;

	// Use this for initialization
	void Start () {
		scores = 0;
		animation=gameObject.GetComponent<Animation> ();
		moneyNum = transform.FindChild ("money");
		if(moneyNum!=null)
		{
			moneyNum.renderer.enabled = false;
			moneyController=moneyNum.GetComponent<MoneyController>();
		}
		isAnimation = true;
	}

	void OnCollisionEnter(Collision collision)
	{
		if(collision.gameObject.tag =="Player")
		{
			if(isAnimation){
				animation.Play("open");
			}
			if(moneyNum!=null)
			{
				moneyNum.renderer.enabled = true;
				moneyController.enabled = true;
			}
			StartCoroutine("WaitForSomeTimes");
		}
	}

	void OnTriggerEnter(Collider collision)
	{
		if(collision.tag =="Player")
		{
			// Real time ignores Time.timeScale, and lastFireTime starts at 0, so no points come in
			// the first two seconds after startup; contacts at 3.0 s and 4.5 s score once, and a
			// third at 5.1 s scores again.
			if(isAnimation &&Time.realtimeSinceStartup-lastFireTime>2){
				animation.Play("open");
				scores+=100;
				lastFireTime=Time.realtimeSinceStartup;
			}
			if(moneyNum!=null)
			{
				moneyNum.renderer.enabled = true;
				moneyController.enabled = true;
			}
			StartCoroutine("WaitForSomeTimes");
		}
	}

	/// <summary>
	/// Clearing isAnimation here stops later contacts from playing "open" or adding to scores.
	/// </summary>
	IEnumerator WaitForSomeTimes()
	{
		yield return new WaitForSeconds (1);
		transform.FindChild ("chest_large_gold").renderer.enabled = false;
		Destroy (animation);
		isAnimation =false;
	}
}
