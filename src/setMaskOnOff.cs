/*
 * Looks up GameManager on SceneManager at Start, then deactivates its goAllNotActive object when
 * called.
 */
using UnityEngine;

public class setMaskOnOff : MonoBehaviour
{
	private	GameManager	GC_GameManager;

	void Start ()
	{
		GC_GameManager = GameObject.Find("SceneManager").GetComponent<GameManager>();
	}

	public void	setMaskOnOffFunc()
	{
		GC_GameManager.goAllNotActive.SetActive(false);
	}
}
