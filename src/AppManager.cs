/*
 * Keeps one persistent instance that carries values across scenes: the scene to load after Load,
 * the stage being played, the after-story number and the gallery slot a video unlocks. Every
 * transition can go through the Load scene. OnLevelWasLoaded sees Load, frees unused assets and
 * then loads strLoadScene, so callers set strLoadScene first and then move to Load.
 */
using UnityEngine;

/// <summary>
/// アプリマネージャ: シーンをまたいで値を持ち、シーン遷移を行う
/// </summary>
public class AppManager : MonoBehaviour {

    private static AppManager AppManagerInstance = null;

    public static AppManager instance {
        get { return AppManagerInstance; }
    }

    /// <summary>
    /// Load シーンの次に読むシーン
    /// </summary>
    public string strLoadScene = "Title";

    /// <summary>
    /// 挑戦中のステージ番号
    /// </summary>
    public int iChallengeStgNum;

    /// <summary>
    /// アフターストーリー番号
    /// </summary>
    public int iAfterStory;

    /// <summary>
    /// 動画広告で開けるギャラリーのスロット番号 (1～6)
    /// </summary>
    public int iHintItemNo;

    void Awake() {
        // 二つ目は自分を消す
        if (AppManagerInstance != null) {
            Destroy(gameObject);
            return;
        }
        DontDestroyOnLoad(gameObject);
        AppManagerInstance = this;
    }

    /// <summary>
    /// シーン遷移
    /// </summary>
    public void setMoveScene(string strSceneName) {
        // Loads the scene directly by name. Going through "Load" adds the asset unload and the
        // jump to strLoadScene.
        Application.LoadLevel(strSceneName);
    }

    /// <summary>
    /// Load シーンが読まれたら strLoadScene へ進む
    /// </summary>
    void OnLevelWasLoaded(int iLevel) {
        // Only the kept instance reacts, and only when the Load scene arrives. Every other scene
        // is left alone.
        if (this != AppManagerInstance || Application.loadedLevelName != "Load") {
            return;
        }
        Resources.UnloadUnusedAssets();
        Application.LoadLevel(strLoadScene);
    }

    /// <summary>
    /// 動画広告を見終わった: ヒントのスロットを開けてギャラリーを読み直す
    /// </summary>
    public void finishedMovieAD() {
        // PadRight makes sure there are at least 6 characters even if the stored string is
        // shorter.
        string strItemGeted = PlayerPrefs.GetString("ItemGeted", "000000").PadRight(6, '0');
        // iHintItemNo is 1-based. For slot 3, "000000" becomes "00" + "1" + "000" = "001000". A
        // value outside 1 to 6 is out of the string's range.
        strItemGeted = strItemGeted.Substring(0, iHintItemNo - 1) + "1" + strItemGeted.Substring(iHintItemNo);
        PlayerPrefs.SetString("ItemGeted", strItemGeted);
        PlayerPrefs.Save();

        // strLoadScene is set before loading Load, so Load moves on to Gallary.
        strLoadScene = "Gallary";
        setMoveScene("Load");
    }
}
