// Stand-in for the Zucks ad SDK's banner and interstitial bases (not the SDK): they show nothing, keep
// their shown/hidden state and report back as the SDK would.
using UnityEngine;

[StandIn]
public class ZucksAdNetworkBanner : MonoBehaviour {
    public bool bShown;
    public void Show() { bShown = true; Debug.Log("ad: banner " + name + " shown"); }
    public void Hide() { bShown = false; Debug.Log("ad: banner " + name + " hidden"); }
}

[StandIn]
public class ZucksAdNetworkInterstitial : MonoBehaviour {
    public bool bShown;
    int iCallback = -1;
    public void ShowInterstitial() { bShown = true; iCallback = 0; Debug.Log("ad: interstitial shown"); }
    public void HideInterstitial() { bShown = false; }
    // the event since the last poll: 0 shown, 1 closed, 2 failed; -1 none
    public int InterstitialCallback() {
        int i = iCallback;
        iCallback = -1;
        return i;
    }
}
