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

    public void setShow(bool bShow) {
        if (bShow) {
            gcZucksBanner.Show();
        } else {
            gcZucksBanner.Hide();
        }
    }
}
