/*
 * Runs one game stage as a subclass of StgBase. StartStg registers the audio clips and opens with
 * the BgOsiire overlay on top of the Bg02 prefab. Each numbered view is then built by a
 * setObjBaseBgN/setObjOpteBgN pair, and setFooterBtnParamOpt binds the footer arrows for the
 * current iNowBg. Taps arrive as string keys in setBgCollider and setPlayCameraTap, which replace
 * goBg, open zoom views in goZmBg and popups in goItemUseQuestion, and add or remove names in
 * listItem. Puzzle handlers for the dial, calendar, candles and item combination consume and grant
 * items, and scGoToResult saves progress and loads the Result scene.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using MyLib;
using static MyLib.MyDT;

public class Stg6 : StgBase
{
    /// <summary>
    /// Overlay kept apart from goBg, so goBg can be destroyed and rebuilt behind it. The
    /// setObjBaseBgOsiire variants fill it from one of four prefabs. Its TweenAlpha is enabled when
    /// the player leaves through an Out key, and scEnKaijyoTalk drives its TweenPosition.
    /// </summary>
    GameObject goBgOsiire;
    GameObject goYuurei;
    /// <summary>
    /// Calendar page index, starting at 1. setKarendaAction raises it to 2, 3 and 4, building
    /// sprite names from it, and on reaching 5 sets it back to 1 and closes the zoom.
    /// </summary>
    private int iKarendaCounter = 1;
    private int iOsiireTouchCouter;
    private TweenPosition twpPhoneTalk;
    /// <summary>
    /// Three-state tap cycle for tapYuurei: 0, then 1, then 2, and back to 0 after the tweens
    /// start. moveViewEndOption also resets it to 0 after every view move.
    /// </summary>
    private int iYuureiTapCounter;

    /// <summary>
    /// Set the first time closeSNSOpt receives 10 (and, for the next field, 11), so the follow-up
    /// talk plays once and later closes only hide the header overlay.
    /// </summary>
    private bool bFirstSNSFinished;
    private bool bSecondSNSFinished;

    /// <summary>
    /// Single slot for whichever question popup is open. Every answer handler destroys the object
    /// and sets the field to null, so setBottomObj can fill it again for the next popup.
    /// </summary>
    GameObject goItemUseQuestion;
    bool bUseItem30;

    private bool bAkaiitoTalk;
    private bool bCallTalk;
    private bool bBloodClean;
    private bool bNuigurumeGet;
    /// <summary>
    /// Set by scRousokuFireClear. After that, setObjOpteBg14 hides the lighter, the "rousoku" tap
    /// opens the lit-candle zoom instead of the puzzle, and destroyZmItemOpt starts talk 8.
    /// </summary>
    private bool bRousokuClear;

    private bool bScTVOFFTalk;
    /// <summary>
    /// Set by scTVOFFTalk. While it is false, setGoToOsiire turns the TVOn object off and returns
    /// early.
    /// </summary>
    private bool bTVStatus;

    private bool bUseItem2ToYuurei;

    GameObject goPenlight;

    private bool bItem6Gousei;
    private bool bItem9Gousei;
    private bool bItem33Gousei;

    /// <summary>
    /// Set the first time setOsiireOpen opens the overlay while the onnnanoko sprite is enabled.
    /// setGoToOsiire later reads it to switch the TV on and show that sprite again.
    /// </summary>
    private bool bOnePeaceTvIn;

    /// <summary>
    /// Set at the end of scNozokianaAction. After that, setNozokiana ends the game instead of
    /// reopening the question, and the "ribingu" camera tap shows the still images while no
    /// countdown runs.
    /// </summary>
    private bool bScNozokianaFirstAction;

    private bool bUseKeyToRyousinSinsitu;
        

    /// <summary>
    /// Current digit of each of the four dial wheels, kept in 0..9 by the wrap in setDaiyaru.
    /// closeDaiyaru and scDaiyaruLockOpen reset all four to 0.
    /// </summary>
    private int iDaiyaruCounterFour = 0;
    private int iDaiyaruCounterThree = 0;
    private int iDaiyaruCounterTwo = 0;
    private int iDaiyaruCounterOne = 0;

    /// <summary>
    /// Set when the matching wheel is first turned. setDaiyaru checks the combination only once all
    /// four are true, and closeDaiyaru does not clear them.
    /// </summary>
    private bool bDaiyaruFour;
    private bool bDaiyaruThree;
    private bool bDaiyaruTwo;
    private bool bDaiyaruOne;


    /// <summary>
    /// Toggled between 0 and 1 by closeDoorEvent. It chooses the talk in scDoorEventActionFirst and
    /// the ending in setDoorEventActionAnser.
    /// </summary>
    private int iDoorEventCounter;


    /// <summary>
    /// Must be true for the "bgzoom_syasintate" tap to accept item16.
    /// </summary>
    private bool bOrugoruSing;
    /// <summary>
    /// Order in which candles were lit, as numbers joined by "_". It is null until the first candle
    /// and is set back to null by closeRousoku. chkRousokuFire compares it with the target sequence
    /// after every tap.
    /// </summary>
    private string strRousokuFire;

    #region ゲーム処理
    protected override void AwakeStg()
    {
    }

    /// <summary>
    /// Start-up order: setFirstItemBox, then the Bg02 prefab into goBg, then the overlay from
    /// setObjBaseBgOsiire. iNowBg is set to Bg01, so footer bindings made later follow view 1 even
    /// though Bg02 is what lies behind the overlay.
    /// </summary>
    protected override void StartStg()
    {
        iNowBg = (int)EnumBgNumber.Bg01;
        // While this stays 12, setOsiireOpen only plays talk 10 and returns. Exits appear there
        // once the value is above 3 and no longer 12.
        iPhoneTalkState = 12;
        //背景表示
        setFirstItemBox();
        setBottomObj("Game/Bg/Bg02", ref goBg);
        //背面 Bg02 初期化
        GameObject.Find("TVOn").GetComponent<TVSuna>().bTvSuna = false;
        GameObject.Find("TVOn").GetComponent<TVSuna>().enabled = false;
        GameObject.Find("TVOn").GetComponent<UISprite>().enabled = false;

        // While bOsiireIn is true, the "katen" tap is ignored. The Out keys and setGoToOsiire
        // switch it.
        bOsiireIn = true;
        setObjBaseBgOsiire();

        GC_GameManager.goStgTitle.GetComponent<UISprite>().spriteName = "stage_title6";
        GC_GameManager.goHeaderOff.SetActive(true);
        GC_GameManager.goMask.SetActive(true);
        setCsvData();
        // The string form of StartCoroutine passes 5f as fTime, so scStgStart waits five seconds
        // and then starts talk 1.
        StartCoroutine("scStgStart", 5f);
        bYuureiEnCountMode = true;

        //SE/BGM
        AudioManager.instance._SetData("stage_BGM1", enumSoundType.BGM, false, 0.5f, true);
        AudioManager.instance._SetData("stage_BGM3", enumSoundType.BGM, false, 0.3f, true);
        AudioManager.instance._SetData("cupboard", enumSoundType.SE, false, 1f, false);
        AudioManager.instance._SetData("door_close", enumSoundType.SE, false, 0.3f, false);
        AudioManager.instance._SetData("door_key", enumSoundType.SE, false, 0.3f, false);
        AudioManager.instance._SetData("lighter", enumSoundType.SE, false, 0.3f, false);
        AudioManager.instance._SetData("candle_fire", enumSoundType.SE, false, 0.3f, false);
        AudioManager.instance._SetData("bed_open", enumSoundType.SE, false, 0.3f, false);
        AudioManager.instance._SetData("calendar", enumSoundType.SE, false, 0.3f, false);
        AudioManager.instance._SetData("study_open", enumSoundType.SE, false, 0.3f, false);
        AudioManager.instance._SetData("door_rattle", enumSoundType.SE, false, 1f, false);

        AudioManager.instance._SetData("stage_BGM2", enumSoundType.BGM, false, 0.5f, true);

        AudioManager.instance._Play("stage_BGM3");
    }
    #endregion

    #region 各背景基本表示(1)
    /// <summary>
    /// Base half of the view-1 pair: it creates goBg from the prefab and sets the title.
    /// setObjOpteBg1 must run after it because it reads goBg's children. The "Out" camera tap calls
    /// the two in that order.
    /// </summary>
    protected override void setObjBaseBg1()
    {
        setBottomObj("Game/Bg/Bg01", ref goBg);
        //タイトル
        GC_GameManager.goBgTitle.SetActive(true);
        GC_GameManager.goBgTitle.GetComponent<UISprite>().spriteName = "stage1";
    }

    protected override void setObjOpteBg1()
    {
        // Makes the way back to the overlay both visible (sprite) and tappable (collider). The Out
        // handlers set the same two flags.
        goBg.transform.FindChild("ToOsiire").gameObject.GetComponent<UISprite>().enabled = true;
        goBg.transform.FindChild("ToOsiire").gameObject.GetComponent<BoxCollider>().enabled = true;


        //フッター制御
        ctrlFooterBtnShow(false);
        GC_GameManager.C_FooterBtn.goParrent.SetActive(true);
        GC_GameManager.C_FooterBtn.goRight.SetActive(true);
        GC_GameManager.C_FooterBtn.goLeft.SetActive(true);

        chkCursor();

        if (bGameOver)
        {
            return;
        }
    }
    #endregion

    #region 押入パーツ(1,13,14,16)
    private void setObjBaseBgOsiire()
    {
        // The four overlay builders differ only in the prefab they load into goBgOsiire. This one
        // serves setGoToOsiire and StartStg, the 13 and 14 variants serve setGoToOsiire13 and
        // setGoToOsiire14, and BgOsiire4 serves setGoToOsiire16.
        setBottomObj("Game/Bg/BgOsiire", ref goBgOsiire);
    }

    private void setObjBaseBgOsiire13()
    {
        setBottomObj("Game/Bg/BgOsiire2", ref goBgOsiire);
    }

    private void setObjBaseBgOsiire14()
    {
        setBottomObj("Game/Bg/BgOsiire3", ref goBgOsiire);
    }
    #endregion

    #region 各背景基本表示(2)
    protected override void setObjBaseBg2()
    {
        setBottomObj("Game/Bg/Bg02", ref goBg);
        //タイトル
        GC_GameManager.goBgTitle.SetActive(true);
        GC_GameManager.goBgTitle.GetComponent<UISprite>().spriteName = "stage2";
    }

    /// <summary>
    /// View 2 passes false to setTvOnOff each time it is built. The arrows are bound by
    /// setFooterBtnParamOpt, which sends view 2 left to 3 and right to 1.
    /// </summary>
    protected override void setObjOpteBg2()
    {
        //善悪真逆TV設定
        setTvOnOff(false);

        //フッター制御
        GC_GameManager.C_FooterBtn.goParrent.SetActive(true);
        GC_GameManager.C_FooterBtn.goLeft.SetActive(true);
        GC_GameManager.C_FooterBtn.goRight.SetActive(true);
    }
    #endregion

    #region 各背景基本表示(3)
    protected override void setObjBaseBg3()
    {
        setBottomObj("Game/Bg/Bg03", ref goBg);
        //タイトル
        GC_GameManager.goBgTitle.SetActive(true);
        GC_GameManager.goBgTitle.GetComponent<UISprite>().spriteName = "stage3";
    }

    protected override void setObjOpteBg3()
    {
        // ToBg04 is enabled on every build of view 3. View 4 itself has no case in
        // setFooterBtnParamOpt.
        goBg.transform.FindChild("ToBg04").gameObject.SetActive(true);

        //フッター制御
        ctrlFooterBtnShow(false);
        GC_GameManager.C_FooterBtn.goParrent.SetActive(true);
        GC_GameManager.C_FooterBtn.goRight.SetActive(true);
        GC_GameManager.C_FooterBtn.goLeft.SetActive(true);
    }
    #endregion

    #region 各背景基本表示(4)
    protected override void setObjBaseBg4()
    {
        setBottomObj("Game/Bg/Bg04", ref goBg);
        //タイトル
        GC_GameManager.goBgTitle.SetActive(true);
        GC_GameManager.goBgTitle.GetComponent<UISprite>().spriteName = "stage4";
    }

    protected override void setObjOpteBg4()
    {
        // The mikan is shown only while item33 is neither held nor already used up in combination.
        // For example, after item32 is combined with item33, item33 leaves listItem, but
        // bItem33Gousei stays true, so the mikan stays hidden.
        goBg.transform.FindChild("water").gameObject.SetActive(false);
        //ミカンある
        if (!(listItem.Contains("item33") || bItem33Gousei))
        {
            goBg.transform.FindChild("mikan").gameObject.SetActive(true);
        }


        //フッター制御
        GC_GameManager.C_FooterBtn.goRight.SetActive(false);
        GC_GameManager.C_FooterBtn.goLeft.SetActive(false);
    }
    #endregion

    #region 各背景基本表示(5)
    protected override void setObjBaseBg5()
    {
        setBottomObj("Game/Bg/Bg05", ref goBg);
        //タイトル
        GC_GameManager.goBgTitle.SetActive(true);
        GC_GameManager.goBgTitle.GetComponent<UISprite>().spriteName = "stage5";
    }

    /// <summary>
    /// View 5 has only a left arrow, which setFooterBtnParamOpt binds to view 6. The genkan
    /// collider is turned off on every build, and zugara_bg5 is shown until item35 is in listItem.
    /// </summary>
    protected override void setObjOpteBg5()
    {
        //フッター制御
        GC_GameManager.C_FooterBtn.goParrent.SetActive(true);
        GC_GameManager.C_FooterBtn.goRight.SetActive(false);
        GC_GameManager.C_FooterBtn.goLeft.SetActive(true);

        chkCursor();
        goBg.transform.FindChild("genkan").gameObject.GetComponent<BoxCollider>().enabled = false;
        if (!listItem.Contains("item35"))
        {
            goBg.transform.FindChild("zugara_bg5").gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Runs one second after closeDoorEvent has already changed iDoorEventCounter. So the first
    /// close (0 becomes 1) plays talk 48, the next close (1 becomes 0) plays talk 47 and restarts
    /// the genkan TweenPosition, and so on alternately.
    /// </summary>
    IEnumerator scDoorEventActionFirst()
    {
        yield return new WaitForSeconds(1f);

        //iDoorEventCounter=0 なら最初
        if (iDoorEventCounter == 0)
        {
            chkCursor();
            ctrlTalk(47, true);
            goBg.transform.FindChild("genkan").gameObject.GetComponent<TweenPosition>().enabled = true;
        }
        //キーロック中
        else if (iDoorEventCounter == 1)
        {
            chkCursor();            
            ctrlTalk(48, true);
        }
    }

    /// <summary>
    /// The header overlay goes on first, and goAllNotActive is switched off only after the 1.5 s
    /// wait, just before the question popup is created.
    /// </summary>
    IEnumerator scDoorEventAction()
    {
        GC_GameManager.goHeaderOff.SetActive(true);
        yield return new WaitForSeconds(1.5f);
        GC_GameManager.goAllNotActive.SetActive(false);
        setBottomObj("Game/PopUp/doorEventQuestion", ref goItemUseQuestion);
    }

    /// <summary>
    /// The ending is chosen by iDoorEventCounter, not by which button was pressed: 0 leads to the
    /// game-over coroutine and 1 to the door-open one. goAllNotActive is switched on first to block
    /// taps during either coroutine.
    /// </summary>
    private void setDoorEventActionAnser()
    {
        GC_GameManager.goAllNotActive.SetActive(true);
        Destroy(goItemUseQuestion);
        goItemUseQuestion = null;

        //NO選択時
        if(iDoorEventCounter == 0)
        {
            StartCoroutine("scDoorEventWrong");
        }
        //YES選択時
        else
        {
            StartCoroutine("scDoorEventTrue");
        }
    }

    //外で幽霊に捕まる
    IEnumerator scDoorEventWrong()
    {
        goBg.transform.FindChild("genkan").gameObject.GetComponent<TweenAlpha>().enabled = true;

        yield return new WaitForSeconds(3f);

        setGameOverNonTalk();
    }

    //ドア開く表現
    IEnumerator scDoorEventTrue()
    {
        goBg.transform.FindChild("genkan").gameObject.GetComponent<TweenAlpha>().enabled = true;
        yield return new WaitForSeconds(3f);
        goBg.transform.FindChild("yurika").gameObject.SetActive(true);
        yield return new WaitForSeconds(2f);
        goBg.transform.FindChild("yurika").gameObject.SetActive(false);
        goBg.transform.FindChild("genkan").GetComponent<TweenAlpha>().enabled = true;
        goBg.transform.FindChild("genkan").GetComponent<TweenAlpha>().from = 1f;
        goBg.transform.FindChild("genkan").GetComponent<TweenAlpha>().to = 1f;        
        ctrlTalk(9, true);
    }

    //玄関から出ようとする
    private void closeDoorEvent()
    {
        if (iDoorEventCounter == 0)
        {
            Destroy(goItemUseQuestion);
            goItemUseQuestion = null;
            iDoorEventCounter++;
            goBg.transform.FindChild("genkan").gameObject.GetComponent<TweenPosition>().enabled = false;
            StartCoroutine("scDoorEventActionFirst");
        }
        else
        {
            Destroy(goItemUseQuestion);
            goItemUseQuestion = null;
            iDoorEventCounter = 0;
            StartCoroutine("scDoorEventActionFirst");
        }
    }
    #endregion

    #region 各背景基本表示(6)
    protected override void setObjBaseBg6()
    {
        setBottomObj("Game/Bg/Bg06", ref goBg);
        //タイトル
        GC_GameManager.goBgTitle.SetActive(true);
        GC_GameManager.goBgTitle.GetComponent<UISprite>().spriteName = "stage6";
    }

    /// <summary>
    /// Each build resets the tobira sprite to bg06_1 and hides onepeace, so whatever changed
    /// earlier on view 6 is shown from its starting look.
    /// </summary>
    protected override void setObjOpteBg6()
    {
        //フッター制御
        GC_GameManager.C_FooterBtn.goParrent.SetActive(true);
        GC_GameManager.C_FooterBtn.goRight.SetActive(true);
        GC_GameManager.C_FooterBtn.goLeft.SetActive(true);

        goBg.transform.FindChild("tobira").gameObject.GetComponent<UISprite>().spriteName = "bg06_1";
        goBg.transform.FindChild("onepeace").gameObject.SetActive(false);
    }
    #endregion

    #region 各背景基本表示(7)
    protected override void setObjBaseBg7()
    {
        setBottomObj("Game/Bg/Bg07", ref goBg);
        //タイトル
        GC_GameManager.goBgTitle.SetActive(true);
        GC_GameManager.goBgTitle.GetComponent<UISprite>().spriteName = "stage7";
    }

    /// <summary>
    /// kibako is hidden here, and the "kibako" tap handler also hides it after granting item17.
    /// </summary>
    protected override void setObjOpteBg7()
    {
        goBg.transform.FindChild("kibako").gameObject.SetActive(false);

        goBg.transform.FindChild("bloodunderkey").gameObject.SetActive(false);


        //フッター制御
        GC_GameManager.C_FooterBtn.goParrent.SetActive(true);
        GC_GameManager.C_FooterBtn.goRight.SetActive(false);
        GC_GameManager.C_FooterBtn.goLeft.SetActive(true);
    }
    #endregion

    #region 各背景基本表示(8)
    protected override void setObjBaseBg8()
    {
        setBottomObj("Game/Bg/Bg08", ref goBg);
        //タイトル
        GC_GameManager.goBgTitle.SetActive(true);
        GC_GameManager.goBgTitle.GetComponent<UISprite>().spriteName = "stage8";
    }

    protected override void setObjOpteBg8()
    {
        //フッター制御
        GC_GameManager.C_FooterBtn.goParrent.SetActive(true);
        GC_GameManager.C_FooterBtn.goRight.SetActive(true);
        GC_GameManager.C_FooterBtn.goLeft.SetActive(false);
    }
    #endregion

    #region 各背景基本表示(9)
    protected override void setObjBaseBg9()
    {
        setBottomObj("Game/Bg/Bg09", ref goBg);
        //タイトル
        GC_GameManager.goBgTitle.SetActive(true);
        GC_GameManager.goBgTitle.GetComponent<UISprite>().spriteName = "stage9";
    }

    protected override void setObjOpteBg9()
    {
        //フッター制御
        GC_GameManager.C_FooterBtn.goParrent.SetActive(true);
        GC_GameManager.C_FooterBtn.goRight.SetActive(true);
        GC_GameManager.C_FooterBtn.goLeft.SetActive(false);
    }
    #endregion

    #region 各背景基本表示(10)
    protected override void setObjBaseBg10()
    {
        setBottomObj("Game/Bg/Bg10", ref goBg);
        //タイトル
        GC_GameManager.goBgTitle.SetActive(true);
        GC_GameManager.goBgTitle.GetComponent<UISprite>().spriteName = "stage10";
    }

    protected override void setObjOpteBg10()
    {
        //フッター制御
        GC_GameManager.C_FooterBtn.goParrent.SetActive(true);
        GC_GameManager.C_FooterBtn.goRight.SetActive(false);
        GC_GameManager.C_FooterBtn.goLeft.SetActive(true);
    }
    #endregion

    #region 各背景基本表示(11)
    protected override void setObjBaseBg11()
    {
        setBottomObj("Game/Bg/Bg11", ref goBg);
        //タイトル
        GC_GameManager.goBgTitle.SetActive(true);
        GC_GameManager.goBgTitle.GetComponent<UISprite>().spriteName = "stage11";
    }

    protected override void setObjOpteBg11()
    {
        //フッター制御
        GC_GameManager.C_FooterBtn.goParrent.SetActive(true);
        GC_GameManager.C_FooterBtn.goRight.SetActive(true);
        GC_GameManager.C_FooterBtn.goLeft.SetActive(false);
    }
    #endregion

    #region 各背景基本表示(12)
    protected override void setObjBaseBg12()
    {
        setBottomObj("Game/Bg/Bg12", ref goBg);
        //タイトル
        GC_GameManager.goBgTitle.SetActive(true);
        GC_GameManager.goBgTitle.GetComponent<UISprite>().spriteName = "stage12";
    }

    protected override void setObjOpteBg12()
    {
        // Both children are enabled on every build. Their taps ("syasintate" and "orugoruunder")
        // open the zoom with talk 22 or play talk 23.
        goBg.transform.FindChild("syasintate").gameObject.SetActive(true);
        goBg.transform.FindChild("orugoruunder").gameObject.SetActive(true);

        //フッター制御
        GC_GameManager.C_FooterBtn.goParrent.SetActive(true);
        GC_GameManager.C_FooterBtn.goRight.SetActive(false);
        GC_GameManager.C_FooterBtn.goLeft.SetActive(true);
    }
    #endregion

    #region 各背景基本表示(13)
    protected override void setObjBaseBg13()
    {
        setBottomObj("Game/Bg/Bg13", ref goBg);
        //タイトル
        GC_GameManager.goBgTitle.SetActive(true);
        GC_GameManager.goBgTitle.GetComponent<UISprite>().spriteName = "stage13";
    }

    protected override void setObjOpteBg13()
    {
        //フッター制御
        GC_GameManager.C_FooterBtn.goParrent.SetActive(true);
        GC_GameManager.C_FooterBtn.goRight.SetActive(true);
        GC_GameManager.C_FooterBtn.goLeft.SetActive(false);
    }
    #endregion

    #region 各背景基本表示(14)
    protected override void setObjBaseBg14()
    {
        setBottomObj("Game/Bg/Bg14", ref goBg);
        //タイトル
        GC_GameManager.goBgTitle.SetActive(true);
        GC_GameManager.goBgTitle.GetComponent<UISprite>().spriteName = "stage14";
    }

    /// <summary>
    /// The lighter is hidden once item32 is held or the candle puzzle is solved, which removes
    /// item32 from listItem. syuunou opens the dial zoom when tapped.
    /// </summary>
    protected override void setObjOpteBg14()
    {
        if (listItem.Contains("item32") || bRousokuClear)
        {
            goBg.transform.FindChild("lighter").gameObject.SetActive(false);
        }

        goBg.transform.FindChild("syuunou").gameObject.SetActive(true);

        //フッター制御
        GC_GameManager.C_FooterBtn.goParrent.SetActive(true);
        GC_GameManager.C_FooterBtn.goRight.SetActive(false);
        GC_GameManager.C_FooterBtn.goLeft.SetActive(false);
    }
    #endregion

    #region 各背景基本表示(15)
    protected override void setObjBaseBg15()
    {
        setBottomObj("Game/Bg/Bg15", ref goBg);
        //タイトル
        GC_GameManager.goBgTitle.SetActive(true);
        GC_GameManager.goBgTitle.GetComponent<UISprite>().spriteName = "stage15";
    }

    protected override void setObjOpteBg15()
    {
        // koukannikki is shown until bKakusiItem25 is set. destroyZmItemOpt checks the same flag
        // to show the hidden-item panel once.
        if (!bKakusiItem25)
        {
            goBg.transform.FindChild("koukannikki").gameObject.SetActive(true);
        }

        //フッター制御
        GC_GameManager.C_FooterBtn.goParrent.SetActive(true);
        GC_GameManager.C_FooterBtn.goRight.SetActive(false);
        GC_GameManager.C_FooterBtn.goLeft.SetActive(true);
    }
    #endregion

    #region 各背景基本表示(16)
    protected override void setObjBaseBg16()
    {
        setBottomObj("Game/Bg/Bg16", ref goBg);
        //タイトル
        GC_GameManager.goBgTitle.SetActive(true);
        GC_GameManager.goBgTitle.GetComponent<UISprite>().spriteName = "stage16";
    }

    protected override void setObjOpteBg16()
    {
        //フッター制御
        GC_GameManager.C_FooterBtn.goParrent.SetActive(true);
        GC_GameManager.C_FooterBtn.goRight.SetActive(true);
        GC_GameManager.C_FooterBtn.goLeft.SetActive(false);
    }
    #endregion

    #region 押入パーツ(16)
    private void setObjBaseBgOsiire16()
    {
        setBottomObj("Game/Bg/BgOsiire4", ref goBgOsiire);
    }
    #endregion

    #region フッター方向制御
    /// <summary>
    /// Binds the footer arrows to moveView targets for the current iNowBg. Views 1, 2 and 3 form a
    /// ring: from 1, left goes to 2 and right to 3; from 2, left goes to 3 and right to 1. The
    /// other views pair off (5-6, 6-9, 7-8, 10-11, 12-13, 15-16), and each Opte method hides the
    /// arrow that has no binding here. Bg04 and Bg14 have no case, so their Opte methods hide both
    /// arrows.
    /// </summary>
    protected override void setFooterBtnParamOpt()
    {
        switch (iNowBg)
        {
            case (int)EnumBgNumber.Bg01:
                MyMethod.setBm(ref GC_GameManager.C_FooterBtn.goLeft, "moveView", EnumBtnTarget.SceneManager, new string[] { "2" });
                MyMethod.setBm(ref GC_GameManager.C_FooterBtn.goRight, "moveView", EnumBtnTarget.SceneManager, new string[] { "3" });
                break;
            case (int)EnumBgNumber.Bg02:
                MyMethod.setBm(ref GC_GameManager.C_FooterBtn.goLeft, "moveView", EnumBtnTarget.SceneManager, new string[] { "3" });
                MyMethod.setBm(ref GC_GameManager.C_FooterBtn.goRight, "moveView", EnumBtnTarget.SceneManager, new string[] { "1" });
                break;
            case (int)EnumBgNumber.Bg03:
                MyMethod.setBm(ref GC_GameManager.C_FooterBtn.goLeft, "moveView", EnumBtnTarget.SceneManager, new string[] { "1" });
                MyMethod.setBm(ref GC_GameManager.C_FooterBtn.goRight, "moveView", EnumBtnTarget.SceneManager, new string[] { "2" });
                break;
            case (int)EnumBgNumber.Bg05:
                MyMethod.setBm(ref GC_GameManager.C_FooterBtn.goLeft, "moveView", EnumBtnTarget.SceneManager, new string[] { "6" });
                break;
            case (int)EnumBgNumber.Bg06:
                MyMethod.setBm(ref GC_GameManager.C_FooterBtn.goLeft, "moveView", EnumBtnTarget.SceneManager, new string[] { "9" });
                MyMethod.setBm(ref GC_GameManager.C_FooterBtn.goRight, "moveView", EnumBtnTarget.SceneManager, new string[] { "5" });
                break;
            case (int)EnumBgNumber.Bg07:
                MyMethod.setBm(ref GC_GameManager.C_FooterBtn.goLeft, "moveView", EnumBtnTarget.SceneManager, new string[] { "8" });
                break;
            case (int)EnumBgNumber.Bg08:
                MyMethod.setBm(ref GC_GameManager.C_FooterBtn.goRight, "moveView", EnumBtnTarget.SceneManager, new string[] { "7" });
                break;
            case (int)EnumBgNumber.Bg09:
                MyMethod.setBm(ref GC_GameManager.C_FooterBtn.goRight, "moveView", EnumBtnTarget.SceneManager, new string[] { "6" });
                break;
            case (int)EnumBgNumber.Bg10:
                MyMethod.setBm(ref GC_GameManager.C_FooterBtn.goLeft, "moveView", EnumBtnTarget.SceneManager, new string[] { "11" });
                break;
            case (int)EnumBgNumber.Bg11:
                MyMethod.setBm(ref GC_GameManager.C_FooterBtn.goRight, "moveView", EnumBtnTarget.SceneManager, new string[] { "10" });
                break;
            case (int)EnumBgNumber.Bg12:
                MyMethod.setBm(ref GC_GameManager.C_FooterBtn.goLeft, "moveView", EnumBtnTarget.SceneManager, new string[] { "13" });
                break;
            case (int)EnumBgNumber.Bg13:
                MyMethod.setBm(ref GC_GameManager.C_FooterBtn.goRight, "moveView", EnumBtnTarget.SceneManager, new string[] { "12" });
                break;
            case (int)EnumBgNumber.Bg15:
                MyMethod.setBm(ref GC_GameManager.C_FooterBtn.goLeft, "moveView", EnumBtnTarget.SceneManager, new string[] { "16" });
                break;
            case (int)EnumBgNumber.Bg16:
                MyMethod.setBm(ref GC_GameManager.C_FooterBtn.goRight, "moveView", EnumBtnTarget.SceneManager, new string[] { "15" });
                break;
        }
    }
    #endregion

    #region 各背景コライダー判定
    /// <summary>
    /// Dispatches a tapped collider by the key in strArrArg[0]. Navigation keys either call
    /// moveView with a view number or start a stair fade coroutine. Other keys flip sprites on
    /// goBg, open a zoom into goZmBg, open a popup into goItemUseQuestion, or add and remove items
    /// in listItem. chkCursor runs first for every key.
    /// </summary>
    protected override void setBgCollider(string[] strArrArg)
    {
        chkCursor();

        switch (strArrArg[0])
        {
            case "katen":
                // The curtain is inert while the overlay is active. Otherwise each tap flips the
                // sprite between bg02_1 and bg02_2.
                if (bOsiireIn)
                {
                    return;
                }
                
                AudioManager.instance._Play("curtain");
                //衝立
                if (goBg.transform.FindChild("katen").GetComponent<UISprite>().spriteName == "bg02_1")
                {
                    goBg.transform.FindChild("katen").GetComponent<UISprite>().spriteName = "bg02_2";
                }
                else
                {
                    goBg.transform.FindChild("katen").GetComponent<UISprite>().spriteName = "bg02_1";
                }

                break;
            case "ToGenkan":
                moveView(new string[] { "5" });
                break;
            case "kitchen":
                        moveView(new string[] { "4" });
                break;
            case "Out":
                    // Rebuilds view 1 by hand instead of through moveView. setFooterBtnParamOpt
                    // then binds the arrows from whatever iNowBg already holds, and bOsiireIn is
                    // cleared last so curtain taps work again.
                    Destroy(goBg);
                    goBg = null;
                    //背景表示
                    setBottomObj("Game/Bg/Bg01", ref goBg);
                    goBg.transform.FindChild("ToOsiire").gameObject.GetComponent<UISprite>().enabled = true;
                    goBg.transform.FindChild("ToOsiire").gameObject.GetComponent<BoxCollider>().enabled = true;
                    goBgOsiire.GetComponent<TweenAlpha>().enabled = true;


                    GC_GameManager.C_FooterBtn.goParrent.SetActive(true);
                    GC_GameManager.C_FooterBtn.goLeft.SetActive(true);
                    GC_GameManager.C_FooterBtn.goRight.SetActive(true);
                    GC_GameManager.goBgTitle.SetActive(true);

                    GC_GameManager.goBgTitle.GetComponent<UISprite>().spriteName = "stage1";
                    setFooterBtnParamOpt();                    
                    bOsiireIn = false;
                break;
            case "ribingu":
                Destroy(goBg);
                goBg = null;
                moveView(new string[] { "1" });
                break;
            case "kaidan":
                // The fade prefab is added at once, and scKaidanTo9 waits 1.8 s with the stair
                // sound before destroying goBg and moving to view 9. "nikairouka" does the same
                // toward view 10.
                setBottomObj("Common/BlackFadeInOut2");
                StartCoroutine("scKaidanTo9");
                break;
            case "senmenjyo":
                        moveView(new string[] { "7" });
                break;
            case "nikairouka":
                    setBottomObj("Common/BlackFadeInOut2");
                    StartCoroutine("scKaidanTo10");
                break;
            case "rouka":
                        moveView(new string[] { "6" });
                break;
            case "jisitu":
                AudioManager.instance._Play("door_open");
                moveView(new string[] { "12" });
                chkCursor();
                break;
            case "jisituback":
                //カウントダウン中,item16獲得時
                if (!bCountDownKaijyo && listItem.Contains("item16"))
                {
                    ctrlTalk(38, true);
                    return;
                }
                moveView(new string[] { "10" });
                break;
            case "nikairoukaback":
                moveView(new string[] { "10" });
                break;
            case "syosai":
                AudioManager.instance._Play("door_open");
                        moveView(new string[] { "15" });
                break;
            case "ryousinsinnsitu":
                AudioManager.instance._Play("door_open");
                    moveView(new string[] { "14" });
                break;

            #region 12
            case "futon":
                AudioManager.instance._Play("futon");
                // Opening the futon (bg12_1 to bg12_2) reveals zugara only if item34 is not yet
                // held. Closing it always hides zugara.
                if (goBg.transform.FindChild("futon").GetComponent<UISprite>().spriteName == "bg12_1")
                {
                    goBg.transform.FindChild("futon").GetComponent<UISprite>().spriteName = "bg12_2";
                    //件の風呂敷
                    if (!listItem.Contains("item34"))
                    {
                        goBg.transform.FindChild("zugara").gameObject.SetActive(true);
                    }
                }
                else
                {
                    goBg.transform.FindChild("futon").GetComponent<UISprite>().spriteName = "bg12_1";
                    goBg.transform.FindChild("zugara").gameObject.SetActive(false);
                }
                            
                break;
            case "isu":
                AudioManager.instance._Play("chair");
                // Switching between bg12_3 and an empty sprite name makes the chair appear and
                // disappear.
                if (goBg.transform.FindChild("isu").GetComponent<UISprite>().spriteName == "bg12_3")
                {
                    goBg.transform.FindChild("isu").GetComponent<UISprite>().spriteName = string.Empty;
                }
                else
                {
                    goBg.transform.FindChild("isu").GetComponent<UISprite>().spriteName = "bg12_3";
                }
                            
                break;
            #endregion

            #region 13
            case "blood":
                // The popup's yes answer goes to setBloodClean, which disables this collider so
                // the question cannot be opened again.
                setBottomObj("Game/PopUp/bloodcleanQuestion", ref goItemUseQuestion);
                break;

            case "rouka_akaiito":
                ctrlTalk(50, true);
                break;
            #endregion

            #region 14
            case "ryousinPic":
                //ある時
                if (listItem.Contains("item16"))
                {
                    setBottomObj("Game/ZmBg/bgzoom_ryousinPic", ref goZmBg);

                    goZmBg.transform.FindChild("blood").gameObject.SetActive(false);
                    goZmBg.transform.FindChild("pic_hahen").gameObject.SetActive(false);

                    ctrlTalk(24, true);
                }
                else
                {
                    setBottomObj("Game/ZmBg/bgzoom_ryousinPic", ref goZmBg);
                    ctrlTalk(24, true);
                }
                break;
            case "syuunou":
                AudioManager.instance._Play("bed_open");
                // Opens the dial zoom that setDaiyaru reads its four wheel children from, with the
                // close mark shown, hankati hidden and the gray screen behind it.
                setBottomObj("Game/ZmBg/bgzoom_daiyaruOpen", ref goZmBg);
                goZmBg.transform.FindChild("batu_daiyaru").gameObject.SetActive(true);
                goZmBg.transform.FindChild("hankati").gameObject.SetActive(false);

                GC_GameManager.goGrayScreen.SetActive(true);
                break;

            case "karenda":
                setBottomObj("Game/ZmBg/bgzoom_karenda", ref goZmBg);
                GC_GameManager.goGrayScreen.SetActive(true);
                break;


            case "hankati":
                //会話が残っていたら
                if (GC_GameManager.C_TalkObj.goParrent.activeSelf)
                {
                    return;
                }

                Destroy(goZmBg);
                goZmBg = null;
                ctrlGetItem(new string[] { "itemF15" });
                break;
            #endregion

            case "bgzoom_ryousinPic":
                // Acts only when item15 is the selected item. It hides the blood, disables the
                // zoom's own collider and enables the collider on pic_hahen, which the
                // "kirehasiPic" tap then uses. item15 is consumed: its icon is destroyed, it is
                // removed from listItem and the item box is rebuilt.
                if (!GC_GameManager.bItemSelect)
                {
                    return;
                }

                if (GC_GameManager.bItemSelect && strItemNameForUse != "item15")
                {
                    return;
                }

                if (GC_GameManager.bItemSelect && strItemNameForUse == "item15")
                {
                    goZmBg.transform.FindChild("blood").gameObject.SetActive(false);
                    goZmBg.transform.FindChild("batu_daiyaru").gameObject.SetActive(false);
                    goZmBg.GetComponent<BoxCollider>().enabled = false;
                    goZmBg.transform.FindChild("pic_hahen").gameObject.GetComponent<BoxCollider>().enabled = true;                    
                    chkOffSelectItemHide();
                    Destroy(GameObject.Find("item15icon(Clone)"));
                    listItem.Remove("item15");
                    setFirstItemBox();
                }
                break;

            case "kirehasiPic":
                // item16 is granted only once the blood child is inactive, which happens after
                // item15 is used on this zoom.
                if (!goZmBg.transform.FindChild("blood").gameObject.activeSelf)
                {
                    Destroy(goZmBg);
                    goZmBg = null;
                    GC_GameManager.goGrayScreen.SetActive(false);
                    ctrlGetItem(new string[] { "item16" });
                }

                break;

            case "syasintate":
                setBottomObj("Game/ZmBg/bgzoom_syasintate2", ref goZmBg);
                ctrlTalk(22, true);
                goZmBg.transform.FindChild("batu_daiyaru").gameObject.SetActive(false);
                GC_GameManager.goGrayScreen.SetActive(true);
                
                break;

            case "orugoruunder":
                ctrlTalk(23, true);

                break;

            case "bgzoom_syasintate":
                // Needs item16 selected and bOrugoruSing true. It then rebuilds the zoom from
                // bgzoom_syasintate2 and turns goAllNotActive on.
                if (!GC_GameManager.bItemSelect)
                {
                    return;
                }

                if (GC_GameManager.bItemSelect && strItemNameForUse != "item16")
                {
                    return;
                }

                if (GC_GameManager.bItemSelect && strItemNameForUse == "item16" && bOrugoruSing)
                {
                    AudioManager.instance._Play("photo_fit");
                    Destroy(goZmBg);
                    goZmBg = null;
                    setBottomObj("Game/ZmBg/bgzoom_syasintate2", ref goZmBg);

                    GC_GameManager.goAllNotActive.SetActive(true);
                }
                break;

            case "syokidana":
                setBottomObj("Game/ZmBg/bgzoom_syokidana", ref goZmBg);
                GC_GameManager.goGrayScreen.SetActive(true);
                break;

            // The four cupboard keys slide the left door between x 0 and 187.38, or the right door
            // between 0 and -187.38. ResetToBeginning comes before from and to are set so the
            // tween restarts from the new start value. Collider changes keep one door open at a
            // time: opening left leaves only the root collider on, and opening right leaves only
            // right_return on. Each return re-enables left and right.
            case "bgzoom_syokidana_left":
                AudioManager.instance._Play("cupboard");                
                GC_GameManager.goAllNotActive.SetActive(true);
                twpTmp = goZmBg.transform.FindChild("left").gameObject.GetComponent<TweenPosition>();
                goZmBg.GetComponent<BoxCollider>().enabled = true;
                goZmBg.transform.FindChild("left").gameObject.GetComponent<BoxCollider>().enabled = false;
                goZmBg.transform.FindChild("right_return").gameObject.GetComponent<BoxCollider>().enabled = false;
                goZmBg.transform.FindChild("right").gameObject.GetComponent<BoxCollider>().enabled = false;
                twpTmp.ResetToBeginning();
                twpTmp.from.x = 0f;
                twpTmp.to.x = 187.38f;
                twpTmp.enabled = true;
                break;

            case "bgzoom_syokidana_retrun":
                AudioManager.instance._Play("cupboard");
                GC_GameManager.goAllNotActive.SetActive(true);
                goZmBg.GetComponent<BoxCollider>().enabled = false;
                twpTmp = goZmBg.transform.FindChild("left").gameObject.GetComponent<TweenPosition>();
                goZmBg.transform.FindChild("left").gameObject.GetComponent<BoxCollider>().enabled = true;
                goZmBg.transform.FindChild("right_return").gameObject.GetComponent<BoxCollider>().enabled = false;
                goZmBg.transform.FindChild("right").gameObject.GetComponent<BoxCollider>().enabled = true;
                twpTmp.ResetToBeginning();
                twpTmp.from.x = 187.38f;
                twpTmp.to.x = 0f;
                twpTmp.enabled = true;
                break;

            case "bgzoom_syokidana_right":
                AudioManager.instance._Play("cupboard");
                GC_GameManager.goAllNotActive.SetActive(true);
                twpTmp = goZmBg.transform.FindChild("right").gameObject.GetComponent<TweenPosition>();
                goZmBg.transform.FindChild("right_return").gameObject.GetComponent<BoxCollider>().enabled = true;
                goZmBg.transform.FindChild("right").gameObject.GetComponent<BoxCollider>().enabled = false;
                goZmBg.GetComponent<BoxCollider>().enabled = false;
                goZmBg.transform.FindChild("left").gameObject.GetComponent<BoxCollider>().enabled = false;

                twpTmp.ResetToBeginning();
                twpTmp.from.x = 0f;
                twpTmp.to.x = -187.38f;
                twpTmp.enabled = true;
                break;

            case "bgzoom_syokidana_right_return":
                AudioManager.instance._Play("cupboard");
                GC_GameManager.goAllNotActive.SetActive(true);
                twpTmp = goZmBg.transform.FindChild("right").gameObject.GetComponent<TweenPosition>();
                goZmBg.transform.FindChild("right_return").gameObject.GetComponent<BoxCollider>().enabled = false;
                goZmBg.transform.FindChild("right").gameObject.GetComponent<BoxCollider>().enabled = true;
                goZmBg.GetComponent<BoxCollider>().enabled = false;
                goZmBg.transform.FindChild("left").gameObject.GetComponent<BoxCollider>().enabled = true;

                twpTmp.ResetToBeginning();
                twpTmp.from.x = -187.38f;
                twpTmp.to.x = 0f;
                twpTmp.enabled = true;
                break;

            // item17 is later consumed by the dial puzzle when the right combination is set.
            case "kibako":
                ctrlGetItem(new string[] { "item17" });
                goBg.transform.FindChild("kibako").gameObject.SetActive(false);
                break;

            case "bgzoom_kibako":
                // destroyZmItem runs first so the zoomed item is cleared before bgzoom_kibako is
                // placed in goZmBg.
                destroyZmItem();

                GC_GameManager.goGrayScreen.SetActive(true);

                setBottomObj("Game/ZmBg/bgzoom_kibako", ref goZmBg);
                break;

            case "kibako_inkey":
                destroyZmItem();
                ctrlGetItem(new string[] { "item19" });
                break;

            case "tukue":
                AudioManager.instance._Play("study_open");
                setBottomObj("Game/ZmBg/bgzoom_tukue", ref goZmBg);
                // Overrides the prefab's sprite with bgzoom_15_4 and disables its root collider,
                // so tapping the zoom body does nothing.
                goZmBg.GetComponent<UISprite>().spriteName = "bgzoom_15_4";
                goZmBg.GetComponent<BoxCollider>().enabled = false;
                GC_GameManager.goGrayScreen.SetActive(true);
                break;

            case "rousoku":
                // Before the puzzle is solved, the candle zoom opens with the close mark hidden
                // during talk 19; setEndTalkOption case "19" shows the mark again. After solving,
                // the lit version opens with kirehasi hidden.
                if (!bRousokuClear)
                {
                    setBottomObj("Game/ZmBg/bgzoom_rousoku", ref goZmBg);
                    goZmBg.transform.FindChild("batu_daiyaru").gameObject.SetActive(false);
                    GC_GameManager.goGrayScreen.SetActive(true);
                    ctrlTalk(19, true);
                }
                else
                {
                    setBottomObj("Game/ZmBg/bgzoom_rousoku2", ref goZmBg);
                    GC_GameManager.goGrayScreen.SetActive(true);
                    goZmBg.transform.FindChild("kirehasi").gameObject.SetActive(false);
                }
                break;

            case "syosai_hondana":
                ctrlGetItem(new string[] { "item30" });
                break;

            case "nuigurumi":
                // bNuigurumeGet makes this a one-time grant of item31.
                if (!bNuigurumeGet)
                {
                    Destroy(goZmBg);
                    goZmBg = null;
                    ctrlGetItem(new string[] { "item31" });
                    bNuigurumeGet = true;
                }
                break;

            case "yokusou":
                // Only with item31 selected: item31 is removed, and the yokusou object is swapped
                // for nuigurumi_yokusou, which opens its own question popup.
                if (GC_GameManager.bItemSelect && strItemNameForUse == "item31")
                {
                    Destroy(GameObject.Find("item31icon(Clone)"));
                    listItem.Remove("item31");
                    goBg.transform.FindChild("yokusou").gameObject.SetActive(false);
                    goBg.transform.FindChild("nuigurumi_yokusou").gameObject.SetActive(true);
                }
                break;

            case "nuigurumi_yokusou":
                setBottomObj("Game/PopUp/nuigurumiUseQuestion", ref goItemUseQuestion);
                break;

        }
    }

    void setNuigurumiUseAction() {
    }

    /// <summary>
    /// The no answer of the nuigurumi popup: it closes the popup and plays talk 36.
    /// </summary>
    void setNuigurumiNoUse()
    {
        Destroy(goItemUseQuestion);
        goItemUseQuestion = null;
        ctrlTalk(36, true);
    }

    //押入開く
    void setOsiireOpen()
    {
        // Taps are refused with talk 10 while iPhoneTalkState keeps the value 12 set in StartStg.
        if (iPhoneTalkState == 12)
        {
            ctrlTalk(10, true);
            return;
        }

        //もし閉まっていたら
        if (goBgOsiire.transform.Find("OsiireClose").GetComponent<UISprite>().enabled)
        {
            AudioManager.instance._Play("closet_open");
            goBgOsiire.transform.Find("OsiireClose").GetComponent<UISprite>().enabled = false;
            goBgOsiire.GetComponent<BoxCollider>().enabled = false;
            goBgOsiire.transform.Find("OsiireOpen").GetComponent<UISprite>().enabled = true;

            // The first opening while onnnanoko is visible plays talk 11 and sets bOnePeaceTvIn,
            // so later openings skip it.
            if (GameObject.Find("onnnanoko").GetComponent<UISprite>().enabled && !bOnePeaceTvIn)
            {
                ctrlTalk(11, true);
                bOnePeaceTvIn = true;
            }
        }
        //もし開いていたら
        else
        {
            AudioManager.instance._Play("closet_close");
            goBgOsiire.transform.Find("OsiireClose").GetComponent<UISprite>().enabled = true;            
            goBgOsiire.GetComponent<BoxCollider>().enabled = true;
            goBgOsiire.transform.Find("OsiireOpen").GetComponent<UISprite>().enabled = false;
        }

        //アイテム獲得条件満たしたら外に出れる
        if (iPhoneTalkState > 3)
        {
            goBgOsiire.transform.FindChild("ToOut").gameObject.SetActive(true);
            goBgOsiire.transform.Find("OsiireClose").GetComponent<BoxCollider>().enabled = false;
            goBgOsiire.transform.Find("OsiireOpen").GetComponent<BoxCollider>().enabled = false;
            goBgOsiire.GetComponent<BoxCollider>().enabled = false;
        }
    }

    //押入開く(13)
    void setOsiire2Open()
    {
        // Same toggle for the second overlay prefab, but it is blocked at iPhoneTalkState 7 with
        // talk 28 and has no onnnanoko check.
        if (iPhoneTalkState == 7)
        {
            ctrlTalk(28, true);
            return;
        }

        //もし閉まっていたら
        if (goBgOsiire.transform.Find("OsiireClose").GetComponent<UISprite>().enabled)
        {
            AudioManager.instance._Play("closet_open");
            goBgOsiire.transform.Find("OsiireClose").GetComponent<UISprite>().enabled = false;
            goBgOsiire.GetComponent<BoxCollider>().enabled = false;
            goBgOsiire.transform.Find("OsiireOpen").GetComponent<UISprite>().enabled = true;
        }
        //もし開いていたら
        else
        {
            AudioManager.instance._Play("closet_close");
            goBgOsiire.transform.Find("OsiireClose").GetComponent<UISprite>().enabled = true;
            goBgOsiire.GetComponent<BoxCollider>().enabled = true;
            goBgOsiire.transform.Find("OsiireOpen").GetComponent<UISprite>().enabled = false;
        }

        //アイテム獲得条件満たしたら外に出れる
        if (iPhoneTalkState > 3)
        {
            goBgOsiire.transform.FindChild("ToOut").gameObject.SetActive(true);
            goBgOsiire.transform.Find("OsiireClose").GetComponent<BoxCollider>().enabled = false;
            goBgOsiire.transform.Find("OsiireOpen").GetComponent<BoxCollider>().enabled = false;
            goBgOsiire.GetComponent<BoxCollider>().enabled = false;
        }
    }
    #endregion

    #region それぞれのポップアップ閉じる共通処理
    protected override void closePopUpOpt()
    {
        ctrlTalk(1,true);
    }
    #endregion

    #region 選択したItemIDの会話
    /// <summary>
    /// Picks the talk for the item chosen in the item box. It does nothing while a zoomed item is
    /// selected. Otherwise it hides the talk tap marker, shows the close mark and maps the item
    /// name to a talk ID; item34, item35 and item36 share talk 18.
    /// </summary>
    protected override void setItemTalkCommon(string strItemName)
    {
        if (GC_GameManager.bZmItemSelect)
        {
            return;
        }

        GC_GameManager.C_TalkObj.goTap.SetActive(false);
        GC_GameManager.goZmItemBgBatu.SetActive(true);

        switch (strItemName)
        {
            case "item14":
                ctrlTalk(22);
                break;

            case "item15":
                ctrlTalk(23);
                break;

            case "item16":
                ctrlTalk(25);
                break;
            case "item17":
                ctrlTalk(55);
                break;

            case "item18":
                ctrlTalk(57);
                // When item19 is also held, the Key object found in the scene is deactivated while
                // item18 is described.
                if (listItem.Contains("item19"))
                {
                    GameObject.Find("Key").SetActive(false);
                }
                break;

            case "item19":
                ctrlTalk(58);
                break;

            case "item30":
                ctrlTalk(59);
                break;

            case "item31":
                ctrlTalk(61);
                break;

            //分岐点ロウソクマッチ選択時
            case "item32":
                ctrlTalk(15);
                break;

            case "item33":
                ctrlTalk(16);
                break;

            case "item34":
                ctrlTalk(18);
                break;

            case "item35":
                ctrlTalk(18);
                break;

            case "item36":
                ctrlTalk(18);
                break;

            case "item37":
                ctrlTalk(20);
                break;
        }
    }
    #endregion

    #region 選択したItemIDへのアイテム合成判定
    /// <summary>
    /// Combines the selected source item (strItemNameForGousei) with the tapped target ID in
    /// strArrArgs[0]. It returns early if nothing is selected or the source is null. Otherwise it
    /// clears the selection highlight and the select flag and ends if source and target are the
    /// same.
    /// </summary>
    protected override void setItemGousei(string[] strArrArgs)
    {
        if (!GC_GameManager.bItemSelect)
        {
            return;
        }

        if (strItemNameForGousei == null)
        {
            GC_GameManager.bItemSelect = false;
            return;
        }

        // The highlight name is the item name with "item" removed. For example, "item32" becomes
        // "select32".
        GameObject.Find("select" + strItemNameForGousei.Replace("item", string.Empty)).GetComponent<UISprite>().enabled = false;
        GC_GameManager.bItemSelect = false;

        //同じIDなら終了
        if (strItemNameForGousei.Replace("item", string.Empty) == strArrArgs[0].ToString())
        {
            GC_GameManager.goHeaderOff.SetActive(false);
            return;
        }

        GC_GameManager.goHeaderOff.SetActive(false);

        switch ("item" + strArrArgs[0].ToString())
        {
            //分岐点ロウソクマッチ合成処理
            case "item33":
                // Only recipe: target 33 with source item32, and only once, guarded by
                // bItem33Gousei. item33 is replaced by item36 both in the zoom view and in
                // listItem, talk 17 plays, and setDestroyTag followed by setFirstItemBox rebuilds
                // the icons from the list.
                if (strItemNameForGousei == "item32" && !bItem33Gousei)
                {
                    AudioManager.instance._Play("lighter");
                    ctrlTalk(17);
                    Destroy(GameObject.Find("item33icon(Clone)"));
                    Destroy(GC_ItemManager.goZmItem);
                    GC_ItemManager.goZmItem = null;
                    GC_GameManager.goZmItemBg.SetActive(false);
                    GC_GameManager.bZmItemSelect = false;
                    GC_ItemManager.setZmItem("item36");
                    GC_ItemManager.goZmItem.GetComponent<TweenAlpha>().enabled = true;
                    bItem33Gousei = true;
                    listItem.Remove("item33");
                    MyMethod.setDestroyTag("Item");
                    listItem.Add("item36");
                    setFirstItemBox();
                }
                break;

        }

        strItemNameForGousei = null;
    }
    #endregion

    #region Item発見時に表示する画像名や所持アイテム設定

    /// <summary>
    /// Handles finding item "1" only. The zoomed item is replaced by ZmItem_item2 under the bottom
    /// object, the item1 icon is destroyed, item3 and item2 are placed in slots 0 and 1, and talk
    /// 41 plays.
    /// </summary>
    protected override void setItemFind(string[] strArrArgs)
    {
        //引き出し
        if (strArrArgs[0].ToString() == "1")
        {
            Destroy(GC_ItemManager.goZmItem);
            GC_ItemManager.goZmItem = MyMethod.setInstantiate("Game/ZmItem/ZmItem_item2");
            MyMethod.setParrent(ref GC_ItemManager.goZmItem, ref GC_GameManager.goBottomObj);
            Destroy(GameObject.Find("item1icon(Clone)"));
                    
            setItem("item3", 0);
            setItem("item2", 1);

            ctrlTalk(41);
        }
    }


    private void setOsiireMiddleTap()
    {
    }
    #endregion

    #region お決まりの終了ごとの必要な会話を呼ぶ処理
    /// <summary>
    /// Runs when a talk finishes, with its ID in strArrArg[0]. setFixCursor runs after every case,
    /// matched or not.
    /// </summary>
    protected override void setEndTalkOption(string[] strArrArg)
    {
        switch (strArrArg[0].ToString())
        {
            case "6":
                    setPhoneNoticeEffect();
                
                break;

            case "19":
                // Talks 19 and 22 are started while the zoom's close mark is hidden (the "rousoku"
                // and "syasintate" taps). These cases bring the mark back so the zoom can be
                // closed only after the talk ends.
                goZmBg.transform.FindChild("batu_daiyaru").gameObject.SetActive(true);
                break;

            case "22":
                goZmBg.transform.FindChild("batu_daiyaru").gameObject.SetActive(true);
                break;

            case "51":
                setEnCountDown();
                break;

            case "9":
                StartCoroutine("scGoToResult");
                break;
        }

        setFixCursor();
    }

    /// <summary>
    /// Blocks input, then fades. ClearStgNum is raised only when the stage being played is higher.
    /// For example, with 4 stored and 6 being played it becomes 6, and with 7 stored it stays 7.
    /// The prefs are saved before Result is set as the target and the Load scene is opened.
    /// </summary>
    IEnumerator scGoToResult()
    {
        GC_GameManager.goAllNotActive.SetActive(true);
        yield return new WaitForSeconds(0.5f);

        GC_GameManager.goFade.SetActive(true);
        yield return new WaitForSeconds(1f);

        if (PPManager.instance.iClearStgNum < AppManager.instance.iChallengeStgNum)
        {
            PPManager.instance.setPP("ClearStgNum", AppManager.instance.iChallengeStgNum);
        }

        upDateStringPrefs("StageCreared", 5, 6);
        PlayerPrefs.Save();
        AppManager.instance.strLoadScene = "Result";
        AppManager.instance.setMoveScene("Load");
    }

    //幽霊よる
    protected IEnumerator yuureiTalkStart(float fTime) {
        GC_GameManager.goAllNotActive.SetActive(true);
        yield return new WaitForSeconds(fTime);
        GC_GameManager.goAllNotActive.SetActive(false);
        chkCursor();
        ctrlTalk(8, true);
    }

    //SNS始まる
    protected IEnumerator scStartSNS(float fTime)
    {
        GC_GameManager.goNormalNotActive.SetActive(true);

        setPhoneNoticeEffect();

        yield return new WaitForSeconds(fTime);
    }
    #endregion

    #region phoneタップ時
    protected override void openPhoneOpt()
    {
                startPhoneEffect();
    }
    #endregion

    #region スマホが閉じる時
    /// <summary>
    /// Closing the phone with 10 or 11 plays talk 5 or 27 the first time, returning before the
    /// header overlay is hidden. Every later close, and any other number, hides the header overlay.
    /// </summary>
    protected override void closeSNSOpt(int iSNSFinishNum)
    {
        switch (iSNSFinishNum)
        {
            case 10:
                if (!bFirstSNSFinished)
                {
                    ctrlTalk(5, true);
                    bFirstSNSFinished = true;
                    return;
                }
                GC_GameManager.goHeaderOff.SetActive(false);
                break;

            case 11:
                if (!bSecondSNSFinished)
                {
                    ctrlTalk(27, true);
                    bSecondSNSFinished = true;
                    return;
                }
                GC_GameManager.goHeaderOff.SetActive(false);
                break;

            default:
                GC_GameManager.goHeaderOff.SetActive(false);
                break;
        }
    }
    #endregion

    #region bgMove前の特殊判定・処理
    protected override bool setMoveSpecialProcess()
    {
        // Returns true after playing talk 30 when the player is in Bg08 holding item31. In every
        // other case it returns false.
        if (iNowBg == (int)EnumBgNumber.Bg08 && listItem.Contains("item31"))
        {
            ctrlTalk(30, true);
            return true;
        }

        return false;
    }
    #endregion

    #region 善悪真逆
    /// <summary>
    /// bTVStatus is set only after the one-second wait and the start of talk 9. Until then
    /// setGoToOsiire keeps the TV off.
    /// </summary>
    protected IEnumerator scTVOFFTalk()
    {
        yield return new WaitForSeconds(1f);
        ctrlTalk(9, true);
        bTVStatus = true;
    }

    void TVsuna()
    {
        GameObject.Find("TVOn").GetComponent<UISprite>().spriteName = string.Empty;
    }
    #endregion

    #region カメラ目線発生タップ
    /// <summary>
    /// Camera-look taps, keyed by strArrArgs[0]. Most Out keys leave the overlay: they stop
    /// stage_BGM3, destroy goBg, rebuild a view through its Base and Opte pair, fade the overlay,
    /// rebind the footer and clear bOsiireIn.
    /// </summary>
    protected override void setPlayCameraTap(string[] strArrArgs)
    {
        switch (strArrArgs[0].ToString())
        {
            case "kitchen":
                ctrlTalk(27,true);
                GC_GameManager.C_FooterBtn.goParrent.SetActive(true);
                GC_GameManager.C_FooterBtn.goLeft.SetActive(true);
                GC_GameManager.C_FooterBtn.goRight.SetActive(true);
                GC_GameManager.goBgTitle.SetActive(true);
                break;

            case "Out":
                // When bPinchFlg is set, stage_BGM2 replaces stage_BGM3 on leaving. Otherwise
                // stage_BGM1 does.
                if (bPinchFlg)
                {
                    AudioManager.instance._Stop(new string[] { "stage_BGM3" });
                    AudioManager.instance._Play("stage_BGM2");
                }
                else
                {
                    AudioManager.instance._Stop(new string[] { "stage_BGM3" });
                    AudioManager.instance._Play("stage_BGM1");
                }
                if (GC_GameManager.goHeaderOff.activeSelf)
                {
                    GC_GameManager.goHeaderOff.SetActive(false);
                }

                //スマートフォン表示
                if (bCountDownKaijyo && iPhoneTalkState == 10)
                {
                    setPhoneNoticeEffect();
                }

                Destroy(goBg);
                goBg = null;
                //背景表示
                setObjBaseBg1();
                setObjOpteBg1();
                goBg.transform.FindChild("ToOsiire").gameObject.GetComponent<UISprite>().enabled = true;
                goBg.transform.FindChild("ToOsiire").gameObject.GetComponent<BoxCollider>().enabled = true;
                goBgOsiire.GetComponent<TweenAlpha>().enabled = true;


                GC_GameManager.C_FooterBtn.goParrent.SetActive(true);
                GC_GameManager.C_FooterBtn.goLeft.SetActive(true);
                GC_GameManager.C_FooterBtn.goRight.SetActive(true);
                GC_GameManager.goBgTitle.SetActive(true);

                GC_GameManager.goBgTitle.GetComponent<UISprite>().spriteName = "stage1";
                setFooterBtnParamOpt();
                bOsiireIn = false;
                break;

                //押入切替
            case "OutBg13":
                AudioManager.instance._Stop(new string[] { "stage_BGM3" });
                AudioManager.instance._Play("stage_BGM1");
                Destroy(goBg);
                goBg = null;
                //背景表示
                setObjBaseBg13();
                setObjOpteBg13();
                goBg.transform.FindChild("ToOsiire").gameObject.GetComponent<UISprite>().enabled = true;
                goBg.transform.FindChild("ToOsiire").gameObject.GetComponent<BoxCollider>().enabled = true;
                goBgOsiire.GetComponent<TweenAlpha>().enabled = true;

                GC_GameManager.goBgTitle.SetActive(true);
                setFooterBtnParamOpt();
                bOsiireIn = false;
                break;

            case "OutBg14":
                AudioManager.instance._Stop(new string[] { "stage_BGM3" });
                AudioManager.instance._Play("stage_BGM1");
                Destroy(goBg);
                goBg = null;
                //背景表示
                setObjBaseBg14();
                setObjOpteBg14();
                goBg.transform.FindChild("ToOsiire").gameObject.GetComponent<UISprite>().enabled = true;
                goBg.transform.FindChild("ToOsiire").gameObject.GetComponent<BoxCollider>().enabled = true;
                goBgOsiire.GetComponent<TweenAlpha>().enabled = true;

                GC_GameManager.goBgTitle.SetActive(true);
                setFooterBtnParamOpt();
                bOsiireIn = false;
                break;

            case "OutBg16":
                AudioManager.instance._Stop(new string[] { "stage_BGM3" });
                AudioManager.instance._Play("stage_BGM1");
                Destroy(goBg);
                goBg = null;
                //背景表示
                setObjBaseBg16();
                setObjOpteBg16();
                goBg.transform.FindChild("ToOsiire").gameObject.GetComponent<UISprite>().enabled = true;
                goBg.transform.FindChild("ToOsiire").gameObject.GetComponent<BoxCollider>().enabled = true;
                goBgOsiire.GetComponent<TweenAlpha>().enabled = true;

                GC_GameManager.goBgTitle.SetActive(true);
                setFooterBtnParamOpt();
                bOsiireIn = false;
                break;

            case "ribingu":
                iNowBg = (int)EnumBgNumber.Bg01;

                // The two branches cover every case. The view is rebuilt unless the peep-hole
                // action has run while no countdown is active. In that case the current goBg
                // stays, talk 16 plays, the device vibrates and the two still images are enabled.
                if (!bScNozokianaFirstAction || bStartCountDown)
                {
                    Destroy(goBg);
                    goBg = null;
                    setBottomObj("Game/Bg/Bg01", ref goBg);
                    goBg.transform.FindChild("ToOsiire").gameObject.GetComponent<UISprite>().enabled = true;
                    goBg.transform.FindChild("ToOsiire").gameObject.GetComponent<BoxCollider>().enabled = true;

                    GC_GameManager.C_FooterBtn.goParrent.SetActive(true);
                    GC_GameManager.C_FooterBtn.goLeft.SetActive(true);
                    GC_GameManager.C_FooterBtn.goRight.SetActive(true);
                    GC_GameManager.goBgTitle.SetActive(true);
                    GC_GameManager.goBgTitle.GetComponent<UISprite>().spriteName = "stage1";
                    setFooterBtnParamOpt();
                }
                else if (bScNozokianaFirstAction && !bStartCountDown)
                {
                    chkCursor();
                    ctrlTalk(16, true);
                    startVibe();
                    goBg.transform.FindChild("still_catcLegs").gameObject.SetActive(true);
                    goBg.transform.FindChild("still_hand").gameObject.SetActive(true);
                }
                break;

            case "senmenjyo":
                ctrlTalk(34, true);
                break;

            case "nikairouka":
                ctrlTalk(36, true);
                break;

            case "nikairouka_syosaimae":
                Destroy(goBg);
                goBg = null;
                moveView(new string[] { "11" });
                break;
        }
    }
    #endregion

    #region 幽霊の表示処理
    /// <summary>
    /// Each tap moves the sprite one step (bg03_2, then bg03_3). The third tap starts the scale and
    /// position tweens and resets the counter to 0.
    /// </summary>
    private void tapYuurei()
    {

        if (iYuureiTapCounter == 0)
        {
            goYuurei.transform.FindChild("yuureibody").gameObject.GetComponent<UISprite>().spriteName = "bg03_2";
            iYuureiTapCounter++;
        }
        else if(iYuureiTapCounter == 1)
        {
            goYuurei.transform.FindChild("yuureibody").gameObject.GetComponent<UISprite>().spriteName = "bg03_3";
            iYuureiTapCounter++;
        }
        else if (iYuureiTapCounter == 2)
        {
            goYuurei.GetComponent<TweenScale>().enabled = true;
            goYuurei.GetComponent<TweenPosition>().enabled = true;
            iYuureiTapCounter = 0;
        }
    }
    #endregion

    #region アイテム使用ポップアップ
    /// <summary>
    /// If an item is already selected, the tap only cancels the selection. The popup opens only
    /// when nothing is selected.
    /// </summary>
    protected override void setItem5UsePopUp()
    {
        if (GC_GameManager.bItemSelect)
        {
            chkOffSelectItemHide();
            GC_GameManager.bItemSelect = false;
            return;
        }
        
        setBottomObj("Game/PopUp/Item5UseQuestion", ref goItemUseQuestion);
    }

    /// <summary>
    /// Clears any selection first, then opens the item10 popup only in view 6.
    /// </summary>
    protected void setItem10UsePopUp()
    {
        chkOffSelectItemHide();
        GC_GameManager.bItemSelect = false;
        if (iNowBg == (int)EnumBgNumber.Bg06)
        {            
            setBottomObj("Game/PopUp/Item10UseQuestion", ref goItemUseQuestion);
        }
    }

    /// <summary>
    /// Like the item5 popup, a selected item only cancels. Otherwise the popup opens only in view
    /// 12.
    /// </summary>
    protected void setItem11UsePopUp()
    {
        if (GC_GameManager.bItemSelect)
        {
            chkOffSelectItemHide();
            GC_GameManager.bItemSelect = false;
            return;
        }

        if (iNowBg == (int)EnumBgNumber.Bg12)
        {
            setBottomObj("Game/PopUp/Item11UseQuestion", ref goItemUseQuestion);
        }
    }
    #endregion

    #region アイテム使用処理
    /// <summary>
    /// Closes the popup and the zoomed item and destroys the item5 icon before starting scUseItem5.
    /// item5 is removed from listItem after the coroutine starts.
    /// </summary>
    public void setItem5UseAction()
    {
        Destroy(goItemUseQuestion);
        goItemUseQuestion = null;
        destroyZmItem();
        Destroy(GameObject.Find("item5icon(Clone)"));
        StartCoroutine("scUseItem5");
        listItem.Remove("item5");
    }

    /// <summary>
    /// Item10 removal is left to scUseItem10, which rebuilds the item box after a 0.1 s wait.
    /// </summary>
    public void setItem10UseAction()
    {
        Destroy(goItemUseQuestion);
        goItemUseQuestion = null;
        StartCoroutine("scUseItem10");
    }

    /// <summary>
    /// Swaps item11 for item12: the old entry and icons are removed before ctrlGetItem, and
    /// setFirstItemBox rebuilds the box afterwards.
    /// </summary>
    public void setItem11UseAction()
    {
        Destroy(goItemUseQuestion);
        goItemUseQuestion = null;
        destroyZmItem();
        listItem.Remove("item11");
        MyMethod.setDestroyTag("Item");
        Destroy(GameObject.Find("item11icon(Clone)"));
        ctrlGetItem(new string[] { "item12" });
        setFirstItemBox();
    }

    public void closeItem2UsePopUp()
    {
        AudioManager.instance._Play("cancel");
        Destroy(goItemUseQuestion);
        goItemUseQuestion = null;
        // Clearing strItemNameForUse makes later tap handlers that compare it with an item name,
        // such as setRousokuFire, act as if nothing were selected.
        strItemNameForUse = null;
    }
    #endregion

    #region のぞき穴ポップアップ・幽霊退場

    public void closeNozokianaPopUp()
    {
        Destroy(goItemUseQuestion);
        goItemUseQuestion = null;
        GC_GameManager.C_FooterBtn.goParrent.SetActive(true);
        GC_GameManager.C_FooterBtn.goLeft.SetActive(true);
        GC_GameManager.goStgTitle.SetActive(true);
    }
    //ゆりか去る
    IEnumerator scGoodBayYuurei()
    {
        yield return new WaitForSeconds(1f);
        Destroy(goYuurei);
        goYuurei = null;
        GC_GameManager.C_FooterBtn.goParrent.SetActive(true);
        GC_GameManager.C_FooterBtn.goLeft.SetActive(true);
        GC_GameManager.C_FooterBtn.goRight.SetActive(true);
        ctrlTalk(17, true);
    }
    #endregion

    #region highLight表示から各Scene押入に行く指示
    /// <summary>
    /// Enters the view-1 overlay: all sound stops, stage_BGM3 starts and bOsiireIn is set, with the
    /// Bg02 prefab placed behind the overlay. If the countdown is running and not yet released, it
    /// is released. Otherwise a running encounter countdown is released, so at most one release
    /// happens per entry.
    /// </summary>
    public void setGoToOsiire()
    {        
        AudioManager.instance._ALLSoundStop();
        AudioManager.instance._Play("stage_BGM3");

        if (bStartEnCountDown || bStartCountDown)
        {
            GC_GameManager.goHeaderOff.SetActive(true);
        }

        bOsiireIn = true;
        ctrlFooterBtnShow(false);
        GC_GameManager.goBgTitle.SetActive(false);
        Destroy(goBg);
        goBg = null;
        //背景表示
        setBottomObj("Game/Bg/Bg02", ref goBg);
        setObjBaseBgOsiire();

        if (bStartCountDown && !bCountDownKaijyo)
        {
            GC_GameManager.goMask.SetActive(true);
            setCountDownKaijyo();
        }
        else if(bStartEnCountDown && !bYuureiEnCountKiajyo)
        {
            GC_GameManager.goMask.SetActive(true);
            setEnCountDownKaijyo();
        }

        //押入れ側にもないようにする
        if (!bTVStatus || bCountDownKaijyo)
        {
            GameObject.Find("TVOn").GetComponent<TVSuna>().bTvSuna = false;            
            GameObject.Find("TVOn").GetComponent<TVSuna>().enabled = false;
            GameObject.Find("TVOn").GetComponent<UISprite>().enabled = false;
            return;
        }

        // Reached only with bTVStatus set and no released countdown. The TV and onnnanoko are
        // shown only if the overlay was opened with onnnanoko visible earlier.
        if (bOnePeaceTvIn)
        {
            setTvOnOff(true);
            GameObject.Find("onnnanoko").GetComponent<UISprite>().enabled = true;
        }

        if (bCountDownKaijyo)
        {
            GameObject.Find("TVOn").GetComponent<TVSuna>().bTvSuna = false;            
            GameObject.Find("TVOn").GetComponent<TVSuna>().enabled = false;
            GameObject.Find("TVOn").GetComponent<UISprite>().enabled = false;
        }
    }

    /// <summary>
    /// Same entry sequence for the Bg12 side with the second overlay prefab. The backjisitu child
    /// is hidden so that way back is not shown, and there is no TV handling.
    /// </summary>
    public void setGoToOsiire13()
    {
        AudioManager.instance._ALLSoundStop();
        AudioManager.instance._Play("stage_BGM3");

        if (bStartEnCountDown || bStartCountDown)
        {
            GC_GameManager.goHeaderOff.SetActive(true);
        }

        bOsiireIn = true;
        ctrlFooterBtnShow(false);
        GC_GameManager.goBgTitle.SetActive(false);
        Destroy(goBg);
        goBg = null;
        //背景表示
        setBottomObj("Game/Bg/Bg12", ref goBg);
        setObjBaseBgOsiire13();
        goBg.transform.FindChild("backjisitu").gameObject.SetActive(false);

        if (bStartCountDown && !bCountDownKaijyo)
        {
            GC_GameManager.goMask.SetActive(true);
            setCountDownKaijyo();
        }
        else if (bStartEnCountDown && !bYuureiEnCountKiajyo)
        {
            GC_GameManager.goMask.SetActive(true);
            setEnCountDownKaijyo();
        }
    }

    /// <summary>
    /// Same entry sequence for Bg14 with the third overlay prefab, hiding backryousin.
    /// </summary>
    public void setGoToOsiire14()
    {
        AudioManager.instance._ALLSoundStop();
        AudioManager.instance._Play("stage_BGM3");

        if (bStartEnCountDown || bStartCountDown)
        {
            GC_GameManager.goHeaderOff.SetActive(true);
        }

        bOsiireIn = true;
        ctrlFooterBtnShow(false);
        GC_GameManager.goBgTitle.SetActive(false);
        Destroy(goBg);
        goBg = null;
        //背景表示
        setBottomObj("Game/Bg/Bg14", ref goBg);
        setObjBaseBgOsiire14();
        goBg.transform.FindChild("backryousin").gameObject.SetActive(false);

        if (bStartCountDown && !bCountDownKaijyo)
        {
            GC_GameManager.goMask.SetActive(true);
            setCountDownKaijyo();
        }
        else if (bStartEnCountDown && !bYuureiEnCountKiajyo)
        {
            GC_GameManager.goMask.SetActive(true);
            setEnCountDownKaijyo();
        }
    }

    /// <summary>
    /// Enters the fourth overlay with the Bg15 prefab behind it and ToNikairouka hidden. OutBg16
    /// later rebuilds view 16, not 15.
    /// </summary>
    public void setGoToOsiire16()
    {
        AudioManager.instance._ALLSoundStop();
        AudioManager.instance._Play("stage_BGM3");

        if (bStartEnCountDown || bStartCountDown)
        {
            GC_GameManager.goHeaderOff.SetActive(true);
        }

        bOsiireIn = true;
        ctrlFooterBtnShow(false);
        GC_GameManager.goBgTitle.SetActive(false);
        Destroy(goBg);
        goBg = null;
        //背景表示
        setBottomObj("Game/Bg/Bg15", ref goBg);
        setObjBaseBgOsiire16();
        goBg.transform.FindChild("ToNikairouka").gameObject.SetActive(false);        

        if (bStartCountDown && !bCountDownKaijyo)
        {
            GC_GameManager.goMask.SetActive(true);
            setCountDownKaijyo();
        }
        else if (bStartEnCountDown && !bYuureiEnCountKiajyo)
        {
            GC_GameManager.goMask.SetActive(true);
            setEnCountDownKaijyo();
        }
    }
    #endregion

    #region moveViewのEndオプション
    /// <summary>
    /// Resets the ghost tap cycle after every view move, whatever iBgNo is.
    /// </summary>
    protected override void moveViewEndOption(int iBgNo)
    {
        iYuureiTapCounter = 0;
    }
    #endregion

    #region ゲーム開始時の話者に会話指示送る
    IEnumerator scStgStart(float fTime)
    {
        yield return new WaitForSeconds(fTime);
        ctrlTalk(1,true);
    }
    #endregion

    #region Item使用演出
    /// <summary>
    /// Input stays blocked for two seconds: the penlight overlay appears after the first second,
    /// and talk 37 starts after the second.
    /// </summary>
    IEnumerator scUseItem5()
    {
        setAllNotActive(true);
        chkCursor();

        yield return new WaitForSeconds(1f);
        setBottomObj("Game/Bg/penlight", ref goPenlight);
        yield return new WaitForSeconds(1f);

        setAllNotActive(false);
        ctrlTalk(37, true);       
    }
    IEnumerator scUseItem10()
    {
        yield return new WaitForSeconds(0.1f);
        ctrlTalk(42, true);        
        listItem.Remove("item10");
        Destroy(GameObject.Find("item10icon(Clone)"));
        MyMethod.setDestroyTag("Item");
        setFirstItemBox();
    }
    #endregion

    #region 幽霊からの合図
    /// <summary>
    /// The first call asks the peep-hole question. Once scNozokianaAction has set its flag, any
    /// further call starts scJyuuketuEnd, which ends in setGameOver after three seconds.
    /// </summary>
    public void setNozokiana()
    {
        if (!bScNozokianaFirstAction)
        {
            ctrlFooterBtnShow(false);
            setBottomObj("Game/PopUp/nozokianaQuestion", ref goItemUseQuestion);
        }
        else
        {
            StartCoroutine("scJyuuketuEnd");
        }
    }

    /// <summary>
    /// Input is blocked and the zoom frame shown before the popup is destroyed. scNozokianaAction
    /// then unblocks input and sets bScNozokianaFirstAction.
    /// </summary>
    public void setNozokianaZoom()
    {
        setAllNotActive(true);
        goBg.transform.FindChild("nozokianaZoom").gameObject.SetActive(true);
        goBg.transform.FindChild("nozokianaZoomFrame").gameObject.SetActive(true);
        Destroy(goItemUseQuestion);
        goItemUseQuestion = null;

        StartCoroutine("scNozokianaAction");
    }

    /// <summary>
    /// Disabling the collider before starting the fade stops the blood from reopening its question
    /// popup.
    /// </summary>
    public void setBloodClean()
    {

        Destroy(goItemUseQuestion);
        goItemUseQuestion = null;
        goBg.transform.FindChild("blood").gameObject.GetComponent<BoxCollider>().enabled = false;
        goBg.transform.FindChild("blood").gameObject.GetComponent<TweenAlpha>().enabled = true;        
    }

    /// <summary>
    /// After one second the yuureiZm overlay goes into goYuurei. After another second the zoom is
    /// hidden, talk 35 starts and input is unblocked.
    /// </summary>
    IEnumerator scNozokianaAction()
    {
        yield return new WaitForSeconds(1f);        
        setBottomObj("Game/Bg/yuureiZm", ref goYuurei);
        yield return new WaitForSeconds(1f);
        goBg.transform.FindChild("nozokianaZoom").gameObject.SetActive(false);
        goBg.transform.FindChild("nozokianaZoomFrame").gameObject.SetActive(false);
        ctrlTalk(35, true);       

        setAllNotActive(false);
        bScNozokianaFirstAction = true;
    }

    /// <summary>
    /// Stops both encounter clips and swaps the flags (released true, running false) so
    /// setGoToOsiire will not release again. Talk 18 follows after two seconds.
    /// </summary>
    public void setCountDownKaijyo()
    {
        GC_GameManager.goHeaderOff.SetActive(true);
        AudioManager.instance._Stop(new string[] { "encount_1" });
        AudioManager.instance._Stop(new string[] { "encount_2" });

        bCountDownKaijyo = true;
        bStartCountDown = false;
        StartCoroutine("scKaijyoTalk");
    }

    public void setEnCountDownKaijyo()
    {
        GC_GameManager.goHeaderOff.SetActive(true);
        AudioManager.instance._Stop(new string[] { "encount_1" });
        AudioManager.instance._Stop(new string[] { "encount_2" });

        bYuureiEnCountKiajyo = true;
        bStartEnCountDown = false;
        StartCoroutine("scEnKaijyoTalk");
    }

    //ジュウケツビームゲームオーバー
    IEnumerator scJyuuketuEnd()
    {
        goBg.transform.FindChild("jyuuketueye").gameObject.SetActive(true);

        yield return new WaitForSeconds(3f);

        setGameOver();
    }

    //カウントダウン開放後
    IEnumerator scKaijyoTalk()
    {
        yield return new WaitForSeconds(2f);
        ctrlTalk(18, true);        
    }

    //えんかうんと開放後
    IEnumerator scEnKaijyoTalk()
    {
        // The tween is read into twpTmp before the waits. It shakes the overlay with the rattle
        // sound for two seconds, then is disabled before the yuureiEnCount overlay slides in and
        // talk 52 starts.
        twpTmp = goBgOsiire.GetComponent<TweenPosition>();
        yield return new WaitForSeconds(2f);
        twpTmp.enabled = true;
        AudioManager.instance._Play("door_rattle");
        yield return new WaitForSeconds(2f);
        AudioManager.instance._Play("white_shadow");
        twpTmp.enabled = false;
                
        setBottomObj("Game/Bg/yuureiEnCount", ref goYuurei);
        goYuurei.GetComponent<TweenPosition>().enabled = true;
        yield return new WaitForSeconds(2f);
        ctrlTalk(52, true);       
        tmpNull();                       
    }
    #endregion

    #region item取得や使用後の処理
    /// <summary>
    /// The hidden-item panel is shown once, guarded by bkakusiItemShow. Talk 8 starts on every call
    /// after the candle puzzle is solved, and the zoom background is destroyed only when one
    /// exists.
    /// </summary>
    protected override void destroyZmItemOpt()
    {
        if (bKakusiItem25 && !bkakusiItemShow)
        {
            setTopObj("Common/kakusiItemPanel", ref goKakusiItemPanel);
            goKakusiItemPanel.transform.FindChild("kakusiItemName").GetComponent<UISprite>().spriteName = "kakushi_line_text6";
            bkakusiItemShow = true;
        }

        if (bRousokuClear)
        {
            ctrlTalk(8, true);
        }

        if (goZmBg != null)
        {
            Destroy(goZmBg);
            goZmBg = null;
        }        
    }
    #endregion

    #region 内線電話の電話出たら
    private void setSnapGet()
    {
        destroyZmItem();
        ctrlGetItem(new string[] { "item13" });
    }

    public void setTakeTellPhonePopUp()
    {
        setBottomObj("Game/PopUp/CallTellPhoneQuestion", ref goItemUseQuestion);
    }

    /// <summary>
    /// The yes answer closes the popup, starts talk 58 and places the phone still image in goZmBg
    /// over the gray screen.
    /// </summary>
    public void setTakeTellPhone()
    {
        Destroy(goItemUseQuestion);
        goItemUseQuestion = null;
        ctrlTalk(58, true);
        setBottomObj("Game/Bg/BgTakeTellPhoneStill", ref goZmBg);
        GC_GameManager.goGrayScreen.SetActive(true);
    }

    public void setTalkTellPhoneNo()
    {
        Destroy(goItemUseQuestion);
        goItemUseQuestion = null;
        ctrlTalk(48, true);  
    }
    #endregion

    #region ダイヤル

    /// <summary>
    /// Each tap turns one wheel ("4" to "1") up by one, wrapping 9 to 0. For example, wheel "3" at
    /// 9 becomes 0 and shows sprite number0. Once all four wheels have been turned, the code checks
    /// one=5, two=1, three=3, four=2. A match consumes item17, grants item18 and removes the zoom
    /// and gray screen.
    /// </summary>
    public void setDaiyaru(string[] strArrArgs)
    {
        switch (strArrArgs[0].ToString())
        {
            case "4":
                iDaiyaruCounterFour++;
                if (iDaiyaruCounterFour == 10)
                {
                    iDaiyaruCounterFour = 0;
                }
                goZmBg.transform.FindChild("four").GetComponent<UISprite>().spriteName = "number" + iDaiyaruCounterFour.ToString();
                bDaiyaruFour = true;
                break;

            case "3":
                iDaiyaruCounterThree++;
                if (iDaiyaruCounterThree == 10)
                {
                    iDaiyaruCounterThree = 0;
                }
                goZmBg.transform.FindChild("three").GetComponent<UISprite>().spriteName = "number" + iDaiyaruCounterThree.ToString();
                bDaiyaruThree = true;
                break;

            case "2":
                iDaiyaruCounterTwo++;
                if (iDaiyaruCounterTwo == 10)
                {
                    iDaiyaruCounterTwo = 0;
                }
                goZmBg.transform.FindChild("two").GetComponent<UISprite>().spriteName = "number" + iDaiyaruCounterTwo.ToString();
                bDaiyaruTwo = true;
                break;

            case "1":
                iDaiyaruCounterOne++;
                if (iDaiyaruCounterOne == 10)
                {
                    iDaiyaruCounterOne = 0;
                }
                goZmBg.transform.FindChild("one").GetComponent<UISprite>().spriteName = "number" + iDaiyaruCounterOne.ToString();
                bDaiyaruOne = true;
                break;
        }


        if (bDaiyaruFour && bDaiyaruThree && bDaiyaruTwo && bDaiyaruOne)
        {
            if (iDaiyaruCounterOne == 5 && iDaiyaruCounterTwo == 1 && iDaiyaruCounterThree == 3 && iDaiyaruCounterFour == 2)
            {
                Destroy(goZmBg);
                goZmBg = null;
                listItem.Remove("item17");
                Destroy(GameObject.Find("item17icon(Clone)"));
                GC_GameManager.bItemSelect = false;
                ctrlGetItem(new string[] { "item18" });
                GC_GameManager.goGrayScreen.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Resets the digits to 0 and drops the zoom, so the next opening starts from a fresh prefab at
    /// 0, 0, 0, 0.
    /// </summary>
    public void closeDaiyaru()
    {
        iDaiyaruCounterFour = 0;
        iDaiyaruCounterThree = 0;
        iDaiyaruCounterTwo = 0;
        iDaiyaruCounterOne = 0;
        Destroy(goZmBg);
        goZmBg = null;
        GC_GameManager.goGrayScreen.SetActive(false);
    }

    /// <summary>
    /// After one second it resets the digits and rebuilds the dial zoom from bgzoom_daiyaruOpen,
    /// starts talk 4 and unblocks input.
    /// </summary>
    IEnumerator scDaiyaruLockOpen()
    {
        yield return new WaitForSeconds(1f);
        iDaiyaruCounterFour = 0;
        iDaiyaruCounterThree = 0;
        iDaiyaruCounterTwo = 0;
        iDaiyaruCounterOne = 0;
        Destroy(goZmBg);
        goZmBg = null;
        setBottomObj("Game/ZmBg/bgzoom_daiyaruOpen", ref goZmBg);
        ctrlTalk(4, true); 
        GC_GameManager.goAllNotActive.SetActive(false);
    }
    #endregion

    #region カレンダー
    /// <summary>
    /// Each tap plays the page sound and advances the page. Pages 2 to 4 set sprite bgzoom_14_1_2
    /// to _4, and the fourth tap after opening (counter 5) resets to 1 and closes the zoom instead.
    /// </summary>
    public void setKarendaAction()
    {
        AudioManager.instance._Play("calendar");
        iKarendaCounter++;
        if (iKarendaCounter == 5)
        {            
            iKarendaCounter = 1;
            Destroy(goZmBg);
            goZmBg = null;
            GC_GameManager.goGrayScreen.SetActive(false);
            return;
        }

        goZmBg.GetComponent<UISprite>().spriteName = "bgzoom_14_1_" + iKarendaCounter.ToString();
    }
    #endregion

    #region 幽霊出現
    /// <summary>
    /// Blocks input, adds the yuurei3 overlay with its slide tween after two seconds, then after
    /// two more seconds unblocks input and starts talk 9.
    /// </summary>
    IEnumerator scYuureiMove()
    {
        GC_GameManager.goAllNotActive.SetActive(true);
        yield return new WaitForSeconds(2f);
        setBottomObj("Game/Bg/yuurei3", ref goYuurei);
        goYuurei.GetComponent<TweenPosition>().enabled = true;
        yield return new WaitForSeconds(2f);
        GC_GameManager.goAllNotActive.SetActive(false);
        ctrlTalk(9, true);    
    }
    #endregion

    #region ローソク、キャンドル

    public void setRousokuFire(string[] strArrArgs)
    {
        // Works only while item32 is the item selected for use. A "_" separator is added before
        // every candle except the first, then the candle number is appended and lit. For example,
        // taps 12, 4, 2, 10, 9, 5, 7 build "12_4_2_10_9_5_7", which chkRousokuFire accepts. Any
        // other order never matches until closeRousoku resets the string.
        if (strItemNameForUse != "item32")
        {
            return;
        }

        AudioManager.instance._Play("candle_fire");

        if (strRousokuFire != null)
        {
            strRousokuFire += "_";
        }

        switch (strArrArgs[0].ToString())
        {
            case "1":
                strRousokuFire += "1";
                setFire("1");                
                break;

            case "2":
                strRousokuFire += "2";
                setFire("2");                
                break;

            case "3":
                strRousokuFire += "3";
                setFire("3");                
                break;

            case "4":
                strRousokuFire += "4";
                setFire("4");                
                break;

            case "5":
                strRousokuFire += "5";
                setFire("5");                
                break;

            case "6":
                strRousokuFire += "6";
                setFire("6");                
                break;

            case "7":
                strRousokuFire += "7";
                setFire("7");                
                break;

            case "8":
                strRousokuFire += "8";
                setFire("8");                
                break;

            case "9":
                strRousokuFire += "9";
                setFire("9");                
                break;

            case "10":
                strRousokuFire += "10";
                setFire("10");                
                break;

            case "11":
                strRousokuFire += "11";
                setFire("11");                
                break;

            case "12":
                strRousokuFire += "12";
                setFire("12");                
                break;
        }

        chkRousokuFire(strRousokuFire);
    }

    private void chkRousokuFire(string strRousokuNum)
    {
        // Exact string match, so the candle count and order must both be right, with no extra
        // candles.
        if (strRousokuNum == "12_4_2_10_9_5_7")
        {
            StartCoroutine("scRousokuFireClear");
        }
    }

    private void setFire(string strNum)
    {
        // Switches the candle to the fire atlas and sprite and disables its collider, so each
        // candle can be lit only once per opening of the zoom.
        goZmBg.transform.FindChild("Num" + strNum).gameObject.GetComponent<UISprite>().atlas = GC_GameManager.uiaRousokuFire;
        goZmBg.transform.FindChild("Num" + strNum).gameObject.GetComponent<UISprite>().spriteName = "bgzoom_15_1_1";
        goZmBg.transform.FindChild("Num" + strNum).gameObject.GetComponent<BoxCollider>().enabled = false;
    }

    /// <summary>
    /// Clears the lit sequence along with the zoom, so the puzzle starts over on the next opening.
    /// </summary>
    public void closeRousoku()
    {
        AudioManager.instance._Play("cancel");
        strRousokuFire = null;
        Destroy(goZmBg);
        goZmBg = null;
        GC_GameManager.goGrayScreen.SetActive(false);
    }

    /// <summary>
    /// Fades the zoom for 1.5 s under blocked input, then replaces it with bgzoom_rousoku2. item32
    /// is consumed and bRousokuClear is set, which changes the "rousoku" tap and setObjOpteBg14.
    /// </summary>
    IEnumerator scRousokuFireClear()
    {
        GC_GameManager.goAllNotActive.SetActive(true);
        goZmBg.GetComponent<TweenAlpha>().enabled = true;
        yield return new WaitForSeconds(1.5f);
        Destroy(goZmBg);
        goZmBg = null;
        setBottomObj("Game/ZmBg/bgzoom_rousoku2", ref goZmBg);
        goZmBg.transform.FindChild("batu_daiyaru").gameObject.SetActive(false);        
        listItem.Remove("item32");
        Destroy(GameObject.Find("item32icon(Clone)"));
        bRousokuClear = true;
        GC_GameManager.goAllNotActive.SetActive(false);
        MyMethod.setDestroyTag("Item");
        setFirstItemBox();
    }
    #endregion

    #region 階段表示
    /// <summary>
    /// Both stair coroutines wait 1.8 s behind the fade added by the tap handler before destroying
    /// goBg and moving to view 9 or 10.
    /// </summary>
    IEnumerator scKaidanTo9()
    {
        AudioManager.instance._Play("stair_1");
        yield return new WaitForSeconds(1.8f);
        Destroy(goBg);
        goBg = null;
        moveView(new string[] { "9" });
    }

    IEnumerator scKaidanTo10()
    {
        AudioManager.instance._Play("stair_2");
        yield return new WaitForSeconds(1.8f);
        Destroy(goBg);
        goBg = null;
        moveView(new string[] { "10" });
    }
    #endregion
}
