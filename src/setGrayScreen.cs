/*
 * Turns on the UISprite of the object named grayscreen when called.
 */
using UnityEngine;

public class setGrayScreen : MonoBehaviour
{
	public void	destroyGrayScreenFunc()
	{
		GameObject.Find("grayscreen").GetComponent<UISprite>().enabled = true;
	}
}
