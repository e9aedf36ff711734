/*
 * Flickers the TVOn sprite between two frames every 0.05 seconds. Start arms the first call with
 * Invoke, and TVsunaarasi swaps the sprite, flips bf02_03ON and schedules itself again while
 * bTvSuna stays true.
 */
using UnityEngine;

/// <summary>
/// TV砂嵐アニメ
/// </summary>
public class TVSuna : MonoBehaviour {

    /// <summary>
    /// 砂嵐制御
    /// </summary>
    bool bf02_03ON;

    /// <summary>
    /// テレビ砂嵐
    /// </summary>
    public bool bTvSuna;

    /// <summary>
    /// 初期化
    /// </summary>
    void Start () {
        bf02_03ON = true;
        bTvSuna = true;
        Invoke("TVsunaarasi", 0.05f);
	}

    /// <summary>
    /// 砂嵐アニメ
    /// </summary>
    public void TVsunaarasi() {
        if (bf02_03ON) {
            GameObject.Find("TVOn").GetComponent<UISprite>().spriteName = "bg02_4";
            bf02_03ON = false;
        } else {
            GameObject.Find("TVOn").GetComponent<UISprite>().spriteName = "bg02_3";
            bf02_03ON = true;
        }
        // Clearing bTvSuna ends the loop after the tick that is already scheduled.
        if (bTvSuna) {
            Invoke("TVsunaarasi", 0.05f);
        }
    }
}
