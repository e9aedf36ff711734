/*
 * Destroys the given object, then unloads assets no longer referenced.
 */
using UnityEngine;

public class Destory_Fade : MonoBehaviour {
	
	public void setDestory_Fade(GameObject goTarget) {
		Destroy(goTarget);
		goTarget = null;
		Resources.UnloadUnusedAssets();
	}
}
