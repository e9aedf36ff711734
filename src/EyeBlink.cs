/*
 * Replays its sprite animation from the first frame, then re-invokes itself after a random 1 to 5
 * second delay, repeating while the component lives.
 */
using UnityEngine;

public class EyeBlink : MonoBehaviour {
	
	private UISpriteAnimation uisaObj;
	
	// Use this for initialization
	void Awake() {
		uisaObj = gameObject.GetComponent<UISpriteAnimation>();
	}
	
	void Start () {
		blinkEye();
	}
	
	public void blinkEye() {
		uisaObj.enabled = true;
		uisaObj.ResetToBeginning();
		uisaObj.Play();
		float fInterval = UnityEngine.Random.Range(1.0f, 5.0f);
		Invoke("blinkEye", fInterval);
	}
	
}
