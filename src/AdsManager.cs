/*
 * Keeps one persistent instance that starts the ad-settings download, and after the download,
 * successful or not, it starts the banners and the interstitial through AdAwake. Scenes call it
 * for banners by 1-based number, interstitials with a display cap, rewarded video by zone number,
 * and the WebView wall. A finished video reports its zone to the VideoReward component on the same
 * object.
 */
using UnityEngine;
using System;

/// <summary>
/// 広告マネージャ: 設定の取得、バナー、インタースティシャル、動画、ウォール
/// </summary>
public class AdsManager : MonoBehaviour {

    private static AdsManager AdsManagerInstance = null;

    public static AdsManager instance {
        get { return AdsManagerInstance; }
    }

    /// <summary>
    /// 広告設定サーバ (URL+Ver がバージョン、URL+Setting が設定JSON)
    /// </summary>
    [Serializable]
    public class AdsWWWInfo {
        public string URL;
        public string Ver;
        public string Setting;
        public bool bModeDev;
        public float fTimeOut = 10f;
    }
    public AdsWWWInfo C_AdsWWWInfo;

    /// <summary>
    /// 端末情報 (UIのpxからネイティブのpxへ)
    /// </summary>
    [Serializable]
    public class AdsDeviceInfo {
        public float fWDIP = 1f;
        public float fRatioCalc = 1f;
    }
    public AdsDeviceInfo C_AdsDeviceInfo;

    /// <summary>
    /// バナー (番号は1から)
    /// </summary>
    [Serializable]
    public class AdsBannerInfo {
        public AdsBanner gcAdsBanner;
    }
    public int iBannerNumInspector;
    public AdsBannerInfo[] CArr_AdsBanner;

    /// <summary>
    /// インタースティシャル
    /// </summary>
    [Serializable]
    public class AdsIntersInfo {
        public AdsInters gcAdsInters;
    }
    public AdsIntersInfo C_AdsInters;

    /// <summary>
    /// 動画のゾーン (1:ゲーム 2:ギャラリー)
    /// </summary>
    private string[] strArrVideoZone = { "", "game", "gallary" };

    void Awake() {
        // A second copy, for example one in a scene that is loaded again, destroys itself so the
        // static instance stays the first one.
        if (AdsManagerInstance != null) {
            Destroy(gameObject);
            return;
        }
        DontDestroyOnLoad(gameObject);
        AdsManagerInstance = this;
    }

    void Start() {
        // Only the kept instance starts the download, so a duplicate marked for destruction in
        // Awake does not start a second one.
        if (this == AdsManagerInstance) {
            GetComponent<AdsWWW>().WWWConnectStart();
        }
    }

    /// <summary>
    /// 設定の取得後 (失敗しても) 広告を開始する
    /// </summary>
    public void AdAwake() {
        // Starts the first iBannerNumInspector entries, so CArr_AdsBanner must have at least that
        // many.
        for (int i = 0; i < iBannerNumInspector; i++) {
            CArr_AdsBanner[i].gcAdsBanner.setStart();
        }
        // From here on, AdsInters.setShow counts and shows requests.
        C_AdsInters.gcAdsInters.bStart = true;
    }

    /// <summary>
    /// バナー表示・非表示
    /// </summary>
    public void ctrlShowBanner(int iBannerNo, bool bShow) {
        // Banner numbers are 1-based: banner 1 is element 0.
        CArr_AdsBanner[iBannerNo - 1].gcAdsBanner.setShow(bShow);
    }

    /// <summary>
    /// インタースティシャル (bShow:表示要求 iMaxCount:表示回数の上限)
    /// </summary>
    public void ctrlShowInters(bool bShow, int iMaxCount) {
        C_AdsInters.gcAdsInters.setShow(bShow, iMaxCount);
    }

    /// <summary>
    /// 動画が見られるか
    /// </summary>
    public bool chkShowVideo() {
        return VideoAdNetwork.isReady();
    }

    /// <summary>
    /// 動画再生 (見終わったらゾーン名で報酬)
    /// </summary>
    public void ctrlShowVideo(int iZone) {
        // Zone 1 maps to "game" and zone 2 to "gallary". A value above 2 is out of the array's
        // range.
        string strZone = strArrVideoZone[iZone];
        // The callback receives the zone name that finished, and VideoReward uses it to decide the
        // reward.
        VideoAdNetwork.Show(strZone, (string strFinishedZone) => {
            GetComponent<VideoReward>().setVideoRewardUnity(strFinishedZone);
        });
    }

    /// <summary>
    /// 広告ウォール (WebView) 表示
    /// </summary>
    public void ctrlShowWall() {
        WebViewManager.instance.setShow();
    }
}
