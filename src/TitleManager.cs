/*
 * Runs the title screen. Start clears sound effects and BGM, registers three button sounds, sets
 * the banner ads and asks PPManager for the ClearStgNum value. The start button picks the next
 * stage from the cleared count and fades to OP or Game through scFadeIn, which stores the scene in
 * AppManager and requests Load. Help is a single prefab popup guarded by bOpenHelp.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// タイトル画面制御クラス
/// </summary>
public class TitleManager : MonoBehaviour {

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
    /// ヘルプ表示
    /// </summary>
    private GameObject goPopUpObj;

    /// <summary>
    /// 文字のオブジェクト
    /// </summary>
    public GameObject goSetParrent;

    /// <summary>
    /// ヘルプ開いとるか
    /// </summary>
    private bool bOpenHelp;

    /// <summary>
    /// 画面初期化
    /// </summary>
    private void Awake() {

    }

    /// <summary>
    /// 画面初期化
    /// </summary>
    void Start() {
        AudioManager.instance._Destroy(enumSoundType.BGM, true);
        AudioManager.instance._Destroy(enumSoundType.SE, true);
        AudioManager.instance._SetData("start_button", enumSoundType.SE, false, 1.0f, false);
        AudioManager.instance._SetData("button", enumSoundType.SE, false, 0.5f, false);
        AudioManager.instance._SetData("cancel", enumSoundType.SE, false, 0.7f, false);
        
        AdsManager.instance.ctrlShowBanner(2, false);
        AdsManager.instance.ctrlShowBanner(1, true);

        goAllNonActive.SetActive(true);
        
        PPManager.instance.getPP("ClearStgNum");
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
        // scFadeIn is started by name, so the method must keep that name; strArry[0] is the scene
        // reached after Load.
        StartCoroutine("scFadeIn", strArry[0]);
    }

    /// <summary>
    /// ゲームを開始する
    /// </summary>
    public void startGame() {
        AudioManager.instance._Play("start_button");
        // The challenge stage is the cleared count plus one. With 3 stages cleared it becomes 4
        // and Game loads; with none cleared it stays 0 and the OP scene plays instead.
        AppManager.instance.iChallengeStgNum = PPManager.instance.iClearStgNum;
        if (AppManager.instance.iChallengeStgNum == 0) {
            StartCoroutine("scFadeIn", "OP");
        } else {
            AppManager.instance.iChallengeStgNum++;
            StartCoroutine("scFadeIn", "Game");
        }
    }

    /// <summary>
    /// 白フェードイン・アウト 
    /// </summary>
    private void whiteFadeInOut() {
        goAllNonActive.SetActive(true);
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
        AppManager.instance.setMoveScene("Load");
    }
    
    /// <summary>
    /// ヘルプ終了ボタン
    /// </summary>
    public void closeHelpPopUp() {
        AudioManager.instance._Play("cancel");
        Destroy(goPopUpObj);
        bOpenHelp = false;
        // Nulling the reference after Destroy leaves no handle to the destroyed popup before the
        // next open.
        goPopUpObj = null;
    }
    
    /// <summary>
    /// ヘルプ表示
    /// </summary>
    public void openHelpPopUp() {
        // bOpenHelp stops a second tap from creating another popup while one is open;
        // closeHelpPopUp clears it.
        if (bOpenHelp) {
            return; 
        }
        bOpenHelp = true;
        AudioManager.instance._Play("button");
        // goPopUpObj keeps this instance, so closeHelpPopUp destroys the same object that was
        // opened.
        goPopUpObj = MyLib.MyMethod.setInstantiate("Game/help");
        MyLib.MyMethod.setParrent(ref goPopUpObj, ref goSetParrent);
    }

    /// <summary>
    /// 広告ウォール表示
    /// </summary>
    public void openAdWall() {
        AdsManager.instance.ctrlShowWall();
    }
}
