/*
 * Plays the opening talk scene by loading a CSV table of rows and showing them one at a time
 * through a typing-text component. Each row gives the message, character, face, body, a "Next" or
 * "End" marker, a background sprite, a fade flag and a BGM name. Start shows row 0. After that,
 * each ctrlTalk call rebinds the tap object through MyMethod.setBm, so the next tap calls
 * setNextTalk with the following row number, or setEndTalk on an "End" row. A tap while text is
 * still typing only switches it to fast speed. Ending or skipping runs scFadeIn, which gives
 * AppManager the "Game" scene and stage 1 and moves to "Load".
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using MyLib;

public class OpManager : MonoBehaviour
{
    /// <summary>
    /// Switched on by Start and whiteFadeInOut, and off by touchAvailable and at the end of
    /// scWhiteFadeInOut.
    /// </summary>
    [SerializeField]
    private GameObject goAllNonActive = null;

    #region "トークシーン用"

    [SerializeField]
    private GameObject goTalkCommon = null;

    public UILabel uilFullLabel = null;

    private TextAsset taStgCsvFile = null;     // CSVファイル

    /// <summary>
    /// Indexed [row, column]. Columns read are 0 message, 1 character number, 2 face number, 3 body
    /// number, 4 "Next"/"End", 5 background sprite name, 6 "Fade" flag and 7 BGM name.
    /// </summary>
    private string[,] strStgLoadText = null;   // csv文格納用

    [SerializeField]
    private TypingTextSimple ttsTypingText = null;

    [SerializeField]
    private GameObject goTap = null;

    [SerializeField]
    private GameObject goMask = null;

    #endregion

    #region "画像操作用"
    [SerializeField]
    private GameObject goCharName = null;
    [SerializeField]
    private GameObject goCharFace = null;
    [SerializeField]
    private GameObject goCharBody = null;
    [SerializeField]
    private UIAtlas uiaChar1 = null;
    [SerializeField]
    private UIAtlas uiaChar2 = null;
    [SerializeField]
    private UIAtlas uiaChar3 = null;
    [SerializeField]
    private UIAtlas uiaChar4 = null;
    private UISprite uisCharName = null;
    private UISprite uisCharFace = null;
    private UISprite uisCharBody = null;

    [SerializeField]
    private UISprite uisMainImg = null;

    [SerializeField]
    private GameObject goWhiteFadeInOut = null;

    [SerializeField]
    private GameObject goFadeIn = null;

    [SerializeField]
    private GameObject goSkipBtn = null;

    #endregion

    /// <summary>
    /// Counts white fades in this scene and is never reset, so only the second "Fade" row gets the
    /// mid-fade switch to "bg02".
    /// </summary>
    private int iFadeTmpNo = 0;

    /// <summary>
    /// Caches the three sprites that setChara, setFace and setBody write to; Start relies on them
    /// already being set.
    /// </summary>
    void Awake()
    {
        uisCharName = goCharName.GetComponent<UISprite>();
        uisCharFace = goCharFace.GetComponent<UISprite>();
        uisCharBody = goCharBody.GetComponent<UISprite>();
    }

    // Use this for initialization
    void Start()
    {
        AudioManager.instance._Destroy(enumSoundType.SE, true);
        AudioManager.instance._Destroy(enumSoundType.BGM, true);

        AudioManager.instance._SetData("prologue_BGM1", enumSoundType.BGM, false, 0.5f, true);
        AudioManager.instance._SetData("prologue_BGM2", enumSoundType.BGM, false, 0.5f, true);

        AudioManager.instance._SetData("button", enumSoundType.SE, false, 0.5f, false);
        AudioManager.instance._SetData("cancel", enumSoundType.SE, false, 0.7f, false);

        AudioManager.instance._Play("prologue_BGM1");

        // Must come before the row-0 reads below, which index strStgLoadText directly.
        setCsvData();

        ttsTypingText.strMessageText = strStgLoadText[0,0].ToString();
        // setChara assigns the chosen character's atlas before setBody and setFace set sprite
        // names on those sprites. setFace also takes the character number because the face sprite
        // name embeds it.
        setChara(strStgLoadText[0, 1]);
        setBody(strStgLoadText[0, 3]);
        setFace(strStgLoadText[0, 2], strStgLoadText[0, 1]);

        ttsTypingText.textshow();

        goAllNonActive.SetActive(true);
    }

    public void touchAvailable()
    {
        goAllNonActive.SetActive(false);
    }

    #region "トークシーヌ用"

    protected void setCsvData()
    {
        taStgCsvFile = Resources.Load("CSV/OP") as TextAsset;

        strStgLoadText = MyLib.MyCSV.CSVLoad(ref taStgCsvFile);

    }

    /// <summary>
    /// Runs in two phases. If typing is still running, it only speeds it up. Otherwise it loads row
    /// iTalkNo, applies its fade and BGM, then binds the tap for the row after it.
    /// </summary>
    protected void ctrlTalk(int iTalkNo)
    {
        Debug.Log("iTalkNo: " + iTalkNo);

        //TalkViewの切り替え
        //Talkの切り替え
        if (goMask.activeSelf == false)
        {
            goMask.SetActive(true);
        }

        //それぞれのデータ入れ替え
        //talkが終了してから実施する
        if (!ttsTypingText.bAnimeStatus)
        {
            // Reached only once typing has finished; every visible field is replaced with row
            // iTalkNo's data.
            uilFullLabel.text = string.Empty;
            ttsTypingText.strMessageText = strStgLoadText[iTalkNo, 0].ToString();
            setChara(strStgLoadText[iTalkNo, 1]);
            setBody(strStgLoadText[iTalkNo, 3]);
            setFace(strStgLoadText[iTalkNo, 2], strStgLoadText[iTalkNo, 1]);
            uisMainImg.spriteName = strStgLoadText[iTalkNo, 5];  //ここ画像

            //becgroundの画面フェードイン・フェードアウト
            if (strStgLoadText[iTalkNo, 6] == "Fade")
            {
                whiteFadeInOut();
            }

            //BGM
            if (strStgLoadText[iTalkNo, 7] == "prologue_BGM2")
            {
                AudioManager.instance._ALLSoundStop();
                AudioManager.instance._Play("prologue_BGM2");
            }
        }
        else
        {
            //最速リターン
            ttsTypingText.fIntervalQ = ttsTypingText.fFastSpeedText;
            // The row is not advanced and goTap keeps its binding, so the next tap calls back with
            // the same row number.
            return;
        }

        //NextandEnd
        if (strStgLoadText[iTalkNo, 4] == "Next" && !ttsTypingText.bAnimeStatus)
        {
            // Example: row 3 marked "Next" binds setNextTalk with "4". An "End" row binds
            // setEndTalk with the row number and "0". Any other marker leaves the binding and the
            // typing untouched.
            MyMethod.setBm(ref goTap, "setNextTalk", MyDT.EnumBtnTarget.SceneManager, new string[] { (iTalkNo + 1).ToString() }, false);
            ttsTypingText.fIntervalQ = ttsTypingText.fNormalSpeedText;
            ttsTypingText.textshow();
        }
        else if (strStgLoadText[iTalkNo, 4] == "End" && !ttsTypingText.bAnimeStatus)
        {
            MyMethod.setBm(ref goTap, "setEndTalk", MyDT.EnumBtnTarget.SceneManager, new string[] { iTalkNo.ToString(), "0" }, false);
            ttsTypingText.fIntervalQ = ttsTypingText.fNormalSpeedText;
            ttsTypingText.textshow();
        }

    }

    /// <summary>
    /// Plays the button sound only when typing is done, the same case in which ctrlTalk actually
    /// advances. int.Parse throws if the first argument is not a number.
    /// </summary>
    protected void setNextTalk(string[] strArrArg)
    {
        if (!ttsTypingText.bAnimeStatus){ AudioManager.instance._Play("button");}
        int iArg = int.Parse(strArrArg[0]);
        ctrlTalk(iArg);
    }

    /// <summary>
    /// Like ctrlTalk, a tap during typing only speeds the text up. Only a tap after typing ends
    /// hides the talk and starts the fade out of the scene.
    /// </summary>
    protected void setEndTalk(string[] strArrArg)
    {
        //最速処理
        if (ttsTypingText.bAnimeStatus)
        {
            //最速リターン
            ttsTypingText.fIntervalQ = ttsTypingText.fFastSpeedText;
            return;
        }

        AudioManager.instance._Play("button");

        setInitTalk();
        //①画面フェードイン
        StartCoroutine("scFadeIn");

        //OPだから表示が消える
    }

    protected void setInitTalk()
    {
        goMask.SetActive(false);
    }

    #endregion

    #region "画像操作"
    /// <summary>
    /// An empty or null number leaves the previous character shown. "1" to "4" pick that atlas for
    /// both face and body. Any other value clears both atlases and hides the three objects, but
    /// still sets the name sprite.
    /// </summary>
    private void setChara(string strCharaNum)
    {
        if (strCharaNum == string.Empty || strCharaNum == null)
        {
            return;
        }

        onOffCharObj(true);

        //歯とは意味分からないけどここで
        switch (strCharaNum)
        {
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
            default:
                uisCharFace.atlas = null;
                uisCharBody.atlas = null;
                onOffCharObj(false);
                break;
        }

        uisCharName.spriteName = "serifu" + strCharaNum;
    }

    /// <summary>
    /// Example: face "3" with character "2" gives sprite "Chara2_3".
    /// </summary>
    private void setFace(string strFaceNum, string strCharaNum)
    {
        if (strFaceNum == string.Empty || strFaceNum == null)
        {
            return;
        }

        uisCharFace.spriteName = "Chara" + strCharaNum + "_" + strFaceNum;
    }

    private void setBody(string strBodyNum)
    {
        if (strBodyNum == string.Empty || strBodyNum == null)
        {
            return;
        }

        uisCharBody.spriteName = "Chara" + strBodyNum;
    }

    private void onOffCharObj(bool bFlag = true)
    {
        goCharName.SetActive(bFlag);
        goCharFace.SetActive(bFlag);
        goCharBody.SetActive(bFlag);
    }


    /// <summary>
    /// Each call raises iFadeTmpNo before starting the coroutine, so the coroutine sees 1 on the
    /// first fade and 2 on the second. The tween is reset first so it replays from its start every
    /// time.
    /// </summary>
    private void whiteFadeInOut()
    {
        iFadeTmpNo++;
        goTalkCommon.SetActive(false);
        goAllNonActive.SetActive(true);
        goWhiteFadeInOut.GetComponent<TweenAlpha>().ResetToBeginning();
        goWhiteFadeInOut.GetComponent<TweenAlpha>().enabled = true;

        StartCoroutine("scWhiteFadeInOut");
    }

    private IEnumerator scWhiteFadeInOut()
    {
        goWhiteFadeInOut.SetActive(true);

        // Both branches last 3 s. On the second fade, "bg02" is set at 1.5 s, overriding the
        // column-5 sprite that ctrlTalk set just before.
        if (iFadeTmpNo == 2)
        {
            yield return new WaitForSeconds(1.5f);
            uisMainImg.spriteName = "bg02";
            yield return new WaitForSeconds(1.5f);
        }
        else
        {
            yield return new WaitForSeconds(3.0f);
        }

        goTalkCommon.SetActive(true);
        goAllNonActive.SetActive(false);
    }

    /// <summary>
    /// Started by its name string, so renaming this method stops both callers from finding it.
    /// After 2 s it sets the scene and stage on AppManager before calling setMoveScene.
    /// </summary>
    private IEnumerator scFadeIn()
    {
        goTalkCommon.SetActive(false);
        goFadeIn.SetActive(true);

        yield return new WaitForSeconds(2.0f);

        AppManager.instance.strLoadScene = "Game";
        AppManager.instance.iChallengeStgNum = 1;
        AppManager.instance.setMoveScene("Load");

    }

    /// <summary>
    /// Goes straight to scFadeIn without reading any further rows.
    /// </summary>
    public void nextScene()
    {

        AudioManager.instance._Play("button");
        StartCoroutine("scFadeIn");
    }

    #endregion
}
