// Plain stand-in for the ad plugin's manager: there is no ad network here, so each call prints
// the request it stands for, and no ad is shown.
using System;
using UnityEngine;

public class AdMobUIManager : MonoBehaviour {
	public void Init () {
		Console.WriteLine ("ad: init");
	}

	public void CreateSmallbanner () {
		Console.WriteLine ("ad: small banner requested, none shown");
	}

	public void CreateSmallbanner2 () {
		Console.WriteLine ("ad: second small banner requested, none shown");
	}

	public void OnGameOver () {
		Console.WriteLine ("ad: full-screen ad requested, none shown");
	}
}
