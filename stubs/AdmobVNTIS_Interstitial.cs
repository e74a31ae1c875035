// Stand-in for the ad plug-in's interstitial: no ad service is reached; it only says that an ad shows.
using System;
using UnityEngine;

public class AdmobVNTIS_Interstitial : MonoBehaviour {
	public void showInterstitial() {
		Console.WriteLine("ad: interstitial shows");
	}
}
