/*
 * Runs the normal-ending dialogue from rows of the "CSV/NormalEnd" resource. By column, each row
 * holds the text (0), character number (1), face (2), body (3), Next/End marker (4), main image
 * sprite (5), "Fade" flag (6) and BGM name (7). Start shows row 0. Taps on goTap call setNextTalk,
 * which passes the row index to ctrlTalk. ctrlTalk either speeds up typing that is still running,
 * or applies the row and rebinds goTap for the following step. An End row binds setEndTalk, which
 * fades out, swaps to NormalEnd2 and shows the end roll. scrollEnd or nextScene then fade to the
 * Title scene through Load.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using MyLib;

public class NormalEndManager : MonoBehaviour {
    //メインのGOをいじりまくるため、UI自体を非表示にするため
    [SerializeField] private GameObject goAllNonActive = null;

    //会話バックグラウンド
    [SerializeField] private GameObject goTalkCommon = null;

    //フルラベル用
    public UILabel uilFullLabel = null;

    //stage用CSVファイル読み込み
    private TextAsset taStgCsvFile = null;
    /// <summary>
    /// Indexed as [row, column] and filled once in Start. A row index past the end of the table
    /// throws wherever it is read.
    /// </summary>
    private string[,] strStgLoadText;

    //タイピング表示メイン
    [SerializeField] private TypingTextSimple ttsTypingText;

    //次へ・終わり処理
    [SerializeField] private GameObject goTap = null;
    [SerializeField] private GameObject goMask = null;

    //キャラ名画像
    [SerializeField] private GameObject goCharName = null;
    /// <summary>
    /// The three UISprite references are cached in Awake so they exist before Start applies row 0.
    /// </summary>
    private UISprite uisCharName = null;

    //キャラ顔画像
    [SerializeField] private GameObject goCharFace = null;
    private UISprite uisCharFace = null;

    //キャラボディ画像
    [SerializeField] private GameObject goCharBody = null;
    private UISprite uisCharBody = null;

    //キャラ表示用
    [SerializeField] private UIAtlas uiaChar1 = null;
    [SerializeField] private UIAtlas uiaChar2 = null;
    [SerializeField] private UIAtlas uiaChar3 = null;
    /// <summary>
    /// setChara picks one of these atlases from the strings "1" to "4"; the face and body sprites
    /// always share the chosen atlas.
    /// </summary>
    [SerializeField] private UIAtlas uiaChar4 = null;

    //メイン画像
    [SerializeField] private UISprite uisMainImg = null;

    //白背景のフェードインアウト
    [SerializeField] private GameObject goWhiteFadeInOut = null;

    //フェードイン、フェードアウト
    [SerializeField] private GameObject goFadeIn = null;
    [SerializeField] private GameObject goFadeOut = null;

    //メインメニューへと
    [SerializeField] private GameObject goTitleBtn = null;

    //エンドロール
    [SerializeField] private GameObject goEndRoll = null;

    //真エンド用のフェードインアウトタイマー
    int iFadeTmpNo = 0;

	void Awake(){
        uisCharName = goCharName.GetComponent<UISprite>();
        uisCharFace = goCharFace.GetComponent<UISprite>();
        uisCharBody = goCharBody.GetComponent<UISprite>();
    }

    void Start() {
        AudioManager.instance._Destroy(enumSoundType.SE, true);
        AudioManager.instance._Destroy(enumSoundType.BGM, true);
        AudioManager.instance._SetData("end_BGM1", enumSoundType.BGM, false, 0.5f, true);
        AudioManager.instance._SetData("end_BGM2", enumSoundType.BGM, false, 0.5f, true);
        AudioManager.instance._SetData("button", enumSoundType.SE, false, 0.5f, false);

        setCsvData();
        ttsTypingText.strMessageText = strStgLoadText[0, 0].ToString();
        // setChara runs before setFace. setFace then decides face and body visibility from the
        // face column, overriding what setChara set. Row 0 skips the image, fade, BGM and goTap
        // handling that ctrlTalk does.
        setChara(strStgLoadText[0, 1]);
        setBody(strStgLoadText[0, 3]);
        setFace(strStgLoadText[0, 2], strStgLoadText[0, 1]);
        ttsTypingText.textshow();
        // After Start, goAllNonActive is switched off only by touchAvailable or by the end of a
        // white fade.
        goAllNonActive.SetActive(true);
        goEndRoll.SetActive(false);
    }

    public void touchAvailable() {
        goAllNonActive.SetActive(false);
    }

    //CSVデータ取得
    protected void setCsvData() {
        taStgCsvFile = Resources.Load("CSV/NormalEnd") as TextAsset;
        strStgLoadText = MyLib.MyCSV.CSVLoad(ref taStgCsvFile);
    }

    //タイピング表示と静止画像切替部分を行う
    protected void ctrlTalk(int iTalkNo) {
        Debug.Log("iTalkNo: " + iTalkNo);

        if (!goMask.activeSelf) {
            goMask.SetActive(true);
        }

        // A tap has two phases. While typing runs, the tap only sets the fast interval and
        // returns, leaving goTap's binding unchanged. The next tap calls this again with the same
        // row, which is then applied, so no row is skipped.
        if (!ttsTypingText.bAnimeStatus) {
            uilFullLabel.text = string.Empty;
            ttsTypingText.strMessageText = strStgLoadText[iTalkNo, 0].ToString();
            setChara(strStgLoadText[iTalkNo, 1]);
            setBody(strStgLoadText[iTalkNo, 3]);
            setFace(strStgLoadText[iTalkNo, 2], strStgLoadText[iTalkNo, 1]);
            // Column 5 is assigned on every row, so an empty cell sets an empty sprite name.
            uisMainImg.spriteName = strStgLoadText[iTalkNo, 5];
            if (strStgLoadText[iTalkNo, 6] == "Fade") {
                whiteFadeInOut();
            }

            // Only these two exact names change the music; any other value leaves the current
            // track playing.
            if (strStgLoadText[iTalkNo, 7] == "end_BGM1") {
                AudioManager.instance._ALLSoundStop();
                AudioManager.instance._Play("end_BGM1");
            } else if (strStgLoadText[iTalkNo, 7] == "end_BGM2") {
                AudioManager.instance._ALLSoundStop();
                AudioManager.instance._Play("end_BGM2");
            }
        } else {
            //高速で表示
            ttsTypingText.fIntervalQ = ttsTypingText.fFastSpeedText;
            return;
        }

        //次へタップ処理
        if (strStgLoadText[iTalkNo, 4] == "Next" && !ttsTypingText.bAnimeStatus) {
            MyMethod.setBm(ref goTap, "setNextTalk", MyDT.EnumBtnTarget.SceneManager, new string[] { (iTalkNo + 1).ToString() }, false);
            ttsTypingText.fIntervalQ = ttsTypingText.fNormalSpeedText;
            ttsTypingText.textshow();
        //終わりの場合の処理
        } else if (strStgLoadText[iTalkNo, 4] == "End" && !ttsTypingText.bAnimeStatus) {
            MyMethod.setBm(ref goTap, "setEndTalk", MyDT.EnumBtnTarget.SceneManager, new string[] { iTalkNo.ToString(), "0" }, false);
            ttsTypingText.fIntervalQ = ttsTypingText.fNormalSpeedText;
            ttsTypingText.textshow();
        }
    }

    //次の表示処理
    protected void setNextTalk(string[] strArrArg) {
        // The button sound is skipped for a tap that only fast-forwards the typing.
        if (!ttsTypingText.bAnimeStatus) {
            AudioManager.instance._Play("button");
        }

        // int.Parse throws if the bound argument is not numeric.
        int iTalkNo = int.Parse(strArrArg[0]);
        ctrlTalk(iTalkNo);        
    }

    //会話終了
    protected void setEndTalk(string[] strArrArg) {
        //タイピング演出中であれば処理中断
        if (ttsTypingText.bAnimeStatus) {
            // This uses the same two-phase rule as ctrlTalk. strArrArg is not read.
            ttsTypingText.fIntervalQ = ttsTypingText.fFastSpeedText;
            return;
        } else {
            AudioManager.instance._Play("button");
            setInitTalk();
            goTalkCommon.SetActive(false);
            StartCoroutine("scYurikaFade");
        }       
    }

    /// <summary>
    /// The fade-out starts at 0s, the image becomes NormalEnd2 at 2s, and the end roll appears at
    /// 4s.
    /// </summary>
    private IEnumerator scYurikaFade() {
        goFadeOut.SetActive(true);
        yield return new WaitForSeconds(2.0f);
        uisMainImg.spriteName = "NormalEnd2";
        yield return new WaitForSeconds(2.0f);
        goEndRoll.SetActive(true);
    }

    //初期化
    protected void setInitTalk() {
        goMask.SetActive(false);
    }

    //キャラ入れ替え
    private void setChara(string strCharaNum) {
        // A null or empty character number leaves the previous character, atlases and name sprite
        // as they were.
        if (strCharaNum == string.Empty || strCharaNum == null) {
            return;
        }

        onOffCharObj(true);

        switch (strCharaNum) {
            case "1":
                uisCharFace.atlas = uiaChar1;
                uisCharBody.atlas = uiaChar1;
                break;
            case "2":
                uisCharFace.atlas = uiaChar2;
                uisCharBody.atlas = uiaChar2;
                break;
            case "3":
                uisCharFace.atlas = uiaChar3;
                uisCharBody.atlas = uiaChar3;
                break;
            case "4":
                uisCharFace.atlas = uiaChar4;
                uisCharBody.atlas = uiaChar4;
                break;
            // An unknown number clears both atlases and hides the character objects, but the name
            // sprite is still set to "serifu" plus that value.
            default:
                uisCharFace.atlas = null;
                uisCharBody.atlas = null;
                onOffCharObj(false);
                break;
        }

        uisCharName.spriteName = "serifu" + strCharaNum;
    }

    //キャラ表情入れ替え
    private void setFace(string strFaceNum, string strCharaNum) {
        // An empty face hides both face and body. The face sprite name is still built, e.g.
        // character "2" and face "3" give "Chara2_3".
        if (strFaceNum == string.Empty || strFaceNum == null) {
            goCharFace.SetActive(false);
            goCharBody.SetActive(false);
        } else {
            goCharFace.SetActive(true);
            goCharBody.SetActive(true);
        }

        uisCharFace.spriteName = "Chara" + strCharaNum + "_" + strFaceNum;
    }

    //キャラ体入れ替え
    private void setBody(string strBodyNum) {
        if (strBodyNum == string.Empty || strBodyNum == null) {
            return;
        }

        // The body column holds its own id: "2" gives "Chara2", whatever the character column
        // says.
        uisCharBody.spriteName = "Chara" + strBodyNum;
    }

    //キャラ回りのオンオフ
    private void onOffCharObj(bool bFlag = true) {
        goCharName.SetActive(bFlag);
        goCharFace.SetActive(bFlag);
        goCharBody.SetActive(bFlag);
    }

    private void whiteFadeInOut() {
        iFadeTmpNo++;
        goTalkCommon.SetActive(false);
        goAllNonActive.SetActive(true);
        // The tween is reset before it is enabled so that each fade replays from its start.
        goWhiteFadeInOut.GetComponent<TweenAlpha>().ResetToBeginning();
        goWhiteFadeInOut.GetComponent<TweenAlpha>().enabled = true;
        StartCoroutine("scWhiteFadeInOut");
    }

    private IEnumerator scWhiteFadeInOut() {
        goWhiteFadeInOut.SetActive(true);
        // Both branches wait 3s in total. On the second fade the background switches to bg02
        // halfway through, at 1.5s; the first and third or later fades only wait.
        if (iFadeTmpNo == 2) {
            yield return new WaitForSeconds(1.5f);
            uisMainImg.spriteName = "bg02";
            yield return new WaitForSeconds(1.5f);
        } else {
            yield return new WaitForSeconds(3.0f);
        }
        
        goTalkCommon.SetActive(true);
        goAllNonActive.SetActive(false);
    }

    //フェードイン演出
    private IEnumerator scFadeIn() {
        goTalkCommon.SetActive(false);
        goFadeIn.SetActive(true);
        yield return new WaitForSeconds(2.0f);
        AppManager.instance.strLoadScene = "Title";
        AppManager.instance.setMoveScene("Load");
    }

    public void scrollEnd() {
        // scrollEnd and nextScene both lead to the Title scene. nextScene also plays the button
        // sound and ignores strArry.
        StartCoroutine("scFadeIn");
    }

    //タイトルへ戻る
    public void nextScene(string[] strArry) {
        AudioManager.instance._Play("button");
        StartCoroutine("scFadeIn");
    }

    //タイトルボタン表示
    public void setActiveTitleBtn() {
        goTitleBtn.SetActive(true);
    }
}
