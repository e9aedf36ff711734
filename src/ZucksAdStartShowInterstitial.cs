/*
 * Keeps the interstitial across scene loads, polls InterstitialCallback on each GUI event, and
 * hides the interstitial when destroyed.
 */
using UnityEngine;

public class ZucksAdStartShowInterstitial : ZucksAdNetworkInterstitial {

	int callback_value;
	// Use this for initialization
	void Awake () {
		DontDestroyOnLoad(this);
	}
	
	void OnGUI () {
		callback_value = InterstitialCallback();
		if(callback_value >= 0) {
			switch(callback_value) {
			case 0 :
				break;
			case 1 :
				break;
			case 2:
				break;
			}
		}

	}

	void OnDestroy () {
		HideInterstitial();
	}
}
