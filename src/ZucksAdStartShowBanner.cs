using UnityEngine;

/// <summary>
/// Shows the banner on start and hides it when the object is destroyed.
/// </summary>
public class ZucksAdStartShowBanner : ZucksAdNetworkBanner {

	// Use this for initialization
	void Start () {
		Show();
	}
	
	void OnDestroy () {
		Hide();
	}
} 
