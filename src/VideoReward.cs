/*
 * Hands out the reward after a video ad: "gallary" goes to AppManager.finishedMovieAD, while
 * "game", null or any other name goes to the in-game reward.
 */
using UnityEngine;

public class VideoReward : MonoBehaviour {

	public void setVideoRewardUnity(string strUseZoneName = null) {
		Debug.Log("strUseZoneName => " + strUseZoneName);

		switch(strUseZoneName) {
		case "game" :
			setVideoReward();
			break;
		case "gallary" :
			setVideoRewardGallary();
			break;
		default:
			setVideoReward();
			break;
		}
	}

	public void setVideoReward() {
		// Looks the popup up by its clone name, so only an instantiated UnityAdsPopUp is found.
		GameObject.Find("UnityAdsPopUp(Clone)").GetComponent<UISprite>().spriteName = "play_CM2";
		GameObject.Find("UnityAdsPopUp(Clone)").transform.FindChild("yes").gameObject.SetActive(false);
		GameObject.FindWithTag("PowerExp").GetComponent<UISprite>().fillAmount += 0.3f;
	}

	public void setVideoRewardGallary() {
		AppManager.instance.finishedMovieAD();
	}
}
