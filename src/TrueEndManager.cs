/*
 * Plays the true ending. Start loads the TrueEnd CSV into a grid and types out row 0; each row
 * holds the text, a character number, a control word (Next or End) and a background key. ctrlTalk
 * shows a row and rebinds goTap through setBm, so the next tap calls setNextTalk with the
 * following row or calls setEndTalk. setEndTalk runs scTrueEndLast, a timed sequence that opens
 * the closet, white-fades, shows the end roll and switches BGM. changeEndScrollSprite swaps the
 * end-roll images and shows the final buttons, and scrollEnd fades back to Title.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class TrueEndManager : MonoBehaviour {

    [SerializeField]
    private GameObject goAllNonActive;
    [SerializeField]
    private GameObject goTalkCommon;
    //Typingテキスト アニメ用
    public UILabel uilFullLabel;
    /// <summary>
    /// ステージＣＳＶファイル
    /// </summary>
    private TextAsset taStgCsvFile;

    /// <summary>
    /// ステージで取得したテキスト
    /// </summary>
    private string[,] strStgLoadText;

    /// <summary>
    /// タイピングテキストクラス
    /// </summary>
    [SerializeField]
    private TypingTextSimple ttsTypingText;

    /// <summary>
    /// TAPのオブジェクト
    /// </summary>
    [SerializeField]
    private GameObject goTap;

    /// <summary>
    /// マスクのオブジェクト
    /// </summary>
    [SerializeField]
    private GameObject goMask;

    /// <summary>
    /// キャラクターの名前画像オブジェクト
    /// </summary>
    [SerializeField]
    private GameObject goCharName;
    private UISprite uisCharName;

    /// <summary>
    /// 背景オブジェクト１
    /// </summary>
    [SerializeField]
    private GameObject goBg01;

    /// <summary>
    /// 背景オブジェクト２
    /// </summary>
    [SerializeField]
    private GameObject goBg02;
    
    /// <summary>
    /// 背景オブジェクト3
    /// </summary>
    [SerializeField]
    private GameObject goBg03;

    /// <summary>
    /// 閉まったドアのオブジェクト
    /// </summary>
    [SerializeField]
    private GameObject goCloseDoor;

    /// <summary>
    /// 開いたドアのオブジェクト
    /// </summary>
    [SerializeField]
    private GameObject goOpenDoor;

    /// <summary>
    /// 中に残る少女のオブジェクト
    /// </summary>
    [SerializeField]
    private GameObject goClosetGirl;
    [SerializeField]
    private UISprite uisClosetGirlHead;
    [SerializeField]
    private UISprite uisCloseDoor;

    [SerializeField]
    private GameObject goWhiteFadeInOut;
    [SerializeField]
    private GameObject goFadeIn;

    [SerializeField]
    private GameObject goEndRoll;
    [SerializeField]
    private GameObject goEndRol2;
    //エンドロール２枚目　毎クリア後スクロール画像
    [SerializeField]
    private GameObject goEDScrollImg;
    //TrueEnd文言
    [SerializeField]
    private GameObject goTrueEnd;
    //btnsオブジェクト
    [SerializeField]
    private GameObject goBtns;
    //エンドロールのカット絵アトラス
    [SerializeField]
    private UIAtlas uiaCredit;

    //エンドロール２枚目
    private TweenAlpha twaEndRol2;
    private UISprite uisEndRol2;

    //エンドロール２枚目　毎クリア後スクロール画像
    private TweenAlpha twaEDScrollImg;
    private UISprite uisEDScrollImg;
    //ホワイトフェード用
    private int iFadeTmpNo = 0;

    /// <summary>
    /// 画面初期化
    /// </summary>
    private void Awake() {
        // Components are cached in Awake so Start and the coroutines can reuse them; GetComponent
        // still finds them although Start later deactivates goEndRol2.
        uisCharName = goCharName.GetComponent<UISprite>();
        twaEndRol2 = goEndRol2.GetComponent<TweenAlpha>();
        uisEndRol2 = goEndRol2.GetComponent<UISprite>();

        twaEDScrollImg = goEDScrollImg.GetComponent<TweenAlpha>();
        uisEDScrollImg = goEDScrollImg.GetComponent<UISprite>();
    }

    // Use this for initialization
    void Start() {
        AudioManager.instance._Destroy(enumSoundType.BGM, true);
        AudioManager.instance._Destroy(enumSoundType.SE, true);
        // Both BGM clips are registered now: stage_BGM3 plays during the talk, and end_BGM2 waits
        // for scTrueEndLast.
        AudioManager.instance._SetData("end_BGM2", enumSoundType.BGM, false, 0.7f, true);
        AudioManager.instance._SetData("stage_BGM3", enumSoundType.BGM, false, 0.3f, true);
        AudioManager.instance._SetData("button", enumSoundType.SE, false, 0.5f, false);
        AudioManager.instance._Play("stage_BGM3");

        setCsvData();

        // Row 0 is shown without going through ctrlTalk. Its text (column 0) and character (column
        // 1) are set, but its background column is not applied.
        ttsTypingText.strMessageText = strStgLoadText[0, 0].ToString();
        setChara(strStgLoadText[0, 1]);
        ttsTypingText.textshow();
        goAllNonActive.SetActive(true);
        //エンドロールOFF
        goEndRoll.SetActive(false);
        goEndRol2.SetActive(false);

    }

    public void touchAvailable() {
        goAllNonActive.SetActive(false);
    }

    /// <summary>
    /// ＣＳＶファイルを読み込み、データをセットする
    /// </summary>
    protected void setCsvData() {
        //CSVファイルから読み込み
        taStgCsvFile = Resources.Load("CSV/TrueEnd") as TextAsset;
        // If CSV/TrueEnd is missing, Resources.Load gives null, the as-cast keeps it null, and
        // CSVLoad throws when it reads the text.
        strStgLoadText = MyLib.MyCSV.CSVLoad(ref taStgCsvFile);
    }

    /// <summary>
    /// 会話を制御する
    /// </summary>
    /// <param name="iTalkNo">会話行</param>
    protected void ctrlTalk(int iTalkNo) {
        Debug.Log("iTalkNo: " + iTalkNo);
        if (!goMask.activeSelf) {
            goMask.SetActive(true);
        }
        // A tap while text is still typing only switches to the fast speed; the row, the
        // background and the tap binding stay as they are.
        if (ttsTypingText.bAnimeStatus) {
            ttsTypingText.fIntervalQ = ttsTypingText.fFastSpeedText;
        } else {
            uilFullLabel.text = string.Empty;
            ttsTypingText.strMessageText = strStgLoadText[iTalkNo, 0].ToString();
            setChara(strStgLoadText[iTalkNo, 1]);

            // Column 3 picks the scene: bg1 shows background 1, bg2 shows background 2, and
            // bg2girl shows background 2 with the closet girl. Any other value leaves the
            // backgrounds as they were.
            switch (strStgLoadText[iTalkNo, 3]) {
                case "bg1":
                    goBg01.SetActive(true);
                    goBg02.SetActive(false);
                    goClosetGirl.SetActive(false);
                    break;
                case "bg2":
                    goBg01.SetActive(false);
                    goBg02.SetActive(true);
                    goClosetGirl.SetActive(false);
                    break;
                case "bg2girl":
                    goBg01.SetActive(false);
                    goBg02.SetActive(true);
                    goClosetGirl.SetActive(true);
                    break;
            }
        }

        // Both branches need typing to be idle, so a skip tap rebinds nothing and the next tap
        // repeats the same call. For example, after row 3 the tap calls setNextTalk with 4. Row 4
        // starts typing and the tap is bound to 5. A tap during typing only speeds row 4 up, and
        // the tap after that loads row 5.
        if (strStgLoadText[iTalkNo, 2] == "Next"
            && !ttsTypingText.bAnimeStatus) {

            MyLib.MyMethod.setBm(ref goTap, "setNextTalk", MyLib.MyDT.EnumBtnTarget.SceneManager, new[] { (iTalkNo + 1).ToString() }, false);

            ttsTypingText.fIntervalQ = ttsTypingText.fNormalSpeedText;
            ttsTypingText.textshow();
        } else if (strStgLoadText[iTalkNo, 2] == "End"
                   && !ttsTypingText.bAnimeStatus) {

            MyLib.MyMethod.setBm(ref goTap, "setEndTalk", MyLib.MyDT.EnumBtnTarget.SceneManager, new[] { iTalkNo.ToString(), "0" }, false);

            ttsTypingText.fIntervalQ = ttsTypingText.fNormalSpeedText;
            ttsTypingText.textshow();
        }
    }

    /// <summary>
    /// 会話を次に進む
    /// <param name="strArrArg">[0]会話行</param>
    /// </summary>
    protected void setNextTalk(string[] strArrArg) {
        // The click sound plays only for taps that advance the text, not for taps that skip
        // typing.
        if (!ttsTypingText.bAnimeStatus) {
            AudioManager.instance._Play("button");
        }
        // int.Parse throws if the bound argument is not a number; the Next branch of ctrlTalk
        // binds a row index.
        int iArg = int.Parse(strArrArg[0]);
        ctrlTalk(iArg);
    }

    /// <summary>
    /// 会話を終了させ、エンディング演出を開始する
    /// <param name="strArrArg">[0]会話行, [1]フラグ</param>
    /// </summary>
    protected void setEndTalk(string[] strArrArg) {
        // A tap on the End row during typing only speeds the text up; once typing is idle, the
        // next tap starts the ending.
        if (ttsTypingText.bAnimeStatus) {
            ttsTypingText.fIntervalQ = ttsTypingText.fFastSpeedText;
            return;
        }

        AudioManager.instance._Play("button");
        setInitTalk();
        goTalkCommon.SetActive(false);
        //エンドロールON
        StartCoroutine("scTrueEndLast");
    }

    /// <summary>
    /// 会話用マスクを非表示にする
    /// </summary>
    protected void setInitTalk() {
        goMask.SetActive(false);
    }

    /// <summary>
    /// キャラクターのパーツを取得し、描写する
    /// <param name="strCharaNum">キャラクターのパーツ取得用番号</param>
    /// </summary>
    private void setChara(string strCharaNum) {
        // An empty or null value leaves the previous name sprite and its active state unchanged.
        if (strCharaNum == string.Empty
            || strCharaNum == null) {
            return;
        }

        onOffCharObj();
        // The sprite name is serifu plus the CSV value, so character 2 uses serifu2.
        uisCharName.spriteName = "serifu" + strCharaNum;
    }

    /// <summary>
    /// キャラクターのオブジェクトをオンオフする
    /// </summary>
    /// <param name="bFlag">オンオフ用フラグ</param>
    private void onOffCharObj(bool bFlag = true) {
        goCharName.SetActive(bFlag);
    }

    /// <summary>
    /// WhiteFadeInOut関数
    /// </summary>
    private void whiteFadeInOut() {
        //フェードイン、フェードアウト数を足す
        iFadeTmpNo++;
        goTalkCommon.SetActive(false);
        goAllNonActive.SetActive(true);
        goWhiteFadeInOut.GetComponent<TweenAlpha>().ResetToBeginning();
        goWhiteFadeInOut.GetComponent<TweenAlpha>().enabled = true;
        StartCoroutine("scWhiteFadeInOut");
    }

    /// <summary>
    /// WhiteFadeInOutコルーチン
    /// </summary>
    private IEnumerator scWhiteFadeInOut() {
        goWhiteFadeInOut.SetActive(true);

        // iFadeTmpNo counts calls. The second call waits two 1.5-second steps and the others wait
        // one 3-second step, so each path waits 3 seconds before goTalkCommon returns and the
        // blocker is hidden.
        if (iFadeTmpNo == 2) {
            yield return new WaitForSeconds(1.5f);
            yield return new WaitForSeconds(1.5f);
        } else {
            yield return new WaitForSeconds(3.0f);
        }
        goTalkCommon.SetActive(true);
        goAllNonActive.SetActive(false);
    }

    /// <summary>
    /// 遷移コルーチン
    /// </summary>
    private IEnumerator scFadeIn() {
        goTalkCommon.SetActive(false);
        goFadeIn.SetActive(true);
        // After the 2-second fade the target is always Title, reached through the Load scene.
        yield return new WaitForSeconds(2.0f);

        //遷移先のシーンへ
        AppManager.instance.strLoadScene = "Title";
        AppManager.instance.setMoveScene("Load");
    }

    /// <summary>
    /// エンドロールが終わったら遷移
    /// </summary>
    public void scrollEnd() {
        StartCoroutine("scFadeIn");
    }

    /// <summary>
    /// エンディング最後の演出に移行
    /// </summary>
    private IEnumerator scTrueEndLast() {
        // Hiding goTap first ends talk input for the rest of the sequence.
        goTap.SetActive(false);

        goCloseDoor.GetComponent<TweenAlpha>().enabled = true;
        goOpenDoor.SetActive(true);
        // The timeline runs as follows. 4 s after the door tween starts, the girl's head sprite
        // changes. 4 s later the white fade begins. 1.5 s after that, the end roll and background
        // 3 replace backgrounds 1 and 2. A final 1.5 s later the blocker is hidden, 11 s in all.
        yield return new WaitForSeconds(2f);
        yield return new WaitForSeconds(2f);
        uisClosetGirlHead.spriteName = "bg_closet1_girl1_head2";

        yield return new WaitForSeconds(4f);

        //ホワイトフェード開始
        goWhiteFadeInOut.SetActive(true);
        yield return new WaitForSeconds(1.5f);


        goTalkCommon.SetActive(false);
        //エンドロール表示ON
        goEndRoll.SetActive(true);
        //エンドロール２枚目表示
        goEndRol2.SetActive(true);

        goBg03.SetActive(true);

        //背景表示OFF
        goBg01.SetActive(false);
        goBg02.SetActive(false);

        //BGM切り替え
        AudioManager.instance._ALLSoundStop();
        AudioManager.instance._Play("end_BGM2");

        yield return new WaitForSeconds(1.5f);
        goAllNonActive.SetActive(false);
    }

    //毎クリア後のエンドロールの画像変更
    public void changeEndScrollSprite() {
        StartCoroutine("scChangeEndScrollSprite");
    }

    //毎クリア後のエンドロールの画像変更
    private IEnumerator scChangeEndScrollSprite() {
        // Both tweens first run after 5 s with their scene settings. 4 s later, after the sprites
        // change, they are rewound to run from alpha 0 to 1, so the new images fade in.
        yield return new WaitForSeconds(5f);
        //アニメ発動
        twaEndRol2.enabled = true;
        twaEDScrollImg.enabled = true;
        //エンドロール２枚目が完成するまで待機
        yield return new WaitForSeconds(4f);
        //スクロールの上と下を変更

        //エンドロール２枚目
        twaEndRol2.from = 0;
        twaEndRol2.to = 1;
        twaEndRol2.ResetToBeginning();
        //エンドロールの画像変更
        uisEndRol2.atlas = uiaCredit;
        uisEndRol2.spriteName = "Ending_seec";
        twaEndRol2.enabled = true;

        //毎クリア後スクロールその２
        twaEDScrollImg.from = 0;
        twaEDScrollImg.to = 1;
        twaEDScrollImg.ResetToBeginning();
        //毎クリア後スクロールの画像変更
        uisEDScrollImg.spriteName = "TrueEnd2";
        twaEDScrollImg.enabled = true;

        //TrueEnd表示し、ボタン表示
        goTrueEnd.SetActive(true);
        goBtns.SetActive(true);
    }
}
