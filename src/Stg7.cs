/*
 * Runs one stage of a tap-driven scene: StartStg sets Bg12 as the current view, puts item37 in the
 * inventory, registers the audio clips and starts the opening talk on a timer. Scene callbacks
 * (setBgCollider, setPlayCameraTap, setDaiyaru, setRousokuFire, the popup answer methods) replace
 * the background held in goBg, open zoom views in goZmBg and popups in goItemUseQuestion, edit
 * listItem and start numbered talks through ctrlTalk. Boolean and counter fields record one-time
 * progress, and later branches read them. setEndTalkOption runs when a talk ends and starts the
 * next step, so many sequences are split between a tap handler and a talk number. Coroutines time
 * the cut-scenes by turning the input blocker goAllNotActive on and off around their waits, and
 * the three ending coroutines load the Result, NormalEnd or TrueEnd scene through the Load scene.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using MyLib;

/// <summary>
/// Stage7 制御スクリプト
/// </summary>
public class Stg7:StgBase
{
    #region field
    /// <summary>
    /// Second layer, separate from goBg, filled by the four setObjBaseBgOsiire* methods. The Out
    /// cases in setBgCollider and setPlayCameraTap enable its TweenAlpha, and the countdown
    /// coroutines shake it through its TweenPosition.
    /// </summary>
    private GameObject goBgOsiire = null;
    private GameObject goYuurei = null;
    /// <summary>
    /// Step of the three-tap sequence in tapYuurei. It goes 0, 1, 2 and back to 0, and
    /// moveViewEndOption sets it to 0 after every move.
    /// </summary>
    private int iYuureiTapCounter = 0;
    private int iOsiireTouchCouter = 0;
    private TweenPosition twpYuureiTmp = null;
    private TweenPosition twpPhoneTalk = null;
    private bool bFirstSNSFinished = false;
    private bool bSecondSNSFinished = false;
    /// <summary>
    /// Holds whichever popup is open: the door question, blood clean, peephole, item-use or phone
    /// popup. Each answer or close method destroys it and sets it to null.
    /// </summary>
    private GameObject goItemUseQuestion = null;
    /// <summary>
    /// Set once item38 has been used on the senmenjyo door. After that the door opens at once and
    /// Bg2 stops showing yokusitukey.
    /// </summary>
    private bool bUseItem30 = false;
    private bool bUseItem38 = false;
    /// <summary>
    /// Calendar page, from 1 to 4. setKarendaAction moves it forward and sets it back to 1 when the
    /// zoom closes.
    /// </summary>
    private int iKarendaCounter = 1;
    private bool bAkaiitoTalk = false;
    private bool bCallTalk = false;
    private bool bBloodClean = false;
    /// <summary>
    /// Makes the nuigurumi pickup happen only once, even if the collider is tapped again.
    /// </summary>
    private bool bNuigurumeGet = false;
    /// <summary>
    /// Set at the end of scKaisouScene. It changes jisituback and syasintate, makes the Osiire
    /// exits start setEnCountDown, and makes scEnKaijyoTalk load yuurei3.
    /// </summary>
    private bool bKaisouView = false;
    private bool bScTVOFFTalk = false;
    /// <summary>
    /// Set by scTVOFFTalk. setGoToOsiire reads it to decide whether the TV objects in the Osiire
    /// view are turned off.
    /// </summary>
    private bool bTVStatus = false;
    private bool bUseItem2ToYuurei = false;
    private GameObject goPenlight = null;
    private bool bItem6Gousei = false;
    private bool bItem9Gousei = false;
    private bool bItem33Gousei = false;
    /// <summary>
    /// Set the first time the Osiire is opened while onnnanoko is visible, so talk 11 plays once.
    /// setGoToOsiire also reads it to show onnnanoko again.
    /// </summary>
    private bool bOnePeaceTvIn = false;
    /// <summary>
    /// Set at the end of scNozokianaAction. It turns the next peephole tap into scJyuuketuEnd and
    /// changes the ribingu camera tap.
    /// </summary>
    private bool bScNozokianaFirstAction = false;
    private bool bUseKeyToRyousinSinsitu = false;
    /// <summary>
    /// Set when talk 21 ends. The next setGoToOsiire call then starts the true end, unless
    /// bGameOver is set.
    /// </summary>
    private bool bfinalTalk = false;
    /// <summary>
    /// Digits shown on the four wheels of the dial lock. Each stays within 0 to 9, and setDaiyaru
    /// wraps 9 back to 0.
    /// </summary>
    private int iDaiyaruCounterFour = 0;
    private int iDaiyaruCounterThree = 0;
    private int iDaiyaruCounterTwo = 0;
    private int iDaiyaruCounterOne = 0;
    /// <summary>
    /// Whether each wheel has been turned at least once. setDaiyaru tests the code only after all
    /// four are set, and nothing in this class clears them.
    /// </summary>
    private bool bDaiyaruFour = false;
    private bool bDaiyaruThree = false;
    private bool bDaiyaruTwo = false;
    private bool bDaiyaruOne = false;
    /// <summary>
    /// Door event state, either 0 or 1. closeDoorEvent switches it, and setDoorEventActionAnser
    /// treats 0 as the wrong answer.
    /// </summary>
    private int iDoorEventCounter = 0;
    private bool bOrugoruSing = false;
    /// <summary>
    /// Candle taps joined with "_" in tap order, for example "12_4" after tapping 12 and then 4. It
    /// is null while no candle has been lit, and closeRousoku sets it back to null.
    /// </summary>
    private string strRousokuFire = null;
    /// <summary>
    /// Set when item31 is placed on yokusou. setObjOpteBg8 reads it because goBg is rebuilt on each
    /// visit and would otherwise show the empty yokusou again.
    /// </summary>
    private bool bPutNuigurumi = false;

    #endregion
    
    #region Init
    /// <summary>
    /// Nothing to do on awake; the stage is set up in StartStg.
    /// </summary>
    protected override void AwakeStg ()
    {
    }

    protected override void StartStg ()
    {
        // iNowBg must be set before setObjBaseBg12 and setFooterBtnParamOpt, because
        // setFooterBtnParamOpt picks its button targets from iNowBg.
        iNowBg = (int)EnumBgNumber.Bg12;
        // Starting phone state. While it stays above 3, both Osiire open methods show ToOut and
        // turn off their own colliders after toggling.
        iPhoneTalkState = 14;
        // The stage starts with item37. setFirstItemBox runs after the Add so the box shows it.
        // The item is used on the bgzoom_syasintate zoom and removed in scKaisouScene.
        listItem.Add("item37");
        setFirstItemBox();
        setObjBaseBg12();
        setObjOpteBg12();
        // The stage title sprite is set before the mask and header blockers are turned on, so it
        // is in place when the opening plays.
        GC_GameManager.goStgTitle.GetComponent<UISprite>().spriteName = 
            "stage_title7";
        GC_GameManager.goHeaderOff.SetActive(true);
        GC_GameManager.goMask.SetActive(true);
        setCsvData();
        // Started by name with 5f as its argument, so scStgStart waits five seconds and then
        // starts talk 1. Renaming the coroutine would make this call fail at runtime, with no
        // compile error.
        StartCoroutine("scStgStart",5f);
        bYuureiEnCountMode = true;
        // Binds the footer arrows for Bg12, the view that setObjBaseBg12 and setObjOpteBg12 just
        // built.
        setFooterBtnParamOpt();
        // Only the exact stored string "111111" sets bKakusiItemAllComp. GetString returns an
        // empty string when the key is missing, so a missing key leaves the flag false. The flag
        // changes the Bg1 phone talk, the Bg2 key, the senmenjyo door and the Bg6 tobira sprite.
        if (PlayerPrefs.GetString("ItemGeted") == "111111") {
            bKakusiItemAllComp = true;
            }

        // Each clip is registered under its name before any _Play with that name, so these calls
        // must come before the first _Play below.
        AudioManager.instance._SetData("stage_BGM1",enumSoundType.BGM,false,
            0.5f,true);
        AudioManager.instance._SetData("stage_BGM3",enumSoundType.BGM,false,
            0.3f,true);
        AudioManager.instance._SetData("cupboard",enumSoundType.SE,false,1f,
            false);
        AudioManager.instance._SetData("door_close",enumSoundType.SE,
            false,0.3f,false);
        AudioManager.instance._SetData("door_key",enumSoundType.SE,
            false,0.3f,false);
        AudioManager.instance._SetData("kaisou",enumSoundType.BGM,false,
            0.5f,true);
        AudioManager.instance._SetData("bed_open",enumSoundType.SE,
            false,0.3f,false);
        AudioManager.instance._SetData("calendar",enumSoundType.SE,
            false,0.3f,false);
        AudioManager.instance._SetData("door2_open",enumSoundType.SE,
            false,0.3f,false);
        AudioManager.instance._SetData("study_open",enumSoundType.SE,
            false,0.3f,false);
        AudioManager.instance._SetData("door_rattle",enumSoundType.SE,
            false,1f,false);
        AudioManager.instance._SetData("stage_BGM2",enumSoundType.BGM,
            false,0.5f,true);
        AudioManager.instance._SetData("phone_call",enumSoundType.SE,
            false,0.3f,true);

        // Starts the stage music only after every clip has been registered above.
        AudioManager.instance._Play("stage_BGM1");
        }
    #endregion
    
    #region BG

    /// <summary>
    /// 背景１基本取得処理
    /// </summary>
    protected override void setObjBaseBg1 ()
    {
        // Each setObjBaseBgN method loads prefab "Game/Bg/BgNN" into goBg and shows the matching
        // title sprite. The matching setObjOpteBgN method then sets up child objects and the
        // footer arrows. Callers always run the base method before the option method, because the
        // option method looks up children of the new goBg.
        setBottomObj("Game/Bg/Bg01",ref goBg);
        GC_GameManager.goBgTitle.SetActive(true);
        GC_GameManager.goBgTitle.GetComponent<UISprite>().spriteName = 
            "stage1";
			}
    
    /// <summary>
    /// 背景１オプション取得処理
    /// </summary>
    protected override void setObjOpteBg1 ()
    {
            // ToOsiire needs both its sprite and its collider turned on, or the Osiire entrance is
            // either invisible or cannot be tapped.
            goBg.transform.FindChild("ToOsiire")
            .gameObject.GetComponent<UISprite>().enabled = true;
            goBg.transform.FindChild("ToOsiire")
            .gameObject.GetComponent<BoxCollider>().enabled = true;
        GC_GameManager.C_FooterBtn.goParrent.SetActive(true);
        GC_GameManager.C_FooterBtn.goRight.SetActive(true);
        GC_GameManager.C_FooterBtn.goLeft.SetActive(true);

        // After a game over the method stops here, once the footer is restored, so the one-time
        // phone call below does not run.
        if (bGameOver) return;

        // The all-items phone call plays once. bKakusiItemAllCompTalk stops it on later visits to
        // Bg1, and the encounter count is paused while it plays.
        if (bKakusiItemAllComp && !bKakusiItemAllCompTalk) {
            bYuureiEnCountPause = true;
            ctrlTalk(19,true);
            AudioManager.instance._Play("phone_call");
            bKakusiItemAllCompTalk = true;
            }
        }
        
    /// <summary>
    /// 押入再背面表示
    /// </summary>
    private void setObjBaseBgOsiire ()
    {
        // Each Osiire variant loads its own prefab into goBgOsiire. The matching setGoToOsiire
        // method has already placed the matching room behind it: Bg02, Bg12, Bg14 or Bg15.
        setBottomObj("Game/Bg/BgOsiire",ref goBgOsiire);
        }
        
    /// <summary>
    /// 押入再背面表示(13レイアウトへ)
    /// </summary>
    private void setObjBaseBgOsiire13 ()
    {
        setBottomObj("Game/Bg/BgOsiire2",ref goBgOsiire);
        }
        
    /// <summary>
    /// 押入再背面表示(14レイアウトへ)
    /// </summary>
    private void setObjBaseBgOsiire14 ()
    {
        setBottomObj("Game/Bg/BgOsiire3",ref goBgOsiire);
        }
        
    /// <summary>
    /// 押入再背面表示(16レイアウトへ)
    /// </summary>
    private void setObjBaseBgOsiire16 ()
    {
        setBottomObj("Game/Bg/BgOsiire4",ref goBgOsiire);
        }

    /// <summary>
    /// 背景２基本取得処理
    /// </summary>
    protected override void setObjBaseBg2 ()
    {
        setBottomObj("Game/Bg/Bg02",ref goBg);
        GC_GameManager.goBgTitle.SetActive(true);
        GC_GameManager.goBgTitle.GetComponent<UISprite>().spriteName = 
            "stage2";
        }
    
    /// <summary>
    /// 背景２オプション取得処理
    /// </summary>
    protected override void setObjOpteBg2 ()
    {
        // Bg2 always starts with the TV off. setGoToOsiire turns it on again only through its own
        // TV branch.
        setTvOnOff(false);
        // The key object appears only while item38 is not used, not held, and bKakusiItemAllComp
        // is false, so it cannot be collected twice.
        if (!bUseItem38 && !listItem.Contains("item38")
            && !bKakusiItemAllComp) {
            goBg.transform.FindChild("yokusitukey").gameObject.SetActive(true);
			}
        GC_GameManager.C_FooterBtn.goParrent.SetActive(true);
        GC_GameManager.C_FooterBtn.goLeft.SetActive(true);
        GC_GameManager.C_FooterBtn.goRight.SetActive(true);
        }

    /// <summary>
    /// 背景３基本取得処理
    /// </summary>
    protected override void setObjBaseBg3 ()
    {
        setBottomObj("Game/Bg/Bg03",ref goBg);
        GC_GameManager.goBgTitle.SetActive(true);
        GC_GameManager.goBgTitle.GetComponent<UISprite>().spriteName = 
            "stage3";
        }
    
    /// <summary>
    /// 背景３オプション取得処理
    /// </summary>
    protected override void setObjOpteBg3 ()
    {
        // ToBg04 is activated on each visit. The footer is hidden as a whole and then its parent
        // and both arrows are turned back on.
        goBg.transform.FindChild("ToBg04").gameObject.SetActive(true);
        ctrlFooterBtnShow(false);
        GC_GameManager.C_FooterBtn.goParrent.SetActive(true);
        GC_GameManager.C_FooterBtn.goRight.SetActive(true);
        GC_GameManager.C_FooterBtn.goLeft.SetActive(true);
        }

    /// <summary>
    /// 背景４基本取得処理
    /// </summary>
    protected override void setObjBaseBg4 ()
    {
        setBottomObj("Game/Bg/Bg04",ref goBg);
        GC_GameManager.goBgTitle.SetActive(true);
        GC_GameManager.goBgTitle.GetComponent<UISprite>().spriteName = 
            "stage4";
        }
    
    /// <summary>
    /// 背景４オプション取得処理
    /// </summary>
    protected override void setObjOpteBg4 ()
    {
        // Bg4 has no arrows, and setFooterBtnParamOpt has no Bg04 case, so this view is left only
        // through its colliders.
        goBg.transform.FindChild("water").gameObject.SetActive(false);
        GC_GameManager.C_FooterBtn.goRight.SetActive(false);
        GC_GameManager.C_FooterBtn.goLeft.SetActive(false);
        }

    /// <summary>
    /// 背景５基本取得処理
    /// </summary>
    protected override void setObjBaseBg5 ()
    {
        setBottomObj("Game/Bg/Bg05",ref goBg);
        GC_GameManager.goBgTitle.SetActive(true);
        GC_GameManager.goBgTitle.GetComponent<UISprite>().spriteName = 
            "stage5";
        }
    
    /// <summary>
    /// 背景５オプション取得処理
    /// </summary>
    protected override void setObjOpteBg5 ()
    {
        GC_GameManager.C_FooterBtn.goParrent.SetActive(true);
        GC_GameManager.C_FooterBtn.goRight.SetActive(false);
        GC_GameManager.C_FooterBtn.goLeft.SetActive(true);
        // chkCursor runs after the footer is set. The genkan collider is then turned off, so the
        // door can be tapped only through the door event flow.
        chkCursor();
        
        goBg.transform.FindChild("genkan").gameObject
            .GetComponent<BoxCollider>().enabled = false;
        }
        
    /// <summary>
    /// Waits one second, then uses the door counter: at 0 it starts talk 47 and the genkan shake
    /// tween; at 1 it starts talk 48 only. closeDoorEvent starts it after changing the counter.
    /// </summary>
    private IEnumerator scDoorEventActionFirst ()
    {
        yield return new WaitForSeconds(1f);
        if (iDoorEventCounter == 0) {
            chkCursor();
            ctrlTalk(47,true);
            goBg.transform.FindChild("genkan").gameObject
                .GetComponent<TweenPosition>().enabled = true;
            }
        else if (iDoorEventCounter == 1) {
            chkCursor();
            ctrlTalk(48,true);
            }
        }
        
    /// <summary>
    /// Blocks the header at once, waits 1.5 seconds, then allows input and opens doorEventQuestion
    /// in goItemUseQuestion. setDoorEventActionAnser or closeDoorEvent then destroys the popup.
    /// </summary>
    private IEnumerator scDoorEventAction ()
    {
        GC_GameManager.goHeaderOff.SetActive(true);
        yield return new WaitForSeconds(1.5f);
        GC_GameManager.goAllNotActive.SetActive(false);
        setBottomObj("Game/PopUp/doorEventQuestion",ref goItemUseQuestion);
        }
        
    /// <summary>
    /// Input is blocked before the popup is destroyed, so nothing can be tapped while the result
    /// coroutine starts. Counter 0 leads to scDoorEventWrong and game over; counter 1 leads to
    /// scDoorEventTrue.
    /// </summary>
    private void setDoorEventActionAnser ()
    {
        GC_GameManager.goAllNotActive.SetActive(true);
        Destroy(goItemUseQuestion);
        goItemUseQuestion = null;
        if (iDoorEventCounter == 0) {
            StartCoroutine("scDoorEventWrong");
            }
        else StartCoroutine("scDoorEventTrue");
        }

    /// <summary>
    /// Fades genkan, waits three seconds, then ends the game through setGameOverNonTalk, which
    /// shows no talk.
    /// </summary>
    private IEnumerator scDoorEventWrong ()
    {
        goBg.transform.FindChild("genkan").gameObject
            .GetComponent<TweenAlpha>().enabled = true;
        yield return new WaitForSeconds(3f);
        setGameOverNonTalk();
        }
        
    /// <summary>
    /// Fades genkan, shows yurika for two seconds, then starts the genkan alpha tween again with
    /// from and to both set to 1f, so it stays at full alpha. Talk 9 follows.
    /// </summary>
    private IEnumerator scDoorEventTrue ()
    {
        goBg.transform.FindChild("genkan").gameObject
            .GetComponent<TweenAlpha>().enabled = true;
        yield return new WaitForSeconds(3f);
        goBg.transform.FindChild("yurika").gameObject.SetActive(true);
        yield return new WaitForSeconds(2f);
        goBg.transform.FindChild("yurika").gameObject.SetActive(false);
        goBg.transform.FindChild("genkan").GetComponent<TweenAlpha>().enabled
            = true;
        goBg.transform.FindChild("genkan").GetComponent<TweenAlpha>().from = 
            1f;
        goBg.transform.FindChild("genkan").GetComponent<TweenAlpha>().to = 
            1f;
        ctrlTalk(9,true);
        }

    /// <summary>
    /// Each close destroys the popup and switches the counter. Example: the first close changes 0
    /// to 1, stops the shake and then plays talk 48. The next close changes 1 back to 0, and
    /// scDoorEventActionFirst starts talk 47 and the shake again.
    /// </summary>
    private void closeDoorEvent ()
    {
        if (iDoorEventCounter == 0) {
            Destroy(goItemUseQuestion);
            goItemUseQuestion = null;
            iDoorEventCounter++;
            goBg.transform.FindChild("genkan").gameObject
                .GetComponent<TweenPosition>().enabled = false;
            StartCoroutine("scDoorEventActionFirst");
            }
        else {
            Destroy(goItemUseQuestion);
            goItemUseQuestion = null;
            iDoorEventCounter = 0;
            StartCoroutine("scDoorEventActionFirst");
            }
        }
    
    /// <summary>
    /// 背景６基本取得処理
    /// </summary>
    protected override void setObjBaseBg6 ()
    {
        setBottomObj("Game/Bg/Bg06",ref goBg);
        GC_GameManager.goBgTitle.SetActive(true);
        GC_GameManager.goBgTitle.GetComponent<UISprite>().spriteName = 
            "stage6";
        }
    
    /// <summary>
    /// 背景６オプション取得処理
    /// </summary>
    protected override void setObjOpteBg6 ()
    {
        // The tobira sprite shows whether all hidden items were collected: bg06_1 if they were,
        // bg06_2 if not.
        if (bKakusiItemAllComp) {
            goBg.transform.FindChild("tobira").gameObject
                .GetComponent<UISprite>().spriteName = 
                "bg06_1";
            }
        else {
            goBg.transform.FindChild("tobira").gameObject
                .GetComponent<UISprite>().spriteName = 
                "bg06_2";
            }
        goBg.transform.FindChild("onepeace").gameObject.SetActive(false);
        GC_GameManager.C_FooterBtn.goParrent.SetActive(true);
        GC_GameManager.C_FooterBtn.goRight.SetActive(true);
        GC_GameManager.C_FooterBtn.goLeft.SetActive(true);
        }

    /// <summary>
    /// 背景７基本取得処理
    /// </summary>
    protected override void setObjBaseBg7 ()
    {
        setBottomObj("Game/Bg/Bg07",ref goBg);
        GC_GameManager.goBgTitle.SetActive(true);
        GC_GameManager.goBgTitle.GetComponent<UISprite>().spriteName = 
            "stage7";
        }
    
    /// <summary>
    /// 背景７オプション取得処理
    /// </summary>
    protected override void setObjOpteBg7 ()
    {
        // Both objects start hidden on each visit to Bg7. The kibako case in setBgCollider also
        // hides kibako again after its item is taken.
        goBg.transform.FindChild("kibako").gameObject.SetActive(false);
        goBg.transform.FindChild("bloodunderkey").gameObject.SetActive(false);
        GC_GameManager.C_FooterBtn.goParrent.SetActive(true);
        GC_GameManager.C_FooterBtn.goRight.SetActive(false);
        GC_GameManager.C_FooterBtn.goLeft.SetActive(true);
        }

    /// <summary>
    /// 背景８基本取得処理
    /// </summary>
    protected override void setObjBaseBg8 ()
    {
        setBottomObj("Game/Bg/Bg08",ref goBg);
        GC_GameManager.goBgTitle.SetActive(true);
        GC_GameManager.goBgTitle.GetComponent<UISprite>().spriteName = 
            "stage8";
        }
    
    /// <summary>
    /// 背景８オプション取得処理
    /// </summary>
    protected override void setObjOpteBg8 ()
    {
        // Brings back the placed nuigurumi, because goBg is loaded fresh from the prefab on every
        // visit.
        if (bPutNuigurumi) {
            goBg.transform.FindChild("yokusou").gameObject.SetActive(false);
            goBg.transform.FindChild("nuigurumi_yokusou").gameObject.
                SetActive(true);
            }
        GC_GameManager.C_FooterBtn.goParrent.SetActive(true);
        GC_GameManager.C_FooterBtn.goRight.SetActive(true);
        GC_GameManager.C_FooterBtn.goLeft.SetActive(false);
        }

    /// <summary>
    /// 背景9基本取得処理
    /// </summary>
    protected override void setObjBaseBg9 ()
    {
        setBottomObj("Game/Bg/Bg09",ref goBg);
        GC_GameManager.goBgTitle.SetActive(true);
        GC_GameManager.goBgTitle.GetComponent<UISprite>().spriteName = 
            "stage9";
        }
    
    /// <summary>
    /// 背景9オプション取得処理
    /// </summary>
    protected override void setObjOpteBg9 ()
    {
        GC_GameManager.C_FooterBtn.goParrent.SetActive(true);
        GC_GameManager.C_FooterBtn.goRight.SetActive(true);
        GC_GameManager.C_FooterBtn.goLeft.SetActive(false);
        }

    /// <summary>
    /// 背景10基本取得処理
    /// </summary>
    protected override void setObjBaseBg10 ()
    {
        setBottomObj("Game/Bg/Bg10",ref goBg);
        GC_GameManager.goBgTitle.SetActive(true);
        GC_GameManager.goBgTitle.GetComponent<UISprite>().spriteName = 
            "stage10";
        }

    /// <summary>
    /// 背景10オプション取得処理
    /// </summary>
    protected override void setObjOpteBg10 ()
    {
        GC_GameManager.C_FooterBtn.goParrent.SetActive(true);
        GC_GameManager.C_FooterBtn.goRight.SetActive(false);
        GC_GameManager.C_FooterBtn.goLeft.SetActive(true);
        }
        
    /// <summary>
    /// 背景11基本取得処理
    /// </summary>
    protected override void setObjBaseBg11 ()
    {
        setBottomObj("Game/Bg/Bg11",ref goBg);
        GC_GameManager.goBgTitle.SetActive(true);
        GC_GameManager.goBgTitle.GetComponent<UISprite>().spriteName = 
            "stage11";
        }

    /// <summary>
    /// 背景11オプション取得処理
    /// </summary>
    protected override void setObjOpteBg11 ()
    {
        GC_GameManager.C_FooterBtn.goParrent.SetActive(true);
        GC_GameManager.C_FooterBtn.goRight.SetActive(true);
        GC_GameManager.C_FooterBtn.goLeft.SetActive(false);
        }
                        
    /// <summary>
    /// 背景12基本取得処理
    /// </summary>
    protected override void setObjBaseBg12 ()
    {
        setBottomObj("Game/Bg/Bg12",ref goBg);
        GC_GameManager.goBgTitle.SetActive(true);
        GC_GameManager.goBgTitle.GetComponent<UISprite>().spriteName = 
            "stage12";
        }

    /// <summary>
    /// 背景12オプション取得処理
    /// </summary>
    protected override void setObjOpteBg12 ()
    {
        // These children are turned on each time Bg12 is built, both at stage start and after
        // scKaisouSceneReturn.
        goBg.transform.FindChild("syasintate").gameObject.SetActive(true);
        goBg.transform.FindChild("orugoruunder").gameObject.SetActive(true);
        GC_GameManager.C_FooterBtn.goParrent.SetActive(true);
        GC_GameManager.C_FooterBtn.goRight.SetActive(false);
        GC_GameManager.C_FooterBtn.goLeft.SetActive(true);
        chkCursor();
        }

    /// <summary>
    /// 背景13基本取得処理
    /// </summary>
    protected override void setObjBaseBg13 ()
    {
        setBottomObj("Game/Bg/Bg13",ref goBg);
        GC_GameManager.goBgTitle.SetActive(true);
        GC_GameManager.goBgTitle.GetComponent<UISprite>().spriteName = 
            "stage13";
        }

    /// <summary>
    /// 背景13オプション取得処理
    /// </summary>
    protected override void setObjOpteBg13 ()
    {
            GC_GameManager.C_FooterBtn.goParrent.SetActive(true);
            GC_GameManager.C_FooterBtn.goRight.SetActive(true);
            GC_GameManager.C_FooterBtn.goLeft.SetActive(false);
        }

    /// <summary>
    /// 背景14基本取得処理
    /// </summary>
    protected override void setObjBaseBg14 ()
    {
        setBottomObj("Game/Bg/Bg14",ref goBg);
        GC_GameManager.goBgTitle.SetActive(true);
        GC_GameManager.goBgTitle.GetComponent<UISprite>().spriteName = 
            "stage14";
        }

    /// <summary>
    /// 背景14オプション取得処理
    /// </summary>
    protected override void setObjOpteBg14 ()
    {
        // Bg14 hides the whole footer, not only the arrows, so this view is left only through its
        // colliders.
        goBg.transform.FindChild("lighter").gameObject.SetActive(false);
        goBg.transform.FindChild("syuunou").gameObject.SetActive(true);
        GC_GameManager.C_FooterBtn.goParrent.SetActive(false);
        GC_GameManager.C_FooterBtn.goRight.SetActive(false);
        GC_GameManager.C_FooterBtn.goLeft.SetActive(false);
        }

    /// <summary>
    /// 背景15基本取得処理
    /// </summary>
    protected override void setObjBaseBg15 ()
    {
        setBottomObj("Game/Bg/Bg15",ref goBg);
        GC_GameManager.goBgTitle.SetActive(true);
        GC_GameManager.goBgTitle.GetComponent<UISprite>().spriteName = 
            "stage15";
        }

    /// <summary>
    /// 背景15オプション取得処理
    /// </summary>
    protected override void setObjOpteBg15 ()
    {
        GC_GameManager.C_FooterBtn.goParrent.SetActive(true);
        GC_GameManager.C_FooterBtn.goRight.SetActive(false);
        GC_GameManager.C_FooterBtn.goLeft.SetActive(true);
        }

    /// <summary>
    /// 背景16基本取得処理
    /// </summary>
    protected override void setObjBaseBg16 ()
    {
        setBottomObj("Game/Bg/Bg16",ref goBg);
        GC_GameManager.goBgTitle.SetActive(true);
        GC_GameManager.goBgTitle.GetComponent<UISprite>().spriteName = 
            "stage16";
        }

    /// <summary>
    /// 背景16オプション取得処理
    /// </summary>
    protected override void setObjOpteBg16 ()
    {
        GC_GameManager.C_FooterBtn.goParrent.SetActive(true);
        GC_GameManager.C_FooterBtn.goRight.SetActive(true);
        GC_GameManager.C_FooterBtn.goLeft.SetActive(false);
        }
        
        
    /// <summary>
    /// かいそうシーン(布団部屋）
    /// </summary>
    protected void setObjBaseBgKaisou ()
    {
        // Loads the Kaisou view into goBg. It has no title sprite. scKaisouScene clears goBg and
        // goZmBg before calling this.
        setBottomObj("Game/Bg/BgKaisou",ref goBg);
        }
        
    protected void setObjOpteBgKaisou ()
    {
        // Hides the footer and goTopObj for the cut-scene. scKaisouSceneReturn turns goTopObj back
        // on.
        GC_GameManager.C_FooterBtn.goParrent.SetActive(false);
        GC_GameManager.C_FooterBtn.goRight.SetActive(false);
        GC_GameManager.C_FooterBtn.goLeft.SetActive(false);
        GC_GameManager.goTopObj.SetActive(false);
        }
    #endregion

    #region MOVE
    /// <summary>
    /// Binds each footer arrow to SceneManager.moveView with the target view number as a string.
    /// The views form loops: Bg1 left goes to 2 and right to 3, Bg2 left to 3 and right to 1, Bg3
    /// left to 1 and right to 2. The other views form pairs (5/6, 6/9, 7/8, 10/11, 12/13, 15/16).
    /// Views with no case (Bg04, Bg14) keep the old bindings, and their arrows are hidden.
    /// </summary>
    protected override void setFooterBtnParamOpt ()
    {
        switch (iNowBg) {
            case (int)EnumBgNumber.Bg01 :
                MyMethod.setBm(ref GC_GameManager.C_FooterBtn.goLeft,
                                "moveView",MyDT.EnumBtnTarget.SceneManager,
                                new string[]{"2"},false);
                MyMethod.setBm(ref GC_GameManager.C_FooterBtn.goRight,
                                "moveView",MyDT.EnumBtnTarget.SceneManager,
                                new string[]{"3"},false);
                break;
            case (int)EnumBgNumber.Bg02 :
                MyMethod.setBm(ref GC_GameManager.C_FooterBtn.goLeft,
                                "moveView",MyDT.EnumBtnTarget.SceneManager,
                                new string[]{"3"},false);
                MyMethod.setBm(ref GC_GameManager.C_FooterBtn.goRight,
                                "moveView",MyDT.EnumBtnTarget.SceneManager,
                                new string[]{"1"},false);
                break;
            case (int)EnumBgNumber.Bg03 :
                MyMethod.setBm(ref GC_GameManager.C_FooterBtn.goLeft,
                                "moveView",MyDT.EnumBtnTarget.SceneManager
                                ,new string[]{"1"},false);
                MyMethod.setBm(ref GC_GameManager.C_FooterBtn.goRight,
                                "moveView",MyDT.EnumBtnTarget.SceneManager,
                                new string[]{"2"},false);
                break;
            case (int)EnumBgNumber.Bg05 :
                MyMethod.setBm(ref GC_GameManager.C_FooterBtn.goLeft,
                                "moveView",MyDT.EnumBtnTarget.SceneManager,
                                new string[]{"6"},false);
                break;
            case (int)EnumBgNumber.Bg06 :
                MyMethod.setBm(ref GC_GameManager.C_FooterBtn.goLeft,
                                "moveView",MyDT.EnumBtnTarget.SceneManager,
                                new string[]{"9"},false);
                MyMethod.setBm(ref GC_GameManager.C_FooterBtn.goRight,
                                "moveView",MyDT.EnumBtnTarget.SceneManager,
                                new string[]{"5"},false);
                break;
            case (int)EnumBgNumber.Bg07 :
                MyMethod.setBm(ref GC_GameManager.C_FooterBtn.goLeft,
                                "moveView",MyDT.EnumBtnTarget.SceneManager,
                                new string[]{"8"},false);
                break;
            case (int)EnumBgNumber.Bg08 :
                MyMethod.setBm(ref GC_GameManager.C_FooterBtn.goRight,
                                "moveView",MyDT.EnumBtnTarget.SceneManager,
                                new string[]{"7"},false);
                break;
            case (int)EnumBgNumber.Bg09 :
                MyMethod.setBm(ref GC_GameManager.C_FooterBtn.goRight,
                                "moveView",MyDT.EnumBtnTarget.SceneManager,
                                new string[]{"6"},false);
                break;
            case (int)EnumBgNumber.Bg10 :
                MyMethod.setBm(ref GC_GameManager.C_FooterBtn.goLeft,
                                "moveView",MyDT.EnumBtnTarget.SceneManager,
                                new string[]{"11"},false);
                break;
            case (int)EnumBgNumber.Bg11 :
                MyMethod.setBm(ref GC_GameManager.C_FooterBtn.goRight,
                                "moveView",MyDT.EnumBtnTarget.SceneManager,
                                new string[]{"10"},false);
                break;
            case (int)EnumBgNumber.Bg12 :
                MyMethod.setBm(ref GC_GameManager.C_FooterBtn.goLeft,
                                "moveView",MyDT.EnumBtnTarget.SceneManager,
                                new string[]{"13"},false);
                break;
            case (int)EnumBgNumber.Bg13 :
                MyMethod.setBm(ref GC_GameManager.C_FooterBtn.goRight,
                                "moveView",MyDT.EnumBtnTarget.SceneManager,
                                new string[]{"12"},false);
                break;
            case (int)EnumBgNumber.Bg15 :
                MyMethod.setBm(ref GC_GameManager.C_FooterBtn.goLeft,
                                "moveView",MyDT.EnumBtnTarget.SceneManager,
                                new string[]{"16"},false);
                break;
            case (int)EnumBgNumber.Bg16 :
                MyMethod.setBm(ref GC_GameManager.C_FooterBtn.goRight,
                                "moveView",MyDT.EnumBtnTarget.SceneManager,
                                new string[]{"15"},false);
                break;
            }
        }
        
        
        
        
        /// <summary>
        /// 再ムービー用プロセス
        /// </summary>
        /// <param name='strArrArg'>
        /// 0:場所
        /// 1:ビューNo
        /// </param>
    protected override void setBgCollider (string[] strArrArg)
    {
        chkCursor();
        switch (strArrArg[0]) {
            // The curtain switches between bg02_1 and bg02_2, except while bOsiireIn is set; then
            // the tap returns at once.
            case "katen" :
                if (!bOsiireIn) {
                    AudioManager.instance._Play("curtain");
                    if (goBg.transform.FindChild("katen")
                        .GetComponent<UISprite>().spriteName == "bg02_1") {
                        goBg.transform.FindChild("katen")
                        .GetComponent<UISprite>().spriteName = "bg02_2";
                        }
                    else goBg.transform.FindChild("katen")
                        .GetComponent<UISprite>().spriteName = "bg02_1";
                    }
                else return;
                break;
            case "ToGenkan" :
                moveView(new string[]{"5"});
                break;
            case "kitchen" :
                moveView(new string[]{"4"});
                break;
            // Rebuilds Bg1 by hand after leaving the Osiire: it fades goBgOsiire, turns the
            // entrance and footer back on, rebinds the arrows and clears bOsiireIn. Unlike the Out
            // camera tap, it does not change the music.
            case "Out" :
                Destroy(goBg);
                goBg = null;
                setBottomObj("Game/Bg/Bg01",ref goBg);
                goBg.transform.FindChild("ToOsiire")
                .gameObject.GetComponent<UISprite>().enabled = true;
                goBg.transform.FindChild("ToOsiire")
                .gameObject.GetComponent<BoxCollider>().enabled = true;
                goBgOsiire.GetComponent<TweenAlpha>().enabled = true;
                GC_GameManager.C_FooterBtn.goParrent.SetActive(true);
                GC_GameManager.C_FooterBtn.goLeft.SetActive(true);
                GC_GameManager.C_FooterBtn.goRight.SetActive(true);
                GC_GameManager.goBgTitle.SetActive(true);
                GC_GameManager.goBgTitle.GetComponent<UISprite>().spriteName = 
                    "stage1";
                setFooterBtnParamOpt();
                bOsiireIn = false;

                break;
            case "ribingu" :
                Destroy(goBg);
                goBg = null;
                moveView(new string[]{"1"});
                break;
            // The fade overlay starts first. scKaidan waits 1.8 seconds before changing the view,
            // so the change happens during the fade.
            case "kaidan" :
                setBottomObj("Common/BlackFadeInOut2");
                StartCoroutine("scKaidan");
                break;
            // The checks run in order. If item38 was used, the door opens. With no item selected
            // and bKakusiItemAllComp false, talk 18 plays. With no item selected and the flag
            // true, the view moves to 7 and the later checks are skipped because they need a
            // selection. With another item selected, nothing happens. With item38 selected, the
            // item is used up and talk 22 plays; setEndTalkOption then moves to view 7.
            case "senmenjyo" :
                if (bUseItem38) {
                    AudioManager.instance._Play("door2_open");
                    moveView(new string[]{"7"});
                    return;
                    }
                if (!GC_GameManager.bItemSelect && !bKakusiItemAllComp) {
                    AudioManager.instance._Play("door_close");
                    ctrlTalk(18,true);
                    return;
                    }
                if (!GC_GameManager.bItemSelect && bKakusiItemAllComp) {
                    moveView(new string[]{"7"});
                    }
                if (GC_GameManager.bItemSelect && 
                    strItemNameForUse != "item38") return;
                if (GC_GameManager.bItemSelect && 
                    strItemNameForUse == "item38") {
                    bUseItem38 = true;
                    chkOffSelectItemHide();
                    Destroy(GameObject.Find("item38icon(Clone)"));
                    Destroy(GameObject.Find("item31icon(Clone)"));
                    // Removing item31 and adding it back moves it to the end of the list. If
                    // item31 was not held, Add still puts it in, so after this step the list
                    // always holds item31 once.
                    listItem.Remove("item38");
                    listItem.Remove("item31");
                    listItem.Add("item31");
                    GC_GameManager.bItemSelect = false;
                    setFirstItemBox();
                    ctrlTalk(22,true);
                    }
                break;
            case "nikairouka" :
                ctrlTalk(14,true);
                break;
            case "rouka" :
                moveView(new string[]{"6"});
                break;
            case "jisitu" :
                AudioManager.instance._Play("door_open");
                moveView(new string[]{"12"});
                chkCursor();
                break;
            // Before bKaisouView the way back is blocked with talk 3. After it, but before
            // bFirstCountDown, talk 14 plays. After both, the view moves to 10.
            case "jisituback" :
                if (!bKaisouView) ctrlTalk(3,true);
                else if (bKaisouView && !bFirstCountDown) {
                    ctrlTalk(14,true);
                    }
                else moveView(new string[]{"10"});
                break;
            case "nikairoukaback" :
                moveView(new string[]{"10"});
                break;
            case "syosai" :
                AudioManager.instance._Play("door_open");
                moveView(new string[]{"15"});
                break;
            case "ryousinsinnsitu" :
                AudioManager.instance._Play("door_open");
                moveView(new string[]{"14"});
                break;
            // The futon switches between bg12_1 and bg12_2. Switching back to bg12_1 also hides
            // zugara, and nothing here shows it again.
            case "futon" :
                AudioManager.instance._Play("futon");
                if (goBg.transform.FindChild("futon")
                    .GetComponent<UISprite>().spriteName == "bg12_1") {
                    goBg.transform.FindChild("futon")
                    .GetComponent<UISprite>().spriteName = "bg12_2";
                    }
                else {
                    goBg.transform.FindChild("futon")
                    .GetComponent<UISprite>().spriteName = "bg12_1";
                    goBg.transform.FindChild("zugara").gameObject
                    .SetActive(false);
                    }
                    
                break;
            // The chair switches between bg12_3 and an empty sprite name.
            case "isu" :
                AudioManager.instance._Play("chair");
                if (goBg.transform.FindChild("isu")
                    .GetComponent<UISprite>().spriteName == "bg12_3") {
                    goBg.transform.FindChild("isu")
                    .GetComponent<UISprite>().spriteName = string.Empty;
                    }
                else {
                    goBg.transform.FindChild("isu")
                    .GetComponent<UISprite>().spriteName = "bg12_3";
                    }
                break;

            // Opens the cleaning question. setBloodClean handles a yes.
            case "blood" :
                setBottomObj("Game/PopUp/bloodcleanQuestion",
                    ref goItemUseQuestion);
                break;
            case "rouka_akaiito" :
                ctrlTalk(50,true);
                break;
            // Both branches open the photo zoom and play talk 24. If item16 is held, the blood and
            // the torn piece are hidden, because item16 came from them.
            case "ryousinPic" :
                if (listItem.Contains("item16")) {
                    setBottomObj("Game/ZmBg/bgzoom_ryousinPic",ref goZmBg);
                    goZmBg.transform.FindChild("blood")
                        .gameObject.SetActive(false);
                    goZmBg.transform.FindChild("pic_hahen")
                        .gameObject.SetActive(false);
                    ctrlTalk(24,true);
                    }
                else {
                    setBottomObj("Game/ZmBg/bgzoom_ryousinPic",ref goZmBg);
                    ctrlTalk(24,true);
                    }
                break;
            // The dial zoom opens with batu_daiyaru shown and hankati hidden. setDaiyaru and
            // closeDaiyaru then act on this goZmBg.
            case "syuunou" :
                AudioManager.instance._Play("bed_open");
                setBottomObj("Game/ZmBg/bgzoom_daiyaruOpen",ref goZmBg);
                goZmBg.transform.FindChild("batu_daiyaru")
                    .gameObject.SetActive(true);            
                goZmBg.transform.FindChild("hankati")
                    .gameObject.SetActive(false);
                GC_GameManager.goGrayScreen.SetActive(true);
                break;
            case "karenda" :
                setBottomObj("Game/ZmBg/bgzoom_karenda",ref goZmBg);
                GC_GameManager.goGrayScreen.SetActive(true);
                break;
            // Ignored while the talk panel is open, so the pickup cannot happen during a talk.
            case "hankati" :
                if (GC_GameManager.C_TalkObj.goParrent.activeSelf) return;
                Destroy(goZmBg);
                goZmBg = null;
                ctrlGetItem(new string[]{"item15"});
                break;
            // Only a selected item15 counts. It hides the blood and turns off the zoom's own
            // collider, so the next tap can reach pic_hahen. Then item15 is used up.
            case "bgzoom_ryousinPic" :
                if (!GC_GameManager.bItemSelect) return;
                if (GC_GameManager.bItemSelect && strItemNameForUse != "item15")
                        return;
                if (GC_GameManager.bItemSelect && 
                    strItemNameForUse == "item15") {
                    goZmBg.transform.FindChild("blood")
                        .gameObject.SetActive(false);
                    goZmBg.transform.FindChild("batu_daiyaru")
                        .gameObject.SetActive(false);
                    goZmBg.GetComponent<BoxCollider>().enabled = false;
                    goZmBg.transform.FindChild("pic_hahen")
                        .gameObject.GetComponent<BoxCollider>().enabled = true;
                    chkOffSelectItemHide();
                    Destroy(GameObject.Find("item15icon(Clone)"));
                    listItem.Remove("item15");
                    setFirstItemBox();
                    }
                break;
            // The piece can be taken only after the blood is hidden, which is done by item15 in
            // the bgzoom_ryousinPic case.
            case "kirehasiPic" :
                if (!goZmBg.transform.FindChild("blood")
                    .gameObject.activeSelf) {
                    Destroy(goZmBg);
                    goZmBg = null;
                    GC_GameManager.goGrayScreen.SetActive(false);
                    ctrlGetItem(new string[]{"item16"});
                    }
                break;
            // Once bKaisouView is set the tap does nothing. Before that it opens syasintate2 with
            // its root collider off. Talk 35 plays, and its end case in setEndTalkOption turns
            // that collider back on.
            case "syasintate" :
                if (bKaisouView) return;
                else if(!bKaisouView) {
                    setBottomObj("Game/ZmBg/bgzoom_syasintate2"
                                                ,ref goZmBg);
                    goZmBg.GetComponent<BoxCollider>().enabled = false;
                    }
                else if(bKaisouView) {
                    setBottomObj("Game/ZmBg/bgzoom_syasintate3"
                                                ,ref goZmBg);
                    goZmBg.GetComponent<BoxCollider>().enabled = false;
                    }
                    ctrlTalk(35,true);
                    goZmBg.transform.FindChild("batu_daiyaru")
                        .gameObject.SetActive(false);            
                    GC_GameManager.goGrayScreen.SetActive(true);
                break;
            case "orugoruunder" :
                ctrlTalk(36,true);
                break;
            // Only a selected item37 counts. It replaces the zoom with syasintate3, with the
            // collider off, and starts talk 4.
            case "bgzoom_syasintate" :
                if (!GC_GameManager.bItemSelect) return;
                if (GC_GameManager.bItemSelect && 
                    strItemNameForUse != "item37")
                    return;
                if (GC_GameManager.bItemSelect && 
                    strItemNameForUse == "item37") {
                    AudioManager.instance._Play("photo_fit");
                    Destroy(goZmBg);
                    goZmBg = null;
                    setBottomObj("Game/ZmBg/bgzoom_syasintate3",ref goZmBg);
                    goZmBg.GetComponent<BoxCollider>().enabled = false;
                    ctrlTalk(4,true);
                    }
                break;
            case "syokidana" :
                setBottomObj("Game/ZmBg/bgzoom_syokidana",ref goZmBg);
                GC_GameManager.goGrayScreen.SetActive(true);
                break;
            // The two cupboard doors slide 187.38 units each: the left one from 0 to 187.38, the
            // right one from 0 to -187.38. Opening one turns off the colliders of the other door
            // and of its own handle, so only one door is open at a time. The matching return case
            // slides it back and turns those colliders on again.
            case "bgzoom_syokidana_left" :
                AudioManager.instance._Play("cupboard");
                GC_GameManager.goAllNotActive.SetActive(true);
                twpTmp = goZmBg.transform.FindChild("left").gameObject
                    .GetComponent<TweenPosition>();
                    goZmBg.GetComponent<BoxCollider>().enabled =　true;
                    goZmBg.transform.FindChild("left")
                        .gameObject.GetComponent<BoxCollider>().enabled =　
                        false;
                    goZmBg.transform.FindChild("right_return")
                        .gameObject.GetComponent<BoxCollider>().enabled =　
                        false;
                    goZmBg.transform.FindChild("right")
                        .gameObject.GetComponent<BoxCollider>().enabled =　
                        false;
                // ResetToBeginning comes before from and to are changed, so each slide starts from
                // the new from value and not from where the last slide ended.
                twpTmp.ResetToBeginning();
                twpTmp.from.x = 0f;
                twpTmp.to.x = 187.38f;
                twpTmp.enabled = true;                 
                break;
            case "bgzoom_syokidana_retrun" :
                AudioManager.instance._Play("cupboard");
                GC_GameManager.goAllNotActive.SetActive(true);
                goZmBg.GetComponent<BoxCollider>().enabled = false;
                twpTmp = goZmBg.transform.FindChild("left").gameObject
                .GetComponent<TweenPosition>();
                    goZmBg.transform.FindChild("left")
                        .gameObject.GetComponent<BoxCollider>().enabled =　true;
                    goZmBg.transform.FindChild("right_return")
                        .gameObject.GetComponent<BoxCollider>().enabled =　
                        false;
                    goZmBg.transform.FindChild("right")
                        .gameObject.GetComponent<BoxCollider>().enabled =　true;
                twpTmp.ResetToBeginning();
                twpTmp.from.x = 187.38f;
                twpTmp.to.x = 0f;
                twpTmp.enabled = true;                 
                break;
            case "bgzoom_syokidana_right" :
                AudioManager.instance._Play("cupboard");
                GC_GameManager.goAllNotActive.SetActive(true);
                twpTmp = goZmBg.transform.FindChild("right").gameObject
                .GetComponent<TweenPosition>();
                    goZmBg.transform.FindChild("right_return")
                        .gameObject.GetComponent<BoxCollider>().enabled =　
                        true;
                    goZmBg.transform.FindChild("right")
                        .gameObject.GetComponent<BoxCollider>().enabled =　
                        false;
                    goZmBg.GetComponent<BoxCollider>().enabled =　false;
                    goZmBg.transform.FindChild("left")
                        .gameObject.GetComponent<BoxCollider>().enabled =　
                        false;
                twpTmp.ResetToBeginning();
                twpTmp.from.x = 0f;
                twpTmp.to.x = -187.38f;
                twpTmp.enabled = true;                 
                break;
            case "bgzoom_syokidana_right_return" :
                AudioManager.instance._Play("cupboard");
                GC_GameManager.goAllNotActive.SetActive(true);
                twpTmp = goZmBg.transform.FindChild("right").gameObject
                .GetComponent<TweenPosition>();
                    goZmBg.transform.FindChild("right_return")
                        .gameObject.GetComponent<BoxCollider>().enabled =　
                        false;
                    goZmBg.transform.FindChild("right")
                        .gameObject.GetComponent<BoxCollider>().enabled =　
                        true;
                    goZmBg.GetComponent<BoxCollider>().enabled =　false;
                    goZmBg.transform.FindChild("left")
                        .gameObject.GetComponent<BoxCollider>().enabled =　
                        true;
                twpTmp.ResetToBeginning();
                twpTmp.from.x = -187.38f;
                twpTmp.to.x = 0f;
                twpTmp.enabled = true;                 
                break;
            // The item is given before kibako is hidden in the current goBg. setObjOpteBg7 also
            // hides kibako on later visits.
            case "kibako" :
                ctrlGetItem(new string[]{"item17"});
                goBg.transform.FindChild("kibako").gameObject.SetActive(false);
                break;
            case "bgzoom_kibako" :
                destroyZmItem();
                GC_GameManager.goGrayScreen.SetActive(true);
                setBottomObj("Game/ZmBg/bgzoom_kibako",ref goZmBg);
                break;
            // Clears the zoom through destroyZmItem before giving item19.
            case "kibako_inkey" :
                destroyZmItem();
                ctrlGetItem(new string[]{"item19"});
                break;
            // The desk zoom is shown with sprite bgzoom_15_4 and its root collider off.
            case "tukue" :
                AudioManager.instance._Play("study_open");
                setBottomObj("Game/ZmBg/bgzoom_tukue",ref goZmBg);
                goZmBg.GetComponent<UISprite>().spriteName = "bgzoom_15_4";
                goZmBg.GetComponent<BoxCollider>().enabled = false;
                GC_GameManager.goGrayScreen.SetActive(true);
                break;
            // Opens the candle zoom that setRousokuFire and setFire work on. kirehasi is hidden on
            // open.
            case "rousoku" :
                setBottomObj("Game/ZmBg/bgzoom_rousoku2",ref goZmBg);
                GC_GameManager.goGrayScreen.SetActive(true);
                goZmBg.transform.FindChild("kirehasi").gameObject
                    .SetActive(false);
                break;
            case "syosai_hondana" :
                ctrlGetItem(new string[]{"item30"});
                break;
            // Gives item31 only the first time, using bNuigurumeGet.
            case "nuigurumi" :
                if (!bNuigurumeGet) {
                    Destroy(goZmBg);
                    goZmBg = null;
                    ctrlGetItem(new string[]{"item31"});
                    bNuigurumeGet = true;
                    }
                break;
            // Only a selected item31 counts. It is used up, yokusou is replaced by
            // nuigurumi_yokusou, and bPutNuigurumi is set so later visits to Bg8 show the same.
            case "yokusou" :            
                if (GC_GameManager.bItemSelect && 
                    strItemNameForUse == "item31") {
                    chkOffSelectItemHide();
                    Destroy(GameObject.Find("item31icon(Clone)"));
                    listItem.Remove("item31");
                    GC_GameManager.bItemSelect = false;
                    setFirstItemBox();
                    goBg.transform.FindChild("yokusou").gameObject
                        .SetActive(false);
                    goBg.transform.FindChild("nuigurumi_yokusou").gameObject
                        .SetActive(true);
                    bPutNuigurumi = true;
                    }
                break;
            // Sets bYuureiEnCountKiajyo and then goes to the normal end.
            case "nuigurumi_yokusou" :
                bYuureiEnCountKiajyo = true;
                StartCoroutine("scGoNormalEnd");
                break;
            }
        }
        
        /// <summary>
        /// Blocks input, waits 0.5 seconds, shows the fade, and one second later loads Result
        /// through the Load scene.
        /// </summary>
        private IEnumerator scGoToResult ()
        {
            GC_GameManager.goAllNotActive.SetActive(true);
            yield return new WaitForSeconds (.5f);
            GC_GameManager.goFade.SetActive(true);
            yield return new WaitForSeconds (1f);
            AppManager.instance.strLoadScene = "Result";
            AppManager.instance.setMoveScene("Load");
        }
        
        /// <summary>
        /// Blocks input and after three seconds loads NormalEnd through the Load scene.
        /// </summary>
        private IEnumerator scGoNormalEnd ()
        {
            GC_GameManager.goAllNotActive.SetActive(true);
            yield return new WaitForSeconds (3f);
            AppManager.instance.strLoadScene = "NormalEnd";
            AppManager.instance.setMoveScene("Load");        
        }
        
        /// <summary>
        /// The clear flag is written before the wait, so it is already saved when the scene change
        /// starts.
        /// </summary>
        private IEnumerator scGoTrueEnd ()
        {
            PPManager.instance.setPP("ClearFlg",1);
            GC_GameManager.goAllNotActive.SetActive(true);
            yield return new WaitForSeconds (2f);
            AppManager.instance.strLoadScene = "TrueEnd";
            AppManager.instance.setMoveScene("Load");
        }

    /// <summary>
    /// Always reports that no special move handling took place.
    /// </summary>
    protected override bool setMoveSpecialProcess ()
    {
        return false;
        }
        
        
    private void setNuigurumiUseAction ()
    {
        }
        
        /// <summary>
        /// Closes the popup and plays talk 36, the same talk used by the orugoruunder tap.
        /// </summary>
        private void setNuigurumiNoUse ()
        {
            Destroy(goItemUseQuestion);
            goItemUseQuestion = null;
            ctrlTalk(36,true);
        }
        
        /// <summary>
        /// 押入れ開ける
        /// </summary>
        private void setOsiireOpen ()
        {
        if (iPhoneTalkState == 12) {
            ctrlTalk(10,true);
            return;
        }
        if (goBgOsiire.transform.Find("OsiireClose")
            .GetComponent<UISprite>().enabled) {
            AudioManager.instance._Play("closet_open");
            goBgOsiire.transform.Find("OsiireClose")
                .GetComponent<UISprite>().enabled = false;
            goBgOsiire.GetComponent<BoxCollider>().enabled = false;
            goBgOsiire.transform.Find("OsiireOpen")
                .GetComponent<UISprite>().enabled = true;
                // Talk 11 plays on the first opening that finds onnnanoko visible. bOnePeaceTvIn
                // keeps it to once and also tells setGoToOsiire to show onnnanoko later.
                if (GameObject.Find("onnnanoko").GetComponent<UISprite>().enabled 
                    && !bOnePeaceTvIn) {
                ctrlTalk(11,true);
                bOnePeaceTvIn = true;
                    }

        } else {
            AudioManager.instance._Play("closet_close");
            goBgOsiire.transform.Find("OsiireClose")
                .GetComponent<UISprite>().enabled = true;
            goBgOsiire.GetComponent<BoxCollider>().enabled = true;
            goBgOsiire.transform.Find("OsiireOpen")
                .GetComponent<UISprite>().enabled = false;
        }

        // With a phone state above 3, for example the starting 14, the exit ToOut is shown after
        // the toggle and all three closet colliders are turned off, so the closet cannot be
        // toggled again.
        if (iPhoneTalkState>3){
            goBgOsiire.transform.FindChild("ToOut")
                .gameObject.SetActive(true);
            goBgOsiire.transform.Find("OsiireClose")
                .GetComponent<BoxCollider>().enabled = false;
            goBgOsiire.transform.Find("OsiireOpen")
                .GetComponent<BoxCollider>().enabled = false;
            goBgOsiire.GetComponent<BoxCollider>().enabled = false;
            return;
        }
        
        }
        
        /// <summary>
        /// 押入れ開ける(13レイアウト説)
        /// </summary>
        private void setOsiire2Open ()
        {
        if (iPhoneTalkState == 7) {
            ctrlTalk(28,true);
            return;
        }
        if (goBgOsiire.transform.Find("OsiireClose")
            .GetComponent<UISprite>().enabled) {
            AudioManager.instance._Play("closet_open");
            goBgOsiire.transform.Find("OsiireClose")
                .GetComponent<UISprite>().enabled = false;
            goBgOsiire.GetComponent<BoxCollider>().enabled = false;
            goBgOsiire.transform.Find("OsiireOpen")
                .GetComponent<UISprite>().enabled = true;
        } else {
            AudioManager.instance._Play("closet_close");
            goBgOsiire.transform.Find("OsiireClose")
                .GetComponent<UISprite>().enabled = true;
            goBgOsiire.GetComponent<BoxCollider>().enabled = true;
            goBgOsiire.transform.Find("OsiireOpen")
                .GetComponent<UISprite>().enabled = false;
        }

        if (iPhoneTalkState>3){
            goBgOsiire.transform.FindChild("ToOut")
                .gameObject.SetActive(true);
            goBgOsiire.transform.Find("OsiireClose")
                .GetComponent<BoxCollider>().enabled = false;
            goBgOsiire.transform.Find("OsiireOpen")
                .GetComponent<BoxCollider>().enabled = false;
            goBgOsiire.GetComponent<BoxCollider>().enabled = false;
            return;
        }
        }
        #endregion
        
        #region TALK
        
        /// <summary>
        /// Closing any popup starts talk 1.
        /// </summary>
        protected override void closePopUpOpt ()
        {
            ctrlTalk(1,true);
            }
            
        /// <summary>
        /// Does nothing while a zoom item is selected. Otherwise it hides the tap prompt, shows the
        /// close button and picks the item's talk, always with false as the second argument. Some
        /// items share a talk: items 34 to 36 all use 18.
        /// </summary>
        protected override void setItemTalkCommon (string strItemName)
        {
            if (GC_GameManager.bZmItemSelect) return;
            GC_GameManager.C_TalkObj.goTap.SetActive(false);
            GC_GameManager.goZmItemBgBatu.SetActive(true);
            switch (strItemName) {
                case "item14" :
                    ctrlTalk(22,false);
                    break;
                case "item15" :
                    ctrlTalk(23,false);
                    break;
                case "item16" :
                    ctrlTalk(25,false);
                    break;
                case "item17" :
                    ctrlTalk(55,false);
                    break;
                case "item18" :
                    ctrlTalk(57,false);
                    // If item19 is already held, the Key object is hidden in the item18 view.
                    if (listItem.Contains("item19")) {
                        GameObject.Find("Key").SetActive(false);
                        }
                    break;
                case "item19" :
                    ctrlTalk(58,false);
                    break;
                case "item30" :
                    ctrlTalk(59,false);
                    break;
                case "item31" :
                    ctrlTalk(24,false);
                    break;
                case "item32" :
                    ctrlTalk(15,false);
                    break;
                case "item33" :
                    ctrlTalk(16,false);
                    break;
                case "item34" :
                    ctrlTalk(18,false);
                    break;
                case "item35" :
                    ctrlTalk(18,false);
                    break;
                case "item36" :
                    ctrlTalk(18,false);
                    break;
                case "item37" :
                    ctrlTalk(37,false);
                    break;
                case "item38" :
                    ctrlTalk(23,false);
                    break;
                }
            }
            
        /// <summary>
        /// アイテム合成
        /// strArrArgs[0] : 結果アイテムの画面ID
        /// </summary>
        protected override void setItemGousei (string[] strArrArgs)
        {
            if (!GC_GameManager.bItemSelect) return;
            if (strItemNameForGousei == null) {
                    chkOffSelectItemHide();
                    GC_GameManager.bItemSelect = false;
                    return;
                    }
            GameObject.Find("select" + 
                    strItemNameForGousei.Replace("item",string.Empty))
                        .GetComponent<UISprite>().enabled = false;
                        GC_GameManager.bItemSelect = false;
            if (strItemNameForGousei.Replace("item",string.Empty) == 
                strArrArgs[0].ToString()) {
                        GC_GameManager.goHeaderOff.SetActive(false);
                        return;
            }
            GC_GameManager.goHeaderOff.SetActive(false);
            // Only recipe: item32 used on item33, once. It plays talk 17, swaps the zoom to item36
            // and fades it in, and puts item36 in the list in place of item33. item32 stays in the
            // list.
            switch ("item" + strArrArgs[0].ToString()) {
                case "item33" :
                    if (strItemNameForGousei == "item32" && !bItem33Gousei) {
                            ctrlTalk(17,false);
                            Destroy(GameObject.Find("item33icon(Clone)"));
                            Destroy(GC_ItemManager.goZmItem);
                            GC_ItemManager.goZmItem = null;
                            GC_GameManager.goZmItemBg.SetActive(false);
                            GC_GameManager.bZmItemSelect = false;
                            GC_ItemManager.setZmItem("item36");
                            GC_ItemManager.goZmItem.GetComponent<TweenAlpha>()
                                .enabled = true;
                            bItem33Gousei = true;
                            listItem.Remove("item33");
                            MyMethod.setDestroyTag("Item");
                            listItem.Add("item36");
                            setFirstItemBox();
                            }
                    break;
                }
            // The source is cleared after each attempt, whether it matched or not, so the next
            // combine needs a new selection.
            strItemNameForGousei = null;
            }
            
            
    /// <summary>
    /// アイテム再上にて発見時の動作
    /// </summary>
    protected override void setItemFind (string[] strArrArgs)
    {
        if (strArrArgs[0].ToString() == "1") {
            Destroy(GC_ItemManager.goZmItem);
            GC_ItemManager.goZmItem = MyMethod.setInstantiate("Game/ZmItem/" +
                "ZmItem_item2");
            MyMethod.setParrent(ref GC_ItemManager.goZmItem,
                ref GC_GameManager.goBottomObj);
            Destroy(GameObject.Find("item1icon(Clone)"));
            setItem("item3",0);
            setItem("item2",1);
            ctrlTalk(41,false);
            }
        }

    private void setOsiireMiddleTap ()
    {
        
        }

        /// <summary>
        /// Reacts to the number of the talk that just ended. 5 starts the Kaisou cut-scene, 51 the
        /// encounter countdown, 84 the return from Kaisou, 13 a red flash and the countdown, 22 the
        /// move to view 7, and 21 the final phase. setFixCursor runs after every talk, whether it
        /// has a case or not.
        /// </summary>
        protected override void setEndTalkOption (string[] strArrArg)
        {
        switch (strArrArg[0].ToString()) {
            case "5" :
                StartCoroutine("scKaisouScene");
                break;
            case "35" :
                // The peephole's talk is 35 too, and it has no zoom open.
                if (goZmBg == null) break;
                goZmBg.GetComponent<BoxCollider>().enabled = true;
                goZmBg.transform.FindChild("batu_daiyaru")
                    .gameObject.SetActive(true);
                break;
            case "51" :
                setEnCountDown();
                break;
            case "84" :
                GC_GameManager.goMask.SetActive(true);
                StartCoroutine("scKaisouSceneReturn");
                break;
            case "13" :
                setBottomObj("Common/RedFadeInOutShort");
                setCountDown();
                break;
            case "22" :
                moveView(new string[]{"7"});
                break;
            case "21" :
                // Talk 21 turns on bfinalTalk and starts the encounter count again. The next
                // Osiire entry through setGoToOsiire then starts the true end.
                bfinalTalk = true;
                bYuureiEnCountPause = false;
                startYuureiEnCount();
                GC_GameManager.C_FooterBtn.goParrent.SetActive(true);
                GC_GameManager.C_FooterBtn.goRight.SetActive(true);
                GC_GameManager.C_FooterBtn.goLeft.SetActive(true);
                break;
            }
        setFixCursor();
        }





        /// <summary>
        /// 幽霊登場演出
        /// </summary>
        protected IEnumerator yuureiTalkStart (float fTime)
        {
            GC_GameManager.goAllNotActive.SetActive(true);
            yield return new WaitForSeconds (fTime);
            GC_GameManager.goAllNotActive.SetActive(false);
            chkCursor();
            ctrlTalk(8,true);
            }





        /// <summary>
        /// Blocks normal input and starts the phone notice effect, then waits fTime seconds.
        /// Nothing runs after the wait.
        /// </summary>
        protected  IEnumerator scStartSNS (float fTime)
        {
            GC_GameManager.goNormalNotActive.SetActive(true);
            setPhoneNoticeEffect();
            yield return new WaitForSeconds (fTime);
        }
        
        protected override void openPhoneOpt ()
        {
            startPhoneEffect();
            }

        /// <summary>
        /// SNS 10 and SNS 11 each start their talk the first time they close. Later closes, and any
        /// other number, only unblock the header.
        /// </summary>
        protected override void closeSNSOpt (int iSNSFinishNum)
        {
            switch (iSNSFinishNum) {
                case 10 :
                    if (!bFirstSNSFinished) {
                        ctrlTalk(5,true);
                        bFirstSNSFinished = true;
                        }
                    else GC_GameManager.goHeaderOff.SetActive(false);
                    break;
                case 11 :
                    if (!bSecondSNSFinished) {
                        ctrlTalk(27,true);
                        bSecondSNSFinished = true;
                        }
                    else GC_GameManager.goHeaderOff.SetActive(false);
                    break;
                default :
                    GC_GameManager.goHeaderOff.SetActive(false);
                    break;
                }
            }
        #endregion

    #region TALK_EVENT

    /// <summary>
    /// Starts the houtyou slide and blocks input for 0.5 seconds. It then opens the houtyou zoom
    /// over the gray screen and stops the zoom's slide after another 0.5 seconds. closeHoutyouEvent
    /// closes it.
    /// </summary>
    private IEnumerator scHoutyouEvent ()
    {
        goBg.transform.FindChild("houtyou")
            .gameObject.GetComponent<TweenPosition>().enabled = true;
        GC_GameManager.goAllNotActive.SetActive(true);
        yield return new WaitForSeconds (.5f);
        GC_GameManager.goAllNotActive.SetActive(false);
        GC_GameManager.goGrayScreen.SetActive(true);
        setBottomObj("Game/ZmBg/bgzoom_houtyou",ref goZmBg);
            yield return new WaitForSeconds (.5f);
            goZmBg.GetComponent<TweenPosition>().enabled = false;
        }
        
        
        /// <summary>
        /// bTVStatus is set after talk 9 has started. setGoToOsiire reads it to decide whether the
        /// TV is shown.
        /// </summary>
        protected IEnumerator scTVOFFTalk ()
        {
        yield return new WaitForSeconds (1f);
        ctrlTalk(9,true);
        bTVStatus = true;
        }

        /// <summary>
        /// Clears the TVOn sprite name so the screen shows nothing.
        /// </summary>
        void TVsuna()
        {
            GameObject.Find("TVOn").GetComponent<UISprite>().spriteName = 
                string.Empty;
        }


    /// <summary>
    /// 穢れ登場位置開放
    /// </summary>
    protected override void setPlace ()
    {
        }







    /// <summary>
    /// Shows onnnanoko for 0.4 seconds while input is blocked, then hides it again.
    /// </summary>
    private IEnumerator scChildShow ()
    {
        GC_GameManager.goAllNotActive.SetActive(true);
        goBg.transform.FindChild("onnnanoko").gameObject
            .GetComponent<UISprite>().enabled = true;
        yield return new WaitForSeconds(.4f);
        goBg.transform.FindChild("onnnanoko").gameObject
            .GetComponent<UISprite>().enabled = false;
        GC_GameManager.goAllNotActive.SetActive(false);
            }


    #endregion



    #region Talk_Method
    /// <summary>
    /// Handles taps from the camera view, chosen by strArrArgs[0]. The Out cases undo
    /// setGoToOsiire: they stop stage_BGM3, play stage_BGM1, rebuild the main view, fade
    /// goBgOsiire, clear bOsiireIn and, after bKaisouView, start setEnCountDown.
    /// </summary>
    protected override void setPlayCameraTap (string[] strArrArgs)
    {
        switch (strArrArgs[0].ToString()) {
            case "kitchen" :
                ctrlTalk(27,true);
                GC_GameManager.C_FooterBtn.goParrent.SetActive(true);
                GC_GameManager.C_FooterBtn.goLeft.SetActive(true);
                GC_GameManager.C_FooterBtn.goRight.SetActive(true);
                GC_GameManager.goBgTitle.SetActive(true);
                break;
            case "Out" :
                AudioManager.instance._Stop(new string[]{"stage_BGM3"});
                AudioManager.instance._Play("stage_BGM1");
                        if (GC_GameManager.goHeaderOff.activeSelf)
                            GC_GameManager.goHeaderOff.SetActive(false);
                        // The phone notice appears again only once the countdown is released and
                        // the phone state is 10.
                        if (bCountDownKaijyo && iPhoneTalkState == 10) {
                            setPhoneNoticeEffect();

                            }
                Destroy(goBg);
                goBg = null;
                setObjBaseBg1();
                setObjOpteBg1();
                goBg.transform.FindChild("ToOsiire")
                .gameObject.GetComponent<UISprite>().enabled = true;
                goBg.transform.FindChild("ToOsiire")
                .gameObject.GetComponent<BoxCollider>().enabled = true;
                goBgOsiire.GetComponent<TweenAlpha>().enabled = true;
                GC_GameManager.C_FooterBtn.goParrent.SetActive(true);
                GC_GameManager.C_FooterBtn.goLeft.SetActive(true);
                GC_GameManager.C_FooterBtn.goRight.SetActive(true);
                GC_GameManager.goBgTitle.SetActive(true);
                GC_GameManager.goBgTitle.GetComponent<UISprite>().spriteName = 
                    "stage1";
                setFooterBtnParamOpt();
                bOsiireIn = false;
                if (bKaisouView) {
                    setEnCountDown();
                    }
                break;
            case "OutBg13" :
                AudioManager.instance._Stop(new string[]{"stage_BGM3"});
                AudioManager.instance._Play("stage_BGM1");
                Destroy(goBg);
                goBg = null;
                setObjBaseBg13();
                setObjOpteBg13();
                goBg.transform.FindChild("ToOsiire")
                .gameObject.GetComponent<UISprite>().enabled = true;
                goBg.transform.FindChild("ToOsiire")
                .gameObject.GetComponent<BoxCollider>().enabled = true;
                goBgOsiire.GetComponent<TweenAlpha>().enabled = true;
                GC_GameManager.goAllNotActive.SetActive(true);
                GC_GameManager.goBgTitle.SetActive(true);
                setFooterBtnParamOpt();
                bOsiireIn = false;
                        if (bKaisouView) {
                            setEnCountDown();
                            }
                break;
            case "OutBg14" :
                AudioManager.instance._Stop(new string[]{"stage_BGM3"});
                AudioManager.instance._Play("stage_BGM1");
                Destroy(goBg);
                goBg = null;
                setObjBaseBg14();
                setObjOpteBg14();
                goBg.transform.FindChild("ToOsiire")
                .gameObject.GetComponent<UISprite>().enabled = true;
                goBg.transform.FindChild("ToOsiire")
                .gameObject.GetComponent<BoxCollider>().enabled = true;
                goBgOsiire.GetComponent<TweenAlpha>().enabled = true;
                GC_GameManager.goBgTitle.SetActive(true);
                setFooterBtnParamOpt();
                bOsiireIn = false;
                        if (bKaisouView) {
                            setEnCountDown();
                            }
                break;
            case "OutBg16" :
                AudioManager.instance._Stop(new string[]{"stage_BGM3"});
                AudioManager.instance._Play("stage_BGM1");
                Destroy(goBg);
                goBg = null;
                setObjBaseBg16();
                setObjOpteBg16();
                goBg.transform.FindChild("ToOsiire")
                .gameObject.GetComponent<UISprite>().enabled = true;
                goBg.transform.FindChild("ToOsiire")
                .gameObject.GetComponent<BoxCollider>().enabled = true;
                goBgOsiire.GetComponent<TweenAlpha>().enabled = true;
                GC_GameManager.goBgTitle.SetActive(true);
                setFooterBtnParamOpt();
                bOsiireIn = false;
                        if (bKaisouView) {
                            setEnCountDown();
                            }
                break;
            // Unless the peephole scene is done and no countdown is running, Bg1 is rebuilt and
            // shown. In that one case talk 16 and a vibration play instead, and two still images
            // are shown on the current goBg.
            case "ribingu" :
                iNowBg = (int)EnumBgNumber.Bg01;
                if (!bScNozokianaFirstAction || bStartCountDown) {
                    Destroy(goBg);
                    goBg = null;
                    setBottomObj("Game/Bg/Bg01",ref goBg);
                    goBg.transform.FindChild("ToOsiire")
                    .gameObject.GetComponent<UISprite>().enabled = true;
                    goBg.transform.FindChild("ToOsiire")
                    .gameObject.GetComponent<BoxCollider>().enabled = true;
                    GC_GameManager.C_FooterBtn.goParrent.SetActive(true);
                    GC_GameManager.C_FooterBtn.goLeft.SetActive(true);
                    GC_GameManager.C_FooterBtn.goRight.SetActive(true);
                    GC_GameManager.goBgTitle.SetActive(true);
                    GC_GameManager.goBgTitle.GetComponent<UISprite>()
                    .spriteName = "stage1";
                    setFooterBtnParamOpt();
                } else if (bScNozokianaFirstAction && !bStartCountDown){
                    chkCursor();
                    ctrlTalk(16,true);
                    startVibe();
                    goBg.transform.FindChild("still_catcLegs")
                    .gameObject.SetActive(true);
                    goBg.transform.FindChild("still_hand")
                    .gameObject.SetActive(true);
                    }
                break;
            case "senmenjyo" :
                ctrlTalk(34,true);
                break;
            case "nikairouka" :
                ctrlTalk(14,true);
                break;
            // Clears goBg and moves to view 11.
            case "nikairouka_syosaimae" :
                Destroy(goBg);
                goBg = null;
                moveView(new string[]{"11"});
                break;
            }
        }
        
        /// <summary>
        /// First tap sets bg03_2, second tap sets bg03_3, third tap starts the scale and position
        /// tweens and sets the counter back to 0.
        /// </summary>
        void tapYuurei ()
        {
        if (iYuureiTapCounter == 0) {
            goYuurei.transform.FindChild("yuureibody").gameObject
            .GetComponent<UISprite>().spriteName = "bg03_2";
            iYuureiTapCounter++;
        }
        else if (iYuureiTapCounter == 1) {
            goYuurei.transform.FindChild("yuureibody").gameObject
            .GetComponent<UISprite>().spriteName = "bg03_3";
            iYuureiTapCounter++;
        }
        else if (iYuureiTapCounter == 2) {
            goYuurei.GetComponent<TweenScale>().enabled = true;
            goYuurei.GetComponent<TweenPosition>().enabled = true;
            iYuureiTapCounter = 0;
        }
            
        }
        #endregion
    #region アイテム使用
        
        /// <summary>
        /// アイテム5使用POPUP表示
        /// </summary>
        protected override void setItem5UsePopUp ()
        {
        if (GC_GameManager.bItemSelect) {
            chkOffSelectItemHide();
            GC_GameManager.bItemSelect = false;
            return;
            }
        setBottomObj("Game/PopUp/Item5UseQuestion",ref goItemUseQuestion);
        }
        
        /// <summary>
        /// Always clears the selection. The popup opens only on Bg06.
        /// </summary>
        protected void setItem10UsePopUp ()
        {
            chkOffSelectItemHide();
            GC_GameManager.bItemSelect = false;
            if (iNowBg == (int)EnumBgNumber.Bg06) { 
                setBottomObj("Game/PopUp/Item10UseQuestion",ref goItemUseQuestion);
                }
            }
            
            
        /// <summary>
        /// Like setItem5UsePopUp, but the popup opens only on Bg12.
        /// </summary>
        protected void setItem11UsePopUp ()
        {
            if (GC_GameManager.bItemSelect) {
                chkOffSelectItemHide();
                GC_GameManager.bItemSelect = false;
                return;
                }
            if (iNowBg == (int)EnumBgNumber.Bg12) { 
                setBottomObj("Game/PopUp/Item11UseQuestion",ref goItemUseQuestion);
                }
            }




        /// <summary>
        /// アイテム5使用
        /// </summary>
        public void setItem5UseAction ()
        {
            Destroy(goItemUseQuestion);
            goItemUseQuestion = null;
            destroyZmItem();
            Destroy(GameObject.Find("item5icon(Clone)"));
            StartCoroutine("scUseItem5");
            listItem.Remove("item5");
            }
            
        public void setItem10UseAction ()
        {
            Destroy(goItemUseQuestion);
            goItemUseQuestion = null;
            StartCoroutine("scUseItem10");        
            }
            
            /// <summary>
            /// Swaps item11 for item12: removes the popup, zoom, list entry and icon, gives item12,
            /// then rebuilds the box.
            /// </summary>
            public void setItem11UseAction ()
            {
            Destroy(goItemUseQuestion);
            goItemUseQuestion = null;
            destroyZmItem();
            listItem.Remove("item11");
            MyMethod.setDestroyTag("Item");
            Destroy(GameObject.Find("item11icon(Clone)"));
            ctrlGetItem(new string[]{"item12"});
            setFirstItemBox();
            }
            
        /// <summary>
        /// アイテム2使用No
        /// </summary>
        public void closeItem2UsePopUp ()
        {
            AudioManager.instance._Play("cancel");
            Destroy(goItemUseQuestion);
            goItemUseQuestion = null;
            strItemNameForUse = null;
            }
    #endregion
    /// <summary>
    /// Waits one second, removes goYuurei, turns the footer back on and starts talk 17.
    /// </summary>
    private IEnumerator scGoodBayYuurei ()
        {
            yield return new WaitForSeconds(1f);
            Destroy(goYuurei);
            goYuurei = null;
            GC_GameManager.C_FooterBtn.goParrent.SetActive(true);
            GC_GameManager.C_FooterBtn.goLeft.SetActive(true);
            GC_GameManager.C_FooterBtn.goRight.SetActive(true);
            ctrlTalk(17,true);
            }
            
        /// <summary>
        /// Turns on only the footer parent and its left arrow, then shows the stage title again.
        /// </summary>
        public void closeNozokianaPopUp ()
        {
            Destroy(goItemUseQuestion);
            goItemUseQuestion = null;
            GC_GameManager.C_FooterBtn.goParrent.SetActive(true);
            GC_GameManager.C_FooterBtn.goLeft.SetActive(true);
            GC_GameManager.goStgTitle.SetActive(true);
            }

    /// <summary>
    /// Stops all sound before playing stage_BGM3, so only the Osiire music plays. Bg02 is loaded
    /// under the Osiire layer. The header stays blocked while a countdown runs.
    /// </summary>
    public void setGoToOsiire ()
    {
        AudioManager.instance._ALLSoundStop();
        AudioManager.instance._Play("stage_BGM3");
        if (bStartEnCountDown || bStartCountDown) GC_GameManager.goHeaderOff.SetActive(true);
        bOsiireIn = true;
        ctrlFooterBtnShow(false);
        GC_GameManager.goBgTitle.SetActive(false);
        Destroy(goBg);
        goBg = null;
        setBottomObj("Game/Bg/Bg02",ref goBg);
        setObjBaseBgOsiire();
        // In the final phase, entering the Osiire goes straight to the true end and returns early,
        // so no countdown release or TV setup runs.
        if (bfinalTalk && !bGameOver) {
            bTrueEnd = true;
            bYuureiEnCountPause = true;
            StartCoroutine("scGoTrueEnd");
            return;
        }
        // A running timer countdown is released before an encounter countdown; only one of the two
        // is released per entry.
        if (bStartCountDown && !bCountDownKaijyo) {
        GC_GameManager.goMask.SetActive(true);
        setCountDownKaijyo();
            } 
        else if (bStartEnCountDown && !bYuureiEnCountKiajyo) {
            GC_GameManager.goMask.SetActive(true);
            setEnCountDownKaijyo();
            }
        // If the TV-off talk has not played, or the countdown was released, TVOn is turned off
        // completely: the bTvSuna flag, the TVSuna component and the sprite.
        if (!bTVStatus || bCountDownKaijyo) {
            GameObject.Find("TVOn").GetComponent<TVSuna>().bTvSuna = false;
            GameObject.Find("TVOn").GetComponent<TVSuna>().enabled = false;
            GameObject.Find("TVOn").GetComponent<UISprite>().enabled = false;
            }
        else {
            if (bOnePeaceTvIn) {
                setTvOnOff(true);
                GameObject.Find("onnnanoko").GetComponent<UISprite>().enabled = true;
                }
             if (bCountDownKaijyo) {
            GameObject.Find("TVOn").GetComponent<TVSuna>().bTvSuna = false;
            GameObject.Find("TVOn").GetComponent<TVSuna>().enabled = false;
            GameObject.Find("TVOn").GetComponent<UISprite>().enabled = false;
                }
                
            }

    }
    
    /// <summary>
    /// Same entry for the Bg12 room. Here the countdown is released inline and scYuureiMove runs
    /// instead of scKaijyoTalk. backjisitu is hidden so the room cannot be left through it while
    /// inside.
    /// </summary>
    public void setGoToOsiire13 ()
    {
        AudioManager.instance._ALLSoundStop();
        AudioManager.instance._Play("stage_BGM3");
        if (bStartEnCountDown || bStartCountDown) GC_GameManager.goHeaderOff.SetActive(true);
        bOsiireIn = true;
        ctrlFooterBtnShow(false);
        GC_GameManager.goBgTitle.SetActive(false);
        Destroy(goBg);
        goBg = null;
        setBottomObj("Game/Bg/Bg12",ref goBg);
        setObjBaseBgOsiire13();
        goBg.transform.FindChild("backjisitu").gameObject.SetActive(false);
        if (bStartCountDown && !bCountDownKaijyo) {
        GC_GameManager.goMask.SetActive(true);
        bCountDownKaijyo = true;
        bStartCountDown = false;
        StartCoroutine("scYuureiMove");
        } 
        else if (bStartEnCountDown && !bYuureiEnCountKiajyo) {
            GC_GameManager.goMask.SetActive(true);
            setEnCountDownKaijyo();
            }
    }
    
    /// <summary>
    /// Same entry for the Bg14 room, with backryousin hidden.
    /// </summary>
    public void setGoToOsiire14 ()
    {
        AudioManager.instance._ALLSoundStop();
        AudioManager.instance._Play("stage_BGM3");
        if (bStartEnCountDown || bStartCountDown) GC_GameManager.goHeaderOff.SetActive(true);
        bOsiireIn = true;
        ctrlFooterBtnShow(false);
        GC_GameManager.goBgTitle.SetActive(false);
        Destroy(goBg);
        goBg = null;
        setBottomObj("Game/Bg/Bg14",ref goBg);
        setObjBaseBgOsiire14();
        goBg.transform.FindChild("backryousin").gameObject.SetActive(false);
        if (bStartCountDown && !bCountDownKaijyo) {
        GC_GameManager.goMask.SetActive(true);
        setCountDownKaijyo();
        } 
        else if (bStartEnCountDown && !bYuureiEnCountKiajyo) {
            GC_GameManager.goMask.SetActive(true);
            setEnCountDownKaijyo();
            }
    }
    
    /// <summary>
    /// Same entry for the Bg15 room, with ToNikairouka hidden. Unlike the other three entries, this
    /// one does not change the music.
    /// </summary>
    public void setGoToOsiire16 ()
    {
        if (bStartEnCountDown || bStartCountDown) GC_GameManager.goHeaderOff.SetActive(true);
        bOsiireIn = true;
        ctrlFooterBtnShow(false);
        GC_GameManager.goBgTitle.SetActive(false);
        Destroy(goBg);
        goBg = null;
        setBottomObj("Game/Bg/Bg15",ref goBg);
        setObjBaseBgOsiire16();
        goBg.transform.FindChild("ToNikairouka").gameObject.SetActive(false);
        if (bStartCountDown && !bCountDownKaijyo) {
        GC_GameManager.goMask.SetActive(true);
        setCountDownKaijyo();
        } 
        else if (bStartEnCountDown && !bYuureiEnCountKiajyo) {
            GC_GameManager.goMask.SetActive(true);
            setEnCountDownKaijyo();
            }
    }

        /// <summary>
        /// 移動後の処理
        /// </summary>
        protected override void moveViewEndOption (int iBgNo)
        {
        iYuureiTapCounter = 0;
       }
        #region COROUTINE
        
        /// <summary>
        /// ステージ開始演出用コルーチン
        /// </summary>
        private IEnumerator scStgStart (float fTime)
        {
            yield return new WaitForSeconds(fTime);
            ctrlTalk(1,true);
            }
            
        /// <summary>
        /// Blocks input for about two seconds. The penlight is loaded into goPenlight after the
        /// first second, and talk 37 starts when input is unblocked.
        /// </summary>
        private IEnumerator scUseItem5 ()
            {
            setAllNotActive(true);
            chkCursor();
            yield return new WaitForSeconds(1f);
            setBottomObj("Game/Bg/penlight",ref goPenlight);
            yield return new WaitForSeconds(1f);
            setAllNotActive(false);
            ctrlTalk(37,true);
            }
            
        /// <summary>
        /// Plays talk 42 after 0.1 seconds, then takes item10 out of the list and the box.
        /// </summary>
        private IEnumerator scUseItem10 ()
        {
            yield return new WaitForSeconds(.1f);
            ctrlTalk(42,true);
            listItem.Remove("item10");
            Destroy(GameObject.Find("item10icon(Clone)"));
            MyMethod.setDestroyTag("Item");
            setFirstItemBox();
            }
        #endregion
                                
        #region OTHER
        /// <summary>
        /// SpecialUI:のぞき穴タップ時の処理
        /// </summary>
        public void setNozokiana ()
        {
        if (!bScNozokianaFirstAction) {
            ctrlFooterBtnShow(false);
            setBottomObj("Game/PopUp/nozokianaQuestion",ref goItemUseQuestion);
        }
        else StartCoroutine("scJyuuketuEnd");
        
        }
        
        /// <summary>
        /// SpecialUI:のぞき穴タップ時の処理
        /// </summary>
        public void setNozokianaZoom ()
        {
            setAllNotActive(true);
            goBg.transform.FindChild("nozokianaZoom").gameObject
                .SetActive(true);
            goBg.transform.FindChild("nozokianaZoomFrame").gameObject
                .SetActive(true);
            Destroy(goItemUseQuestion);
            goItemUseQuestion = null;
            StartCoroutine("scNozokianaAction");
        
        }
        
        /// <summary>
        /// Turns off the blood collider before starting the fade, so it cannot be tapped again
        /// during the fade.
        /// </summary>
        public void setBloodClean ()
        {
            Destroy(goItemUseQuestion);
            goItemUseQuestion = null;
            goBg.transform.FindChild("blood")
            .gameObject.GetComponent<BoxCollider>().enabled = false;
            goBg.transform.FindChild("blood")
            .gameObject.GetComponent<TweenAlpha>().enabled = true;
            }
        
        /// <summary>
        /// After one second it loads yuureiZm into goYuurei. After another second it hides the
        /// zoom, plays talk 35, unblocks input and sets the first-time flag.
        /// </summary>
        private IEnumerator scNozokianaAction ()
        {
            yield return new WaitForSeconds(1f);
            setBottomObj("Game/Bg/yuureiZm",ref goYuurei);
            yield return new WaitForSeconds(1f);
            goBg.transform.FindChild("nozokianaZoom").gameObject
                .SetActive(false);
            goBg.transform.FindChild("nozokianaZoomFrame").gameObject
                .SetActive(false);
            ctrlTalk(35,true);
            setAllNotActive(false);
            bScNozokianaFirstAction = true;
            }
            
        /// <summary>
        /// Blocks the header, stops both encounter sounds and moves from counting to released.
        /// After two seconds scKaijyoTalk plays talk 18.
        /// </summary>
        public void setCountDownKaijyo ()
        {
            GC_GameManager.goHeaderOff.SetActive(true);        
            AudioManager.instance._Stop(new string[]{"encount_1"});
            AudioManager.instance._Stop(new string[]{"encount_2"});
            bCountDownKaijyo = true;
            bStartCountDown = false;
            StartCoroutine("scKaijyoTalk");
            }
            
        /// <summary>
        /// Same as setCountDownKaijyo for the encounter countdown, but ends in scEnKaijyoTalk.
        /// </summary>
        public void setEnCountDownKaijyo ()
        {
            GC_GameManager.goHeaderOff.SetActive(true);        
            AudioManager.instance._Stop(new string[]{"encount_1"});
            AudioManager.instance._Stop(new string[]{"encount_2"});
            bYuureiEnCountKiajyo = true;
            bStartEnCountDown = false;
            StartCoroutine("scEnKaijyoTalk");
            }
            
            private IEnumerator scKaijyoTalk ()
            {
                yield return new WaitForSeconds(2f);
                chkCursor();
                ctrlTalk(18,true);
                }
                
            /// <summary>
            /// The Osiire layer shakes from second 2 to second 4 with door_rattle. white_shadow
            /// then plays and the ghost slides in. yuurei3 is loaded only after bKaisouView;
            /// otherwise the goYuurei already held is used. Talk 52 follows two seconds later.
            /// </summary>
            private IEnumerator scEnKaijyoTalk ()
            {
            twpTmp = goBgOsiire.GetComponent<TweenPosition>();
                yield return new WaitForSeconds(2f);
        
            twpTmp.enabled = true;
            AudioManager.instance._Play("door_rattle");
                
            yield return new WaitForSeconds(2f);
            AudioManager.instance._Play("white_shadow");
            twpTmp.enabled = false;
            

            if (bKaisouView) {
                setBottomObj("Game/Bg/yuurei3",ref goYuurei);
                }
            goYuurei.GetComponent<TweenPosition>().enabled = true;
            yield return new WaitForSeconds(2f);
            chkCursor();
            ctrlTalk(52,true);
            tmpNull();    
            }
            
            
        /// <summary>
        /// Shows the hidden-item panel once for item 25, using bkakusiItemShow, then removes any
        /// open zoom.
        /// </summary>
        protected override void destroyZmItemOpt ()
        {
            if (bKakusiItem25 && !bkakusiItemShow) {
                setTopObj("Common/kakusiItemPanel",ref goKakusiItemPanel);
                goKakusiItemPanel.GetComponent<TweenAlpha>().enabled = true;
                goKakusiItemPanel.transform.FindChild("kakusiItemName")
                    .GetComponent<UISprite>().spriteName = "kakushi_line_text6";
                bkakusiItemShow = true;
                }
            if (goZmBg != null) {
                Destroy(goZmBg);
                goZmBg = null;
                }
            }

        
        /// <summary>
        /// スナップ画像手に入れる時
        /// </summary>
        private void setSnapGet ()
        {
            destroyZmItem();
            ctrlGetItem(new string[]{"item13"});
            }
            
        public void setTakeTellPhonePopUp ()
        {
            setBottomObj("Game/PopUp/CallTellPhoneQuestion",ref goItemUseQuestion);
        }
        
        /// <summary>
        /// Closes the call question, plays talk 58 and shows the still image in goZmBg over the
        /// gray screen.
        /// </summary>
        public void setTakeTellPhone ()
        {
            Destroy(goItemUseQuestion);
            goItemUseQuestion = null;
            ctrlTalk(58,true);
            setBottomObj("Game/Bg/BgTakeTellPhoneStill",ref goZmBg);
            GC_GameManager.goGrayScreen.SetActive(true);
            }
            
        /// <summary>
        /// Declining the call closes the question and plays talk 48.
        /// </summary>
        public void setTalkTellPhoneNo ()
        {
            Destroy(goItemUseQuestion);
            goItemUseQuestion = null;
            ctrlTalk(48,true);
            }

        /// <summary>
        /// ダイヤルロック開錠のチェック
        /// </summary>
        public void setDaiyaru (string[] strArrArgs)
        {
            switch (strArrArgs[0].ToString()) {
                case "4" :
                    iDaiyaruCounterFour += 1;
                    if (iDaiyaruCounterFour == 10) {
                            iDaiyaruCounterFour = 0;
                        }
                    goZmBg.transform.FindChild("four").GetComponent<UISprite>()
                        .spriteName = "number" + iDaiyaruCounterFour.ToString();
                    bDaiyaruFour = true;
                    break;
                case "3" :
                    iDaiyaruCounterThree += 1;
                    if (iDaiyaruCounterThree == 10) {
                            iDaiyaruCounterThree = 0;
                        }
                    goZmBg.transform.FindChild("three").GetComponent<UISprite>()
                        .spriteName = "number" + iDaiyaruCounterThree.ToString();
                    bDaiyaruThree = true;
                    break;
                case "2" :
                    iDaiyaruCounterTwo += 1;
                    if (iDaiyaruCounterTwo == 10) {
                            iDaiyaruCounterTwo = 0;
                        }
                    goZmBg.transform.FindChild("two").GetComponent<UISprite>()
                        .spriteName = "number" + iDaiyaruCounterTwo.ToString();
                    bDaiyaruTwo = true;
                    break;
                case "1" :
                    iDaiyaruCounterOne += 1;
                    if (iDaiyaruCounterOne == 10) {
                            iDaiyaruCounterOne = 0;
                        }
                    goZmBg.transform.FindChild("one").GetComponent<UISprite>()
                            .spriteName = "number" + iDaiyaruCounterOne.ToString();
                    bDaiyaruOne = true;
                    break;
                }
            if (!bDaiyaruFour || !bDaiyaruThree || !bDaiyaruTwo || !bDaiyaruOne ) return;
            if (iDaiyaruCounterOne == 5
                && iDaiyaruCounterTwo == 1
                &&iDaiyaruCounterThree == 3
                && iDaiyaruCounterFour == 2) {
                // On success, item17 is used up and item18 is given, and the zoom and gray screen
                // close.
                Destroy(goZmBg);
                goZmBg = null;
                listItem.Remove("item17");
                Destroy(GameObject.Find("item17icon(Clone)"));
                GC_GameManager.bItemSelect = false;
                ctrlGetItem(new string[]{"item18"});
                GC_GameManager.goGrayScreen.SetActive(false);
                }
            }
            
        /// <summary>
        /// ダイヤルロックを閉じる
        /// </summary>
        public void closeDaiyaru ()
        {
            AudioManager.instance._Play("cancel");
            Destroy(goZmBg);
            goZmBg = null;
            GC_GameManager.goGrayScreen.SetActive(false);
            }
            
        /// <summary>
        /// Removes the zoom and the houtyou object itself, then plays talk 31.
        /// </summary>
        public void closeHoutyouEvent ()
        {
            Destroy(goZmBg);
            goZmBg = null;
            GC_GameManager.goGrayScreen.SetActive(false);
            goBg.transform.FindChild("houtyou").gameObject.SetActive(false);
            ctrlTalk(31,true);
            }
            
            /// <summary>
            /// After one second, sets all digits to 0, swaps in a new dial-open zoom, starts talk 4
            /// and unblocks input.
            /// </summary>
            private IEnumerator scDaiyaruLockOpen ()
            {
            yield return new WaitForSeconds(1f);
            iDaiyaruCounterFour = 0;
            iDaiyaruCounterThree = 0;
            iDaiyaruCounterTwo = 0;
            iDaiyaruCounterOne = 0;
            Destroy(goZmBg);
            goZmBg = null;
            setBottomObj("Game/ZmBg/bgzoom_daiyaruOpen",ref goZmBg);
            ctrlTalk(4,true);    
            GC_GameManager.goAllNotActive.SetActive(false);
            }
            
        /// <summary>
        /// カレンダー捲るアクション
        /// </summary>
        public void setKarendaAction ()
        {
            AudioManager.instance._Play("calendar");
            iKarendaCounter += 1;
            if (iKarendaCounter == 5) {
                iKarendaCounter = 1;
                Destroy(goZmBg);
                goZmBg = null;
                GC_GameManager.goGrayScreen.SetActive(false);
                return;
                }
            goZmBg.GetComponent<UISprite>().spriteName = 
                "bgzoom_14_1_" + iKarendaCounter.ToString();
            }
            
            
            
            /// <summary>
            /// Timeline: input blocked at 0 seconds, the Osiire layer shakes from 2 to 4 seconds,
            /// white_shadow plays and yuurei3 slides in at 6 seconds, and at 8 seconds input is
            /// unblocked and talk 15 starts.
            /// </summary>
            private IEnumerator scYuureiMove ()
            {
                GC_GameManager.goAllNotActive.SetActive(true);
                twpTmp = goBgOsiire.GetComponent<TweenPosition>();
                yield return new WaitForSeconds(2f);
                twpTmp.enabled = true;
                AudioManager.instance._Play("door_rattle");
                yield return new WaitForSeconds(2f);
                twpTmp.enabled = false;
                yield return new WaitForSeconds(2f);
                AudioManager.instance._Play("white_shadow");

                setBottomObj("Game/Bg/yuurei3",ref goYuurei);
                goYuurei.GetComponent<TweenPosition>().enabled = true;
                yield return new WaitForSeconds(2f);
                GC_GameManager.goAllNotActive.SetActive(false);
                ctrlTalk(15,true);
            }
            
            
            /// <summary>
            /// Only counts while item32 is the selected use item. The first tap adds no "_" because
            /// the string is still null; later taps add one. Example: 12 then 4 gives "12" and then
            /// "12_4". Tapping a candle again adds it again.
            /// </summary>
            public void setRousokuFire(string[] strArrArgs)
            {
                if (strItemNameForUse != "item32") return;
                if (strRousokuFire != null) strRousokuFire += "_";
                switch (strArrArgs[0].ToString()) {
                    case "1" :
                        strRousokuFire += "1";
                        setFire("1");
                        break;
                    case "2" :
                        strRousokuFire += "2";
                        setFire("2");
                        break;
                    case "3" :
                        strRousokuFire += "3";
                        setFire("3");
                        break;
                    case "4" :
                        strRousokuFire += "4";
                        setFire("4");
                        break;
                    case "5" :
                        strRousokuFire += "5";
                        setFire("5");
                        break;
                    case "6" :
                        strRousokuFire += "6";
                        setFire("6");
                        break;
                    case "7" :
                        strRousokuFire += "7";
                        setFire("7");
                        break;
                    case "8" :
                        strRousokuFire += "8";
                        setFire("8");
                        break;
                    case "9" :
                        strRousokuFire += "9";
                        setFire("9");
                        break;
                    case "10" :
                        strRousokuFire += "10";
                        setFire("10");
                        break;
                    case "11" :
                        strRousokuFire += "11";
                        setFire("11");
                        break;
                    case "12" :
                        strRousokuFire += "12";
                        setFire("12");
                        break;
                    }
                chkRousokuFire(strRousokuFire);
           }
                        
            /// <summary>
            /// Needs exactly the sequence 12, 4, 2, 10, 9, 5, 7. Any other tap makes the string
            /// stop matching until closeRousoku sets it to null.
            /// </summary>
            void chkRousokuFire(string strRousokuNum)
            {
                        if (strRousokuNum == "12_4_2_10_9_5_7") {
                            StartCoroutine("scRousokuFireClear");
                        }
            }

            
            /// <summary>
            /// Switches the candle's sprite to the lit image in the uiaRousokuFire atlas.
            /// </summary>
            void setFire (string strNum)
            {
                goZmBg.transform.FindChild("Num" + strNum).gameObject.GetComponent<UISprite>().atlas = GC_GameManager.uiaRousokuFire;
                goZmBg.transform.FindChild("Num" + strNum).gameObject.GetComponent<UISprite>().spriteName = "bgzoom_15_1_1";
            }
          
            /// <summary>
            /// 蝋燭画面を閉じる
            /// </summary>
            public void closeRousoku ()
            {
                strRousokuFire = null;
                Destroy(goZmBg);
                goZmBg = null;
                GC_GameManager.goGrayScreen.SetActive(false);
            }

        public void setKaisouScene ()
        {
        }
            
        /// <summary>
        /// The view is swapped 1.8 seconds into the fade. Music changes to kaisou, the zoom and
        /// goBg are removed, item37 is taken out, and the Kaisou view is built. After another 1.8
        /// seconds the talk label is moved and allowed six lines at depth 104, above the tap sprite
        /// at 103, before talk 73 starts.
        /// </summary>
        private IEnumerator scKaisouScene ()
        {
            setBottomObj("Common/BlackFadeInOut2");
            yield return new WaitForSeconds(1.8f);
            AudioManager.instance._ALLSoundStop();
            AudioManager.instance._Play("kaisou");
            GC_GameManager.goGrayScreen.SetActive(false);
            Destroy(goZmBg);
            goZmBg = null;
            Destroy(goBg);
            goBg = null;
            Destroy(GameObject.Find("item37icon(Clone)"));
            listItem.Remove("item37");
            setObjBaseBgKaisou();
            setObjOpteBgKaisou();
            yield return new WaitForSeconds(1.8f);
            GC_GameManager.C_TalkObj.goParrent.SetActive(true);
            GC_GameManager.C_TalkObj.goFullLabel.transform.localPosition = 
                new Vector3(-268.4f,
                -165.64f,0); 
            GC_GameManager.C_TalkObj.goFullLabel.GetComponent<UILabel>().depth 
                = 104;
            GC_GameManager.C_TalkObj.goTap.GetComponent<UISprite>().depth 
                = 103;
            GC_GameManager.C_TalkObj.goFullLabel.GetComponent<UILabel>()
                .maxLineCount = 6;
            bKaisouView = true;
            ctrlTalk(73,true);
        }
        
        /// <summary>
        /// Reverses scKaisouScene: swaps the music back, rebuilds Bg12 and shows goTopObj. It then
        /// puts the label back at three lines with depths 102 and 101, plays talk 6 and clears any
        /// item selection.
        /// </summary>
        private IEnumerator scKaisouSceneReturn ()
        {
            setBottomObj("Common/BlackFadeInOut2");
            yield return new WaitForSeconds(1.8f);
            AudioManager.instance._Stop(new string[]{"kaisou"});
            AudioManager.instance._Play("stage_BGM1");
            Destroy(goBg);
            goBg = null;
            setObjBaseBg12();
            setObjOpteBg12();
            GC_GameManager.goTopObj.SetActive(true);
            yield return new WaitForSeconds(1.8f);
            GC_GameManager.C_TalkObj.goFullLabel.transform.localPosition = 
                new Vector3(-261f,
                -291f,0);
            GC_GameManager.C_TalkObj.goFullLabel.GetComponent<UILabel>().depth 
                = 102;
            GC_GameManager.C_TalkObj.goTap.GetComponent<UISprite>().depth 
                = 101;
            GC_GameManager.C_TalkObj.goFullLabel.GetComponent<UILabel>()
                .maxLineCount = 3;
            GC_GameManager.C_TalkObj.goParrent.SetActive(false);
            ctrlTalk(6,true);
            GC_GameManager.bItemSelectMode = false;
            GC_GameManager.bItemSelect = false;
            }
            
            /// <summary>
            /// Ignored while the typing animation is running. Page 82 changes the kaisou1 sprite,
            /// and page 12 adds item31. List.Add does not check whether item31 is already held.
            /// </summary>
            protected override void setNextTalkOpt(string[] strArrArgs)
            {
            if (ttTypingText.bAnimeStatus) return;
            if (strArrArgs[0].ToString() == "82") {
                goBg.transform.FindChild("kaisou1").gameObject
                    .GetComponent<UISprite>().spriteName = "kaiso2";
                }
            else if (strArrArgs[0].ToString() == "12") {
                listItem.Add("item31");
                setFirstItemBox();
            }
                
            }
            
    /// <summary>
    /// Plays stair_2, waits 1.8 seconds while the fade started by the kaidan case runs, then clears
    /// goBg and moves to view 9.
    /// </summary>
    private IEnumerator scKaidan ()
    {
        AudioManager.instance._Play("stair_2");
        yield return new WaitForSeconds(1.8f);
        Destroy(goBg);
        goBg = null;
        moveView(new string[]{"9"});
    }
    #endregion
}
