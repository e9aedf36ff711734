/*
 * Decides whether a request should bring up the Zucks interstitial. It uses three gates: a request
 * counter checked against the frequency, a minimum gap since the last show, and a caller-supplied
 * cap on total shows.
 */
using UnityEngine;
using System;

/// <summary>
/// インタースティシャル: 設定の頻度と間隔で Zucks のインタースティシャルを出す
/// </summary>
public class AdsInters : MonoBehaviour {

    [Serializable]
    public class AdsDataInters {
        public int iFrequency = 1;
        public float fInterval;
        public int iRateNend;
        public int iRateZucks;
        public int iRateIm;
    }
    public AdsDataInters C_AdsDataInters;

    public ZucksAdNetworkInterstitial gcZucksInters;

    /// <summary>
    /// 設定を読んだら開始
    /// </summary>
    public bool bStart;

    private int iRequestCount;
    private int iShowCount;
    /// <summary>
    /// -1 means never shown, so the first show skips the interval check.
    /// </summary>
    private float fLastShowTime = -1f;

    /// <summary>
    /// 要求の iFrequency 回に1回、前回から fInterval 秒たっていて、上限回数まで表示する
    /// </summary>
    public void setShow(bool bShow, int iMaxCount) {
        // A hide goes through even before bStart, and it is not counted as a request.
        if (!bShow) {
            gcZucksInters.HideInterstitial();
            return;
        }
        if (!bStart) {
            return;
        }
        // Only requests made after bStart with bShow true reach the counter.
        iRequestCount++;
        // With iFrequency 3, requests 3, 6 and 9 pass the first gate. Mathf.Max turns 0 or a
        // negative value into 1, which avoids a modulo by zero.
        if (iRequestCount % Mathf.Max(C_AdsDataInters.iFrequency, 1) != 0
            || (fLastShowTime >= 0f && Time.time - fLastShowTime < C_AdsDataInters.fInterval)
            || iShowCount >= iMaxCount) {
            return;
        }
        iShowCount++;
        fLastShowTime = Time.time;
        gcZucksInters.ShowInterstitial();
    }
}
