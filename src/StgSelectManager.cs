/*
 * Drives the stage-select screen. Start shows goAllNonActive, clears sound effects, registers the
 * two button sounds and calls setStgSelect, which lifts the lock sprites on the stages already
 * opened. The handlers nextScene and startStg play a sound and start scFadeIn by name. After the
 * fade, scFadeIn stores the target scene in AppManager and requests the Load scene. bBtnActFlg and
 * the btnActOn coroutine let setStgSelect do its work at most once per fBtnWait seconds.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// ステージ選択画面制御クラス
/// </summary>
public class StgSelectManager : MonoBehaviour {

    /// <summary>
    /// Each stage button needs a child named Lock plus its stage number (Lock1 under goStg1Btn, and
    /// so on), because setStgSelect finds it by that name.
    /// </summary>
    public GameObject goStg1Btn;
    public GameObject goStg2Btn;
    public GameObject goStg3Btn;
    public GameObject goStg4Btn;
    public GameObject goStg5Btn;
    public GameObject goStg6Btn;
    public GameObject goStg7Btn;

    [SerializeField]
    private GameObject goAllNonActive;
    [SerializeField]
    private GameObject goWhiteFadeInOut;
    [SerializeField]
    private GameObject goFadeIn;

    /// <summary>
    /// ブロードキャスト制御
    /// </summary>
    public BtnMng bNextBtnBtm;

    /// <summary>
    /// ボタンが活性化しているかのフラグ
    /// </summary>
    bool bBtnActFlg = true;

    /// <summary>
    /// 画面初期化
    /// </summary>
    private void Awake() {
    }

    /// <summary>
    /// 画面初期化
    /// </summary>
    void Start() {
        goAllNonActive.SetActive(true);
        // _Play looks clips up by the names given to _SetData here, so "start_button" and "button"
        // must match the calls in startStg and nextScene.
        AudioManager.instance._Destroy(enumSoundType.SE, true);
        AudioManager.instance._SetData("start_button", enumSoundType.SE, false, 1.0f, false);
        AudioManager.instance._SetData("button", enumSoundType.SE, false, 1.0f, false);
        setStgSelect();
    }

    public void touchAvailable() {
        goAllNonActive.SetActive(false);
    }

    /// <summary>
    /// シーン遷移制御
    /// <param name="strArry">[0]遷移先シーン名</param>
    /// </summary>
    public void nextScene(string[] strArry) {
        AudioManager.instance._Play("button");
        // The coroutine is started by its method name, so renaming scFadeIn breaks this call
        // without a compile error; the scene name goes in as its single argument.
        StartCoroutine("scFadeIn", strArry[0]);
    }

    /// <summary>
    /// ゲームを開始する
    /// <param name="strArry">[0]ステージ番号</param>
    /// </summary>
    public void startStg(string[] strArry) {
        AudioManager.instance._Play("start_button");
        // int.Parse throws on a non-numeric argument, so the button's first parameter must be a
        // plain stage number.
        AppManager.instance.iChallengeStgNum = int.Parse(strArry[0]);
        // Stage 1 goes through the OP scene first; every other stage number loads Game directly.
        if (AppManager.instance.iChallengeStgNum == 1) {
                StartCoroutine("scFadeIn", "OP");
        } else {
            StartCoroutine("scFadeIn", "Game");
        }
    }
    /// <summary>
    /// 白フェードイン・アウト 
    /// </summary>
    private void whiteFadeInOut() {
        goAllNonActive.SetActive(true);
        // ResetToBeginning rewinds the tween, so enabling it replays the fade from the start
        // instead of staying at its end.
        goWhiteFadeInOut.GetComponent<TweenAlpha>().ResetToBeginning();
        goWhiteFadeInOut.GetComponent<TweenAlpha>().enabled = true;
        StartCoroutine("scWhiteFadeInOut");
    }

    /// <summary>
    /// 白フェードイン・アウト
    /// </summary>
    private IEnumerator scWhiteFadeInOut() {
        goWhiteFadeInOut.SetActive(true);

        yield return new WaitForSeconds(1.5f);
        goAllNonActive.SetActive(false);
    }
    /// <summary>
    /// 遷移コルーチン
    /// </summary>
    private IEnumerator scFadeIn(string nextSceneName) {
        goFadeIn.SetActive(true);


        yield return new WaitForSeconds(2.0f);

        //遷移先のシーンへ
                AppManager.instance.strLoadScene = nextSceneName;
                // The real target is only stored in strLoadScene, and the Load scene is requested
                // instead of the target itself.
                AppManager.instance.setMoveScene("Load");
    }

    /// <summary>
    /// ステージ選択画面表示
    /// </summary>
    public void setStgSelect() {

        // This hides the blocker that Start showed a moment earlier, so the screen takes taps as
        // soon as setup ends.
        goAllNonActive.SetActive(false);

        // The flag drops to false here and btnActOn restores it after fBtnWait (0.21 s), so repeat
        // calls inside that window change nothing.
        if (bBtnActFlg) {
            bBtnActFlg = false;
            StartCoroutine("btnActOn");

            // The case is the cleared-stage count plus one, and case k hides Lock1 through Lockk.
            // With iClearStgNum at 2 the value is 3, so stages 1 to 3 show unlocked. Values
            // outside 1 to 7 fall to default and hide no lock.
            switch (PPManager.instance.iClearStgNum + 1) {
                case 1:
                    goStg1Btn.transform.FindChild("Lock1").gameObject.GetComponent<UISprite>().enabled = false;
                    break;
                case 2: 
                    goStg1Btn.transform.FindChild("Lock1").gameObject.GetComponent<UISprite>().enabled = false;
                    goStg2Btn.transform.FindChild("Lock2").gameObject.GetComponent<UISprite>().enabled = false;
                    break;
                case 3:
                    goStg1Btn.transform.FindChild("Lock1").gameObject.GetComponent<UISprite>().enabled = false;
                    goStg2Btn.transform.FindChild("Lock2").gameObject.GetComponent<UISprite>().enabled = false;
                    goStg3Btn.transform.FindChild("Lock3").gameObject.GetComponent<UISprite>().enabled = false;
                    break;
                case 4:
                    goStg1Btn.transform.FindChild("Lock1").gameObject.GetComponent<UISprite>().enabled = false;
                    goStg2Btn.transform.FindChild("Lock2").gameObject.GetComponent<UISprite>().enabled = false;
                    goStg3Btn.transform.FindChild("Lock3").gameObject.GetComponent<UISprite>().enabled = false;
                    goStg4Btn.transform.FindChild("Lock4").gameObject.GetComponent<UISprite>().enabled = false;
                    break;
                case 5:
                    goStg1Btn.transform.FindChild("Lock1").gameObject.GetComponent<UISprite>().enabled = false;
                    goStg2Btn.transform.FindChild("Lock2").gameObject.GetComponent<UISprite>().enabled = false;
                    goStg3Btn.transform.FindChild("Lock3").gameObject.GetComponent<UISprite>().enabled = false;
                    goStg4Btn.transform.FindChild("Lock4").gameObject.GetComponent<UISprite>().enabled = false;
                    goStg5Btn.transform.FindChild("Lock5").gameObject.GetComponent<UISprite>().enabled = false;
                    break;
                case 6:
                    goStg1Btn.transform.FindChild("Lock1").gameObject.GetComponent<UISprite>().enabled = false;
                    goStg2Btn.transform.FindChild("Lock2").gameObject.GetComponent<UISprite>().enabled = false;
                    goStg3Btn.transform.FindChild("Lock3").gameObject.GetComponent<UISprite>().enabled = false;
                    goStg4Btn.transform.FindChild("Lock4").gameObject.GetComponent<UISprite>().enabled = false;
                    goStg5Btn.transform.FindChild("Lock5").gameObject.GetComponent<UISprite>().enabled = false;
                    goStg6Btn.transform.FindChild("Lock6").gameObject.GetComponent<UISprite>().enabled = false;
                    break;
                case 7:
                    goStg1Btn.transform.FindChild("Lock1").gameObject.GetComponent<UISprite>().enabled = false;
                    goStg2Btn.transform.FindChild("Lock2").gameObject.GetComponent<UISprite>().enabled = false;
                    goStg3Btn.transform.FindChild("Lock3").gameObject.GetComponent<UISprite>().enabled = false;
                    goStg4Btn.transform.FindChild("Lock4").gameObject.GetComponent<UISprite>().enabled = false;
                    goStg5Btn.transform.FindChild("Lock5").gameObject.GetComponent<UISprite>().enabled = false;
                    goStg6Btn.transform.FindChild("Lock6").gameObject.GetComponent<UISprite>().enabled = false;
                    goStg7Btn.transform.FindChild("Lock7").gameObject.GetComponent<UISprite>().enabled = false;
                    break;
                default:
                    break;
            }
        }
    }

    /// <summary>
    /// btnActOn
    /// </summary>
    private IEnumerator btnActOn() {
        // fBtnWait is an instance field, so its initializer has run before this coroutine can
        // start, even though it is declared below.
        yield return new WaitForSeconds(fBtnWait);
        bBtnActFlg = true;
    }
    float fBtnWait = 0.21f;
}
