/*
 * Shows or hides one Zucks banner. A show request made before setStart is only stored, and
 * setStart applies it. After that, each setShow call is applied at once through ctrlShow.
 */
using UnityEngine;
using System;

/// <summary>
/// バナー1枠: Zucks のバナーで表示する
/// </summary>
public class AdsBanner : MonoBehaviour {

    [Serializable]
    public class AdsDataBanner {
        public float fSwitchTime;
        public int iRateNend;
        public int iRateZucks;
    }
    public AdsDataBanner C_AdsDataBanner;

    public ZucksAdNetworkBanner gcZucksBanner;

    /// <summary>
    /// 表示の要求 (広告の開始前は開始時に反映)
    /// </summary>
    private bool bShowReq;
    /// <summary>
    /// Stays false until setStart, so an earlier setShow only records bShowReq.
    /// </summary>
    private bool bStart;

    public void setShow(bool bShow) {
        bShowReq = bShow;
        if (bStart) {
            ctrlShow();
        }
    }

    /// <summary>
    /// 設定を読んだら開始
    /// </summary>
    public void setStart() {
        bStart = true;
        // The log prints the nend and Zucks rates, but only the Zucks banner is shown or hidden
        // here.
        Debug.Log("AdAwake " + name + " switchTime " + C_AdsDataBanner.fSwitchTime + " nend " + C_AdsDataBanner.iRateNend + " zucks " + C_AdsDataBanner.iRateZucks);
        ctrlShow();
    }

    private void ctrlShow() {
        if (bShowReq) {
            gcZucksBanner.Show();
        } else {
            gcZucksBanner.Hide();
        }
    }
}
