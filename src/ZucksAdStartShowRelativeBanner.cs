/*
 * Survives scene loads and hides its banner when destroyed.
 */
using UnityEngine;

public class ZucksAdStartShowRelativeBanner : ZucksAdNetworkBanner {

	// Use this for initialization
	void Awake () {
		DontDestroyOnLoad(this);
	}
	void Start () {
	}

	void OnDestroy () {
		Hide();
	}
} 
