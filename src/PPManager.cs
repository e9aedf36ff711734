/*
 * Keeps one persistent instance that mirrors three integer PlayerPrefs keys in public fields.
 * getPP reads a key and setPP writes and saves it, and both route through setValue so the field
 * matches what was read or stored. On first run it also seeds the 6-character hidden-item string
 * that AppManager and StgBase update.
 */
using UnityEngine;

/// <summary>
/// PlayerPrefs マネージャ: 進行状況を読み書きする
/// </summary>
public class PPManager : MonoBehaviour {

    private static PPManager PPManagerInstance = null;

    public static PPManager instance {
        get { return PPManagerInstance; }
    }

    /// <summary>
    /// クリアしたステージ数 (ClearStgNum)
    /// </summary>
    public int iClearStgNum;

    /// <summary>
    /// トゥルーエンド到達 (ClearFlg)
    /// </summary>
    public int iClearFlg;

    /// <summary>
    /// レビュー済み (ReviewFlg)
    /// </summary>
    public int iReviewFlg;

    void Awake() {
        if (PPManagerInstance != null) {
            Destroy(gameObject);
            return;
        }
        DontDestroyOnLoad(gameObject);
        PPManagerInstance = this;

        // Loads the three mirrored fields once when the game starts.
        getPP("ClearStgNum");
        getPP("ClearFlg");
        getPP("ReviewFlg");
        // 隠しアイテムは6桁の'0'/'1'
        if (!PlayerPrefs.HasKey("ItemGeted")) {
            PlayerPrefs.SetString("ItemGeted", "000000");
            PlayerPrefs.Save();
        }
    }

    /// <summary>
    /// 読み直す
    /// </summary>
    public int getPP(string strKey) {
        // A key that was never saved reads as 0.
        int iValue = PlayerPrefs.GetInt(strKey, 0);
        setValue(strKey, iValue);
        return iValue;
    }

    /// <summary>
    /// 保存する
    /// </summary>
    public void setPP(string strKey, int iValue) {
        // Saves immediately, so the value persists even if the app is killed right after.
        PlayerPrefs.SetInt(strKey, iValue);
        PlayerPrefs.Save();
        setValue(strKey, iValue);
    }

    private void setValue(string strKey, int iValue) {
        // Keys other than these three are still read or written in PlayerPrefs, but no field
        // mirrors them.
        switch (strKey) {
        case "ClearStgNum":
            iClearStgNum = iValue;
            break;
        case "ClearFlg":
            iClearFlg = iValue;
            break;
        case "ReviewFlg":
            iReviewFlg = iValue;
            break;
        }
    }
}
