/*
 * Runs one stage of a Unity scene by overriding the hooks of StgBase: per-background build and
 * option methods, a tap dispatcher keyed by collider name, talk-end and SNS callbacks, and
 * camera-move handlers. StartStg builds the opening view with Bg02 under the BgOsiire layer and
 * registers the stage audio. It then reads the CSV placement and schedules the first talk five
 * seconds later. Progress lives in the private flags and counters below plus the inherited
 * listItem inventory, so a flag set by one handler changes what later taps and background rebuilds
 * show. Views are swapped by destroying goBg and calling setBottomObj or moveView. Zoom views live
 * in goZmBg and popups in goItemUseQuestion, each nulled right after Destroy. The flow ends in
 * scGoToResult, which saves clear progress to PlayerPrefs and loads the Result scene through the
 * Load scene.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using MyLib;
using static MyLib.MyDT;

/// <summary>
/// Each override below fills a hook declared in StgBase; the public methods carry no override and
/// are reached by name, for example from buttons or popups in the loaded prefabs.
/// </summary>
public class Stg4 : StgBase
{
	//ステージ固有の変数
	private int iKarendaCounter = 1;
	/// <summary>
	/// Holds the BgOsiire layer that sits over goBg; setObjBaseBgOsiire13 and setObjBaseBgOsiire14
	/// replace it with the BgOsiire2 and BgOsiire3 prefabs.
	/// </summary>
	private GameObject goBgOsiire;
	private GameObject goYuurei;
	private int iOsiireTouchCouter;
	private TweenPosition twpPhoneTalk;
	/// <summary>
	/// Counts taps on goYuurei from 0 to 2; tapYuurei advances it and moveViewEndOption puts it
	/// back to 0 on every view change.
	/// </summary>
	private int iYuureiTapCounter;
	/// <summary>
	/// Makes the SNS with finish number 8 play talk 2 only the first time it closes.
	/// </summary>
	private bool bFirstSNSFinished = false;
	/// <summary>
	/// Shared slot for whichever question popup is open; every confirm or close handler destroys it
	/// and sets it to null.
	/// </summary>
	private GameObject goItemUseQuestion;
	/// <summary>
	/// Set once item15 has wiped the photo; it keeps the hankati child hidden in the open syuunou
	/// zoom even after item15 has left listItem.
	/// </summary>
	private bool bUseItem15 = false;
	private bool bAkaiitoTalk = false;
	/// <summary>
	/// Set by setBloodClean; setObjOpteBg4 and setObjOpteBg7 read it when those views are rebuilt.
	/// </summary>
	private bool bBloodClean = false;
	private bool bScTVOFFTalk = false;
	/// <summary>
	/// Set by scTVOFFTalk; while false, setGoToOsiire hides the TVOn object and returns early.
	/// </summary>
	private bool bTVStatus = false;
	private bool bUseItem2ToYuurei = false;
	private GameObject goPenlight;
	private bool bItem6Gousei = false;
	private bool bItem9Gousei = false;
	/// <summary>
	/// Set on the first osiire opening while onnnanoko is visible; setGoToOsiire then turns the TV
	/// on and shows onnnanoko again.
	/// </summary>
	private bool bOnePeaceTvIn = false;
	/// <summary>
	/// Set at the end of scNozokianaAction; from then on setNozokiana starts scJyuuketuEnd instead
	/// of the question popup, and the ribingu camera tap takes its second branch.
	/// </summary>
	private bool bScNozokianaFirstAction = false;
	/// <summary>
	/// Set by the first item14 use on the ryousinsinnsitu door and never cleared in this class, so
	/// later taps on that door go straight to Bg14.
	/// </summary>
	private bool bUseKeyToRyousinSinsitu = false;
	/// <summary>
	/// The four dial digits run 0 to 9; setDaiyaru steps them and closeDaiyaru and
	/// scDaiyaruLockOpen set all four back to 0.
	/// </summary>
	private int iDaiyaruCounterFour;
	private int iDaiyaruCounterThree;
	private int iDaiyaruCounterTwo;
	private int iDaiyaruCounterOne;
	private bool bDaiyaruFour = false;
	/// <summary>
	/// bDaiyaruThree, bDaiyaruTwo and bDaiyaruOne are set on the first tap of their dial and never
	/// cleared, so the combination is tested only once each of those three dials has been turned.
	/// </summary>
	private bool bDaiyaruThree = false;
	private bool bDaiyaruTwo = false;
	private bool bDaiyaruOne = false;
	/// <summary>
	/// Set when the lock opens; from then on the syuunou tap shows the open zoom instead of the
	/// dial.
	/// </summary>
	private bool bDaiyaruLockOpen = false;
	/// <summary>
	/// Set when talk 7 ends; bgzoom_syasintate accepts item16 only while this is true.
	/// </summary>
	private bool bOrugoruSing;
	/// <summary>
	/// bPicHintTalk and bStartCounDownTalk make the two item16 talks in setObjOpteBg12 play at most
	/// once each.
	/// </summary>
	private bool bPicHintTalk;
	private bool bStartCounDownTalk;

	//メソッド

	/// <summary>
	/// 生成時の処理
	/// </summary>
	override protected void AwakeStg ()
	{
	}

	/// <summary>
	/// 初期化処理
	/// </summary>
	override protected void StartStg ()
	{
		//ステージ固有の初期化
		iNowBg = (int)EnumBgNumber.Bg01;
		// While this stays 7, setOsiireOpen and setOsiire2Open only play talk 28 and return. Their
		// exit-placing step, which needs a value above 3, is therefore never reached at 7.
		iPhoneTalkState = 7;
		// Rebuilds the item box from listItem; the handlers that remove an item from listItem call
		// it again afterwards.
		setFirstItemBox();
		
		//基準背景の設定
		setBottomObj ( "Game/Bg/Bg02", ref goBg );

		//TV砂の破棄
		GameObject.Find("TVOn").GetComponent<TVSuna>().bTvSuna = false;
		// The bTvSuna flag, the component and the sprite are all switched off, so the TV shows
		// nothing until setTvOnOff turns it on.
		GameObject.Find("TVOn").GetComponent<TVSuna>().enabled = false;
		GameObject.Find("TVOn").GetComponent<UISprite>().enabled = false;

		//押入れ内部背景
		setObjBaseBgOsiire();

		//初期化の画面は押入れモード
		bOsiireIn = true;

		//本日のタイトルを変更
		GC_GameManager.goStgTitle.GetComponent<UISprite>().spriteName = "stage_title4";

		// goHeaderOff and goMask are switched on before the opening talk starts.
		GC_GameManager.goHeaderOff.SetActive(true);
		GC_GameManager.goMask.SetActive(true);

		//CSV読み込んで配置
		setCsvData();

		// Unity looks the coroutine up by name and passes 5f as its single argument, so renaming
		// scStgStart or changing its parameter breaks this call without a compile error.
		StartCoroutine ( "scStgStart", 5f );

		//音源を登録
		AudioManager.instance._SetData("stage_BGM1", enumSoundType.BGM, false, 0.5f, true);
		// Each clip is registered before it can be played; stage_BGM3 must be registered before
		// the _Play call at the end of this method.
		AudioManager.instance._SetData("stage_BGM3", enumSoundType.BGM, false, 0.3f, true);
		AudioManager.instance._SetData("tapwater", enumSoundType.SE, false, 0.30f, false);
		AudioManager.instance._SetData("bed_open", enumSoundType.SE, false, 0.30f, false);
		AudioManager.instance._SetData("calendar", enumSoundType.SE, false, 0.30f, false);
		AudioManager.instance._SetData("wipe_photo", enumSoundType.SE, false, 0.30f, false);
		AudioManager.instance._SetData("musicbox_BGM", enumSoundType.SE, false, 0.30f, false);
		AudioManager.instance._SetData("door_close", enumSoundType.SE, false, 0.30f, false);
		AudioManager.instance._SetData("door_key", enumSoundType.SE, false, 0.30f, false);
		AudioManager.instance._SetData("cipher_tap", enumSoundType.SE, false, 0.30f, false);
		AudioManager.instance._SetData("cipher_release", enumSoundType.SE, false, 0.30f, false);
		AudioManager.instance._SetData("stage_BGM2", enumSoundType.BGM, false, 0.5f, true);
		// stage_BGM3 plays while the osiire view is up; the Out camera taps stop it and start
		// stage_BGM1.
		AudioManager.instance._Play("stage_BGM3");
		
	}

	/// <summary>
	/// Bg01の背景設定
	/// </summary>
	override protected void setObjBaseBg1 ()
	{
		// Each setObjBaseBgN loads its Bg prefab into goBg and shows the matching stage title
		// sprite on goBgTitle.
		setBottomObj ( "Game/Bg/Bg01", ref goBg );

		GC_GameManager.goBgTitle.SetActive(true);
		GC_GameManager.goBgTitle.GetComponent<UISprite>().spriteName = "stage1";

	}

	/// <summary>
	/// Bg01のオプション設定
	/// </summary>
	override protected void setObjOpteBg1 ()
	{
		// ToOsiire is drawn and tappable only in Bg01 and in the views rebuilt by the Out camera
		// taps.
		goBg.transform.FindChild("ToOsiire").gameObject.GetComponent<UISprite>().enabled = true;
		goBg.transform.FindChild("ToOsiire").gameObject.GetComponent<BoxCollider>().enabled = true;
		// All footer buttons are hidden first, then the parent and both arrows are switched back
		// on.
		ctrlFooterBtnShow(false);
		GC_GameManager.C_FooterBtn.goParrent.SetActive(true);
		GC_GameManager.C_FooterBtn.goRight.SetActive(true);
		GC_GameManager.C_FooterBtn.goLeft.SetActive(true);

	}

	/// <summary>
	/// 押入れの初期化設定
	/// </summary>
	private void setObjBaseBgOsiire()
	{
		// Called at start and from setGoToOsiire, each time after goBg has been rebuilt.
		setBottomObj ( "Game/Bg/BgOsiire", ref goBgOsiire );
	}

	/// <summary>
	/// 押入れ2の初期化配置
	/// </summary>
	private void setObjBaseBgOsiire13()
	{
		// This touches children of goBg, so goBg must already hold Bg12; setGoToOsiire13 loads
		// Bg12 right before calling this.
		setBottomObj ( "Game/Bg/BgOsiire2", ref goBgOsiire );
		goBg.transform.FindChild("orugoruunder").gameObject.SetActive(true);
		goBg.transform.FindChild("syasintate").gameObject.SetActive(true);
	}
	
	/// <summary>
	/// 押入れ3の初期化配置
	/// </summary>
	private void setObjBaseBgOsiire14()
	{
		setBottomObj ( "Game/Bg/BgOsiire3", ref goBgOsiire );
		// Needs Bg14 already in goBg, which setGoToOsiire14 loads first.
		goBg.transform.FindChild("ryousinPic").gameObject.SetActive(true);
	}
	
	/// <summary>
	/// Bg02の背景設定
	/// </summary>
	override protected void setObjBaseBg2 ()
	{
		setBottomObj ( "Game/Bg/Bg02", ref goBg );
		
		GC_GameManager.goBgTitle.SetActive(true);
		GC_GameManager.goBgTitle.GetComponent<UISprite>().spriteName = "stage2";
	}

	/// <summary>
	/// Bg02のオプション設定
	/// </summary>
	override protected void setObjOpteBg2 ()
	{
		// The TV starts off each time Bg02 is built through this path.
		setTvOnOff(false);
		GC_GameManager.C_FooterBtn.goParrent.SetActive(true);
		GC_GameManager.C_FooterBtn.goLeft.SetActive(true);
		GC_GameManager.C_FooterBtn.goRight.SetActive(true);
	
	}

	/// <summary>
	/// Bg03の背景設定
	/// </summary>
	override protected void setObjBaseBg3 ()
	{
		setBottomObj ( "Game/Bg/Bg03", ref goBg );
		
		GC_GameManager.goBgTitle.SetActive(true);
		GC_GameManager.goBgTitle.GetComponent<UISprite>().spriteName = "stage3";
	}

	/// <summary>
	/// Bg03のオプション設定
	/// </summary>
	override protected void setObjOpteBg3 ()
	{
		// The link to Bg04 is switched on only in Bg03.
		goBg.transform.FindChild("ToBg04").gameObject.SetActive(true);
		ctrlFooterBtnShow(false);
		GC_GameManager.C_FooterBtn.goParrent.SetActive(true);
		GC_GameManager.C_FooterBtn.goRight.SetActive(true);
		GC_GameManager.C_FooterBtn.goLeft.SetActive(true);

	}

	/// <summary>
	/// Bg04の背景設定
	/// </summary>
	override protected void setObjBaseBg4 ()
	{
		setBottomObj ( "Game/Bg/Bg04", ref goBg );
		
		GC_GameManager.goBgTitle.SetActive(true);
		GC_GameManager.goBgTitle.GetComponent<UISprite>().spriteName = "stage4";
	}

	/// <summary>
	/// Bg04のオプション設定
	/// </summary>
	override protected void setObjOpteBg4 ()
	{
		// The water child is always hidden here. suna is shown only after the blood is cleaned and
		// while bKakusiItem23 is still false.
		goBg.transform.FindChild("water").gameObject.SetActive(false);
		if(bBloodClean && !bKakusiItem23)
		{
			goBg.transform.FindChild("suna").gameObject.SetActive(true);
		}
	}

	/// <summary>
	/// Bg05の背景設定
	/// </summary>
	override protected void setObjBaseBg5 ()
	{
		setBottomObj ( "Game/Bg/Bg05", ref goBg );
		
		GC_GameManager.goBgTitle.SetActive(true);
		GC_GameManager.goBgTitle.GetComponent<UISprite>().spriteName = "stage5";
	}

	/// <summary>
	/// Bg05のオプション設定
	/// </summary>
	override protected void setObjOpteBg5 ()
	{
		// The genkan collider is disabled, so the genkan child takes no taps in Bg05.
		goBg.transform.FindChild("genkan").gameObject.GetComponent<BoxCollider>().enabled = false;
	}

	/// <summary>
	/// Bg06の背景設定
	/// </summary>
	override protected void setObjBaseBg6 ()
	{
		setBottomObj ( "Game/Bg/Bg06", ref goBg );
		
		GC_GameManager.goBgTitle.SetActive(true);
		GC_GameManager.goBgTitle.GetComponent<UISprite>().spriteName = "stage6";
	}

	/// <summary>
	/// Bg06のオプション設定
	/// </summary>
	override protected void setObjOpteBg6 ()
	{
		GC_GameManager.C_FooterBtn.goParrent.SetActive(true);
		GC_GameManager.C_FooterBtn.goRight.SetActive(true);
		GC_GameManager.C_FooterBtn.goLeft.SetActive(true);
		// The door sprite is reset to bg06_1 and onepeace hidden each time Bg06 is built.
		goBg.transform.FindChild("tobira").gameObject.GetComponent<UISprite>().spriteName = "bg06_1";
		goBg.transform.FindChild("onepeace").gameObject.SetActive(false);
	}

	/// <summary>
	/// Bg07の背景設定
	/// </summary>
	override protected void setObjBaseBg7 ()
	{
		setBottomObj ( "Game/Bg/Bg07", ref goBg );
		
		GC_GameManager.goBgTitle.SetActive(true);
		GC_GameManager.goBgTitle.GetComponent<UISprite>().spriteName = "stage7";
	}

	/// <summary>
	/// Bg07のオプション設定
	/// </summary>
	override protected void setObjOpteBg7 ()
	{
		// Not cleaned: blood shows. Cleaned and key taken: bloodunderkey is hidden. Cleaned and
		// key not taken: the next check shows bloodunderkey.
		if(!bBloodClean)
		{
			goBg.transform.FindChild("blood").gameObject.SetActive(true);
		}else if(bBloodClean && bItem14Get)
		{
			goBg.transform.FindChild("bloodunderkey").gameObject.SetActive(false);
		}
		if(!bItem14Get)
		{
			goBg.transform.FindChild("bloodunderkey").gameObject.SetActive(true);
		}

		// Bg07 keeps only the left arrow, which setFooterBtnParamOpt binds to view 8.
		GC_GameManager.C_FooterBtn.goParrent.SetActive(true);
		GC_GameManager.C_FooterBtn.goRight.SetActive(false);
		GC_GameManager.C_FooterBtn.goLeft.SetActive(true);
	}

	/// <summary>
	/// Bg08の背景設定
	/// </summary>
	override protected void setObjBaseBg8 ()
	{
		setBottomObj ( "Game/Bg/Bg08", ref goBg );
		
		GC_GameManager.goBgTitle.SetActive(true);
		GC_GameManager.goBgTitle.GetComponent<UISprite>().spriteName = "stage8";
	}
	
	/// <summary>
	/// Bg08のオプション設定
	/// </summary>
	override protected void setObjOpteBg8 ()
	{
		GC_GameManager.C_FooterBtn.goParrent.SetActive(true);
		GC_GameManager.C_FooterBtn.goRight.SetActive(true);
		GC_GameManager.C_FooterBtn.goLeft.SetActive(false);
	}

	/// <summary>
	/// Bg09の背景設定
	/// </summary>
	override protected void setObjBaseBg9 ()
	{
		setBottomObj ( "Game/Bg/Bg09", ref goBg );
		
		GC_GameManager.goBgTitle.SetActive(true);
		GC_GameManager.goBgTitle.GetComponent<UISprite>().spriteName = "stage9";
		
	}

	/// <summary>
	/// Bg09のオプション設定
	/// </summary>
	override protected void setObjOpteBg9 ()
	{

	}

	/// <summary>
	/// Bg10の背景設定
	/// </summary>
	override protected void setObjBaseBg10 ()
	{
		setBottomObj ( "Game/Bg/Bg10", ref goBg );
		
		GC_GameManager.goBgTitle.SetActive(true);
		GC_GameManager.goBgTitle.GetComponent<UISprite>().spriteName = "stage10";
	}
	
	/// <summary>
	/// Bg10のオプション設定
	/// </summary>
	override protected void setObjOpteBg10 ()
	{
		goBg.transform.FindChild("rouka_akaiito").gameObject.SetActive(true);
		GC_GameManager.C_FooterBtn.goParrent.SetActive(true);
		GC_GameManager.C_FooterBtn.goRight.SetActive(false);
		GC_GameManager.C_FooterBtn.goLeft.SetActive(true);
	}

	/// <summary>
	/// Bg11の背景設定
	/// </summary>
	override protected void setObjBaseBg11 ()
	{
		setBottomObj ( "Game/Bg/Bg11", ref goBg );
		
		GC_GameManager.goBgTitle.SetActive(true);
		GC_GameManager.goBgTitle.GetComponent<UISprite>().spriteName = "stage11";
	}
	
	/// <summary>
	/// Bg11のオプション設定
	/// </summary>
	override protected void setObjOpteBg11 ()
	{
		GC_GameManager.C_FooterBtn.goParrent.SetActive(true);
		GC_GameManager.C_FooterBtn.goRight.SetActive(true);
		GC_GameManager.C_FooterBtn.goLeft.SetActive(false);
	}

	/// <summary>
	/// Bg12の背景配置
	/// </summary>
	override protected void setObjBaseBg12 ()
	{
		setBottomObj ( "Game/Bg/Bg12", ref goBg );
		
		GC_GameManager.goBgTitle.SetActive(true);
		GC_GameManager.goBgTitle.GetComponent<UISprite>().spriteName = "stage12";
	}
	
	/// <summary>
	/// Bg12のオプション設定
	/// </summary>
	override protected void setObjOpteBg12 ()
	{
		// The same two children are shown by setObjBaseBgOsiire13 when Bg12 is entered from the
		// osiire side.
		goBg.transform.FindChild("syasintate").gameObject.SetActive(true);
		goBg.transform.FindChild("orugoruunder").gameObject.SetActive(true);
		GC_GameManager.C_FooterBtn.goParrent.SetActive(true);
		GC_GameManager.C_FooterBtn.goRight.SetActive(false);
		GC_GameManager.C_FooterBtn.goLeft.SetActive(true);
		// The talks below fire only while item16 is held. Before bFirstCountDown it is talk 36,
		// which chains to 5 and then to 37 with the countdown; after it, talk 10 plays, and each
		// plays once.
		chkCursor();
		//カメラを持っていれば以前も以降も、触れるだけで発言
		//カメラを持っていなければ、以前は発言、以降は発言しない
		if(listItem.Contains("item16") && !bFirstCountDown &&
		   !bStartCounDownTalk)
		{
			ctrlTalk(36, true);
			bStartCounDownTalk = true;
		}else if(listItem.Contains("item16") && bFirstCountDown && 
		         !bPicHintTalk)
		{
			ctrlTalk(10, true);
			bPicHintTalk = true;
		}
	}
	
	/// <summary>
	/// Bg13の背景配置処理
	/// </summary>
	override protected void setObjBaseBg13 ()
	{
		setBottomObj ( "Game/Bg/Bg13", ref goBg );
		
		GC_GameManager.goBgTitle.SetActive(true);
		GC_GameManager.goBgTitle.GetComponent<UISprite>().spriteName = "stage13";
	}
	
	/// <summary>
	/// Bg13のオプション設定
	/// </summary>
	override protected void setObjOpteBg13 ()
	{
		GC_GameManager.C_FooterBtn.goParrent.SetActive(true);
		GC_GameManager.C_FooterBtn.goRight.SetActive(true);
		GC_GameManager.C_FooterBtn.goLeft.SetActive(false);
	}

	/// <summary>
	/// Bg14の背景配置処理
	/// </summary>
	override protected void setObjBaseBg14 ()
	{
		setBottomObj ( "Game/Bg/Bg14", ref goBg );
		
		GC_GameManager.goBgTitle.SetActive(true);
		GC_GameManager.goBgTitle.GetComponent<UISprite>().spriteName = "stage14";
	}
	
	/// <summary>
	/// Bg14のオプション配置処理
	/// </summary>
	override protected void setObjOpteBg14 ()
	{
		// Bg14 hides every footer button, so this view is left by its own tap targets.
		goBg.transform.FindChild("ryousinPic").gameObject.SetActive(true);
		goBg.transform.FindChild("lighter").gameObject.SetActive(false);
		GC_GameManager.C_FooterBtn.goParrent.SetActive(false);
		GC_GameManager.C_FooterBtn.goRight.SetActive(false);
		GC_GameManager.C_FooterBtn.goLeft.SetActive(false);
	}

	
	/// <summary>
	/// フッターボタンのパラメータ変更
	/// </summary>
	override protected void setFooterBtnParamOpt()
	{
		// Binds the footer arrows to moveView targets for the current iNowBg. Bg01, Bg02 and Bg03
		// form a ring: from Bg01 left goes to 2 and right to 3, from Bg02 left to 3 and right to
		// 1. Views with no case keep the bindings they had.
		switch ( iNowBg )
		{
		case (int)EnumBgNumber.Bg01:
			MyMethod.setBm ( ref GC_GameManager.C_FooterBtn.goLeft, "moveView", EnumBtnTarget.SceneManager, new string[]{"2"}, false );
			MyMethod.setBm ( ref GC_GameManager.C_FooterBtn.goRight, "moveView", EnumBtnTarget.SceneManager, new string[]{"3"}, false );
			break;

		case (int)EnumBgNumber.Bg02:
			MyMethod.setBm ( ref GC_GameManager.C_FooterBtn.goLeft, "moveView", EnumBtnTarget.SceneManager, new string[]{"3"}, false );
			MyMethod.setBm ( ref GC_GameManager.C_FooterBtn.goRight, "moveView", EnumBtnTarget.SceneManager, new string[]{"1"}, false );
			break;

		case (int)EnumBgNumber.Bg03:
			MyMethod.setBm ( ref GC_GameManager.C_FooterBtn.goLeft, "moveView", EnumBtnTarget.SceneManager, new string[]{"1"}, false );
			MyMethod.setBm ( ref GC_GameManager.C_FooterBtn.goRight, "moveView", EnumBtnTarget.SceneManager, new string[]{"2"}, false );
			break;

		case (int)EnumBgNumber.Bg05:
			MyMethod.setBm ( ref GC_GameManager.C_FooterBtn.goLeft, "moveView", EnumBtnTarget.SceneManager, new string[]{"6"}, false );
			break;

		case (int)EnumBgNumber.Bg06:
			MyMethod.setBm ( ref GC_GameManager.C_FooterBtn.goLeft, "moveView", EnumBtnTarget.SceneManager, new string[]{"9"}, false );
			MyMethod.setBm ( ref GC_GameManager.C_FooterBtn.goRight, "moveView", EnumBtnTarget.SceneManager, new string[]{"5"}, false );
			break;

		case (int)EnumBgNumber.Bg07:
			MyMethod.setBm ( ref GC_GameManager.C_FooterBtn.goLeft, "moveView", EnumBtnTarget.SceneManager, new string[]{"8"}, false );
			break;

		case (int)EnumBgNumber.Bg08:
			MyMethod.setBm ( ref GC_GameManager.C_FooterBtn.goRight, "moveView", EnumBtnTarget.SceneManager, new string[]{"7"}, false );
			break;

		case (int)EnumBgNumber.Bg09:
			MyMethod.setBm ( ref GC_GameManager.C_FooterBtn.goRight, "moveView", EnumBtnTarget.SceneManager, new string[]{"6"}, false );
			break;

		case (int)EnumBgNumber.Bg10:
			MyMethod.setBm ( ref GC_GameManager.C_FooterBtn.goLeft, "moveView", EnumBtnTarget.SceneManager, new string[]{"11"}, false );
			break;

		case (int)EnumBgNumber.Bg11:
			MyMethod.setBm ( ref GC_GameManager.C_FooterBtn.goRight, "moveView", EnumBtnTarget.SceneManager, new string[]{"10"}, false );
			break;

		case (int)EnumBgNumber.Bg12:
			MyMethod.setBm ( ref GC_GameManager.C_FooterBtn.goLeft, "moveView", EnumBtnTarget.SceneManager, new string[]{"13"}, false );
			break;

		case (int)EnumBgNumber.Bg13:
			MyMethod.setBm ( ref GC_GameManager.C_FooterBtn.goRight, "moveView", EnumBtnTarget.SceneManager, new string[]{"12"}, false );
			break;

		}
	}


	/// <summary>
	/// 背景の当たり判定の処理
	/// </summary>
	override protected void setBgCollider(string[] strArrArg)
	{
		// The cursor is checked before every tap is dispatched.
		chkCursor();
		// strArrArg[0] is the name of the collider that was tapped.
		switch (strArrArg[0])
		{

		case "katen":
			// The curtain takes no taps while the osiire layer is up.
			if(bOsiireIn)
			{
				return;
			}
			AudioManager.instance._Play("curtain");
			// Toggles between bg02_1 and bg02_2; any other sprite name falls to bg02_1.
			if(goBg.transform.FindChild("katen").GetComponent<UISprite>().spriteName == "bg02_1")
			{
				goBg.transform.FindChild("katen").GetComponent<UISprite>().spriteName = "bg02_2";
			}else
			{
				goBg.transform.FindChild("katen").GetComponent<UISprite>().spriteName = "bg02_1";
			}
			break;

		case "ToGenkan":
			moveView(new string[]{"5"});
			break;

		case "kitchen":
			moveView(new string[]{"4"});
			break;


		// Rebuilds Bg01 in place instead of calling moveView, then turns on the TweenAlpha of
		// goBgOsiire.
		case "Out":
			GameObject.Destroy(goBg);
			goBg = null;
			
			//基準背景の設定
			setBottomObj ( "Game/Bg/Bg01", ref goBg );
			goBg.transform.FindChild("ToOsiire").gameObject.GetComponent<UISprite>().enabled = true;
			goBg.transform.FindChild("ToOsiire").gameObject.GetComponent<BoxCollider>().enabled = true;
			goBgOsiire.GetComponent<TweenAlpha>().enabled = true;
			GC_GameManager.C_FooterBtn.goParrent.SetActive(true);
			GC_GameManager.C_FooterBtn.goLeft.SetActive(true);
			GC_GameManager.C_FooterBtn.goRight.SetActive(true);
			//本日のタイトルを変更
			GC_GameManager.goBgTitle.SetActive(true);
			GC_GameManager.goBgTitle.GetComponent<UISprite>().spriteName = "stage1";
			// Rebinds the arrows by whatever iNowBg holds at this point; bOsiireIn is cleared only
			// after that.
			setFooterBtnParamOpt();
			
			//押入れ状態を解除
			bOsiireIn = false;
			break;

			//フッターボタンのリビングへのリンク
		case "ribingu":
			// goBg is destroyed before moveView builds view 1.
			GameObject.Destroy(goBg);
			goBg = null;
			moveView(new string[]{"1"});
			break;

		case "senmenjyo":
			moveView(new string[]{"7"});
			break;

		case "nikairouka":
			// A fade overlay is placed, and scKaidanTo10 waits 1.8 seconds before swapping the
			// view, so the swap happens under the fade.
			setBottomObj("Common/BlackFadeInOut2");
			StartCoroutine("scKaidanTo10");
			break;

			//6への廊下
		case "rouka":
			moveView(new string[]{"6"});
			break;

		case "jisitu":
			moveView(new string[]{"12"});
			chkCursor();
			break;

			//9への階段
		case "kaidan":
			setBottomObj("Common/BlackFadeInOut2");
			StartCoroutine("scKaidanTo9");
			break;

		case "jisituback":
			// While item16 is held and the countdown is not released, the way back is blocked with
			// talk 38, whose end restores the footer.
			if(!bCountDownKaijyo && listItem.Contains("item16"))
			{
				ctrlTalk(38, true);
				return;
			}
			moveView(new string[]{"10"});
			break;

		case "nikairoukaback":
			moveView(new string[]{"10"});
			break;

		case "syosai":
			// With no item selected the door stays shut with talk 30. With item14 selected, talk
			// 19 plays. Any other selected item does nothing.
			if(!GC_GameManager.bItemSelect)
			{
				AudioManager.instance._Play("door_close");
				ctrlTalk(30, true);
			}else if ( GC_GameManager.bItemSelect && strItemNameForUse == "item14")
			{
				AudioManager.instance._Play("door_close");
				ctrlTalk(19,true);
			}
			break;

		case "ryousinsinnsitu":
			// The first use of item14 on this door sets the unlock flag and removes it; after that,
			// the door opens on every tap.
			if(!GC_GameManager.bItemSelect && !bUseKeyToRyousinSinsitu)
			{
				AudioManager.instance._Play("door_close");
				ctrlTalk(30, true);
			}else if(GC_GameManager.bItemSelect && strItemNameForUse == "item14" && !bUseKeyToRyousinSinsitu)
			{
				AudioManager.instance._Play("door_key");
				ctrlTalk(31, true);
				chkOffSelectItemHide();
				bUseKeyToRyousinSinsitu = true;
				GameObject.Destroy(GameObject.Find("item14icon(Clone)"));
				listItem.Remove("item14");
				setFirstItemBox();
				GC_GameManager.bItemSelect = false;
				return;
			}else if(bUseKeyToRyousinSinsitu)
			{
				// Reached on every tap once the key flag is set, even while an item is selected.
				AudioManager.instance._Play("door_open");
				moveView(new string[]{"14"});
			}
			break;

		case "futon":
			AudioManager.instance._Play("futon");
			// Toggles bg12_1 and bg12_2; any other sprite name falls to bg12_1.
			if(goBg.transform.FindChild("futon").GetComponent<UISprite>().spriteName == "bg12_1")
			{
				goBg.transform.FindChild("futon").GetComponent<UISprite>().spriteName = "bg12_2";
			}else
			{
				goBg.transform.FindChild("futon").GetComponent<UISprite>().spriteName = "bg12_1";
			}
			break;

		case "isu":
			AudioManager.instance._Play("chair");
			// Toggles between bg12_3 and an empty sprite name.
			if(goBg.transform.FindChild("isu").GetComponent<UISprite>().spriteName == "bg12_3")
			{
				goBg.transform.FindChild("isu").GetComponent<UISprite>().spriteName = string.Empty;
			}else
			{
				goBg.transform.FindChild("isu").GetComponent<UISprite>().spriteName = "bg12_3";
			}

			break;

		case "blood":
			// Only opens the question; setBloodClean is the confirm action of that popup.
			setBottomObj("Game/PopUp/bloodcleanQuestion", ref goItemUseQuestion);
			break;

		case "rouka_akaiito":
			ctrlTalk(29, true);
			break;

		case "ryousinPic":
			// With item16 the zoom opens with blood and pic_hahen hidden and plays talk 44, whose
			// end shows the close button. Otherwise the full zoom and talk 24 show, and that
			// talk's end does the same.
			if(listItem.Contains("item16"))
			{
				setBottomObj("Game/ZmBg/bgzoom_ryousinPic", ref goZmBg);
				goZmBg.transform.FindChild("blood").gameObject.SetActive(false);
				goZmBg.transform.FindChild("pic_hahen").gameObject.SetActive(false);
				ctrlTalk(44, true);
				return;
			}else
			{
				setBottomObj("Game/ZmBg/bgzoom_ryousinPic", ref goZmBg);
				ctrlTalk(24, true);
			}
			break;

		case "syuunou":
			// Before the combination is found, the dial zoom opens and setDaiyaru handles the
			// taps. Afterwards the open zoom shows at once with its close button.
			if(!bDaiyaruLockOpen)
			{
				setBottomObj("Game/ZmBg/bgzoom_daiyaru", ref goZmBg);
				GC_GameManager.goGrayScreen.SetActive(true);
			}else
			{
				AudioManager.instance._Play("bed_open");
				setBottomObj("Game/ZmBg/bgzoom_daiyaruOpen", ref goZmBg);
				goZmBg.transform.FindChild("batu_daiyaru").gameObject.SetActive(true);
				// hankati stays hidden once item15 is held or has already been used, so it cannot
				// be picked up twice.
				if(listItem.Contains("item15") || bUseItem15)
				{
					goZmBg.transform.FindChild("hankati").gameObject.SetActive(false);
				}
				GC_GameManager.goGrayScreen.SetActive(true);
			}
			break;

		case "karenda":
			setBottomObj("Game/ZmBg/bgzoom_karenda", ref goZmBg);
			GC_GameManager.goGrayScreen.SetActive(true);
			break;

		case "hankati":
			// Taps are ignored while a talk panel is showing.
			if(GC_GameManager.C_TalkObj.goParrent.activeSelf)
			{
				return;
			}
			GameObject.Destroy(goZmBg);
			goZmBg = null;
			ctrlGetItem(new string[]{"item15"});
			break;

		// The photo zoom reacts only to item15, and only while no talk panel is showing.
		case "bgzoom_ryousinPic":
			if(!GC_GameManager.bItemSelect)
			{
				return;
			}

			if(GC_GameManager.bItemSelect && strItemNameForUse != "item15")
			{
				return;
			}

			if(GC_GameManager.bItemSelect && strItemNameForUse == "item15"  && !GC_GameManager.C_TalkObj.goParrent.activeSelf)
			{
				AudioManager.instance._Play("wipe_photo");
				bUseItem15 = true;
				// After the wipe the zoom's own collider is disabled and the pic_hahen collider
				// enabled, so further taps reach kirehasiPic.
				goZmBg.transform.FindChild ( "blood" ).gameObject.SetActive(false);
				goZmBg.transform.FindChild ( "batu_daiyaru" ).gameObject.SetActive(false);
				goZmBg.GetComponent<BoxCollider>().enabled = false;
				goZmBg.transform.FindChild("pic_hahen").gameObject.GetComponent<BoxCollider>().enabled = true;
				chkOffSelectItemHide();
				GameObject.Destroy ( GameObject.Find ( "item15icon(Clone)" ) );
				listItem.Remove("item15");
				setFirstItemBox();
			}
			break;

		case "kirehasiPic":
			// The piece can be taken only once the zoom's blood child is inactive, which the
			// item15 wipe or the item16 branch above brings about.
			if(!goZmBg.transform.FindChild("blood").gameObject.activeSelf)
			{
				GameObject.Destroy(goZmBg);
				goZmBg = null;
				GC_GameManager.goGrayScreen.SetActive(false);
				ctrlGetItem(new string[]{"item16"});
			}
			break;

		case "syasintate":
			// Both branches show the zoom with its close button hidden; talk 34's end shows it
			// again.
			if(!bOrugoruSing)
			{
				ctrlTalk(34, true);
				setBottomObj("Game/ZmBg/bgzoom_syasintate", ref goZmBg);
				goZmBg.transform.FindChild("batu_daiyaru").gameObject.SetActive(false);
				GC_GameManager.goGrayScreen.SetActive(true);
			}else if(bOrugoruSing)
			{
				ctrlTalk(34, true);
				setBottomObj("Game/ZmBg/bgzoom_syasintate", ref goZmBg);
				goZmBg.transform.FindChild("batu_daiyaru").gameObject.SetActive(false);
				GC_GameManager.goGrayScreen.SetActive(true);
			}
			break;

		case "orugoruunder":
			ctrlTalk(35, true);
			break;

		case "bgzoom_syasintate":
			if(!GC_GameManager.bItemSelect)
			{
				return;
			}
			
			if(GC_GameManager.bItemSelect && strItemNameForUse != "item16")
			{
				return;
			}
			
			// With item16 and bOrugoruSing, the photo is swapped for bgzoom_syasintate2, all input
			// is blocked and scGoToResult runs.
			if(GC_GameManager.bItemSelect && strItemNameForUse == "item16" && bOrugoruSing)
			{
				AudioManager.instance._Play("photo_fit");
				GameObject.Destroy(goZmBg);
				goZmBg = null;
				setBottomObj("Game/ZmBg/bgzoom_syasintate2", ref goZmBg);
				GC_GameManager.goAllNotActive.SetActive(true);
				StartCoroutine("scGoToResult");
			}
			break;

		}

	}

	/// <summary>
	/// 写真カシャで結果へ
	/// </summary>
	private IEnumerator scGoToResult()
	{
		// Input stays blocked from here until the scene change.
		GC_GameManager.goAllNotActive.SetActive(true);
		yield return new WaitForSeconds(0.5f);
		GC_GameManager.goFade.SetActive(true);
		yield return new WaitForSeconds(1f);
		// ClearStgNum is raised only when the stage being played is higher, so replaying an
		// earlier stage never lowers it.
		if(PPManager.instance.iClearStgNum < AppManager.instance.iChallengeStgNum)
		{
			PPManager.instance.setPP("ClearStgNum", AppManager.instance.iChallengeStgNum);
		}
		// Only this stage's mark is set, so the marks of stages cleared later are kept.
		upDateStringPrefs("StageCreared", 3, 6);
		// PlayerPrefs are flushed before the scene change.
		PlayerPrefs.Save();
		// strLoadScene names the target and the Load scene is entered first.
		AppManager.instance.strLoadScene = "Result";
		AppManager.instance.setMoveScene("Load");

	}



	/// <summary>
	/// 押入れを開けたかどうか
	/// </summary>
	private void setOsiireOpen ()
	{
		// At 7 only talk 28 plays. The sliding doors are then neither opened nor closed, and the
		// exit is not placed.
		if(iPhoneTalkState == 7)
		{
			ctrlTalk(28, true);
			return;
		}
		//ふすまが両方閉まっているなら
		if(goBgOsiire.transform.Find("OsiireClose").GetComponent<UISprite>().enabled == true)
		{
			//押入れを開ける処理
			AudioManager.instance._Play("closet_open");
			//ふすまのEnableをfalse
			goBgOsiire.transform.Find("OsiireClose").GetComponent<UISprite>().enabled = false;
			//押入れクローズのBoxCol無効
			goBgOsiire.GetComponent<BoxCollider>().enabled = false;
			//開いた絵の表示
			goBgOsiire.transform.Find("OsiireOpen").GetComponent<UISprite>().enabled = true;
			// onnnanoko is looked up by name in the whole scene; talk 11 plays on the first
			// opening that finds its sprite enabled.
			if(GameObject.Find("onnnanoko").GetComponent<UISprite>().enabled && !bOnePeaceTvIn)
			{
				ctrlTalk(11, true);
				bOnePeaceTvIn = true;
			}

		}else
		{
			//押入れを閉じる処理
			
			//ふすまのEnableをtrue
			AudioManager.instance._Play("closet_close");
			// Closing restores the closed sprite and the layer collider, so the next tap opens it
			// again.
			goBgOsiire.transform.Find("OsiireClose").GetComponent<UISprite>().enabled = true;
			//押入れクローズのBoxCol有効
			goBgOsiire.GetComponent<BoxCollider>().enabled = true;
			//開いた絵の非表示
			goBgOsiire.transform.Find("OsiireOpen").GetComponent<UISprite>().enabled = false;

		}
		//脱出可能なら出口配置
		if(iPhoneTalkState > 3)
		{
			// Above 3, the exit is placed after either the open or the close step. Every collider
			// of the layer is then disabled, so only ToOut still takes taps.
			goBgOsiire.transform.FindChild("ToOut").gameObject.SetActive(true);
			goBgOsiire.transform.Find("OsiireClose").GetComponent<BoxCollider>().enabled = false;
			goBgOsiire.transform.Find("OsiireOpen").GetComponent<BoxCollider>().enabled = false;
			goBgOsiire.GetComponent<BoxCollider>().enabled = false;
		}
	}




	/// <summary>
	/// 押入れ2が開いてるかどうか
	/// </summary>
	private void setOsiire2Open ()
	{
		// Same open, close and exit steps as setOsiireOpen, without the onnnanoko talk.
		if(iPhoneTalkState == 7)
		{
			ctrlTalk(28, true);
			return;
		}



		//ふすまが両方閉まっているなら
		if(goBgOsiire.transform.Find("OsiireClose").GetComponent<UISprite>().enabled == true)
		{
			//押入れを開ける処理
			AudioManager.instance._Play("closet_open");
			//ふすまのEnableをfalse
			goBgOsiire.transform.Find("OsiireClose").GetComponent<UISprite>().enabled = false;
			//押入れクローズのBoxCol無効
			goBgOsiire.GetComponent<BoxCollider>().enabled = false;
			//開いた絵の表示
			goBgOsiire.transform.Find("OsiireOpen").GetComponent<UISprite>().enabled = true;

		}else
		{
			//押入れを閉じる処理
			
			//ふすまのEnableをtrue
			AudioManager.instance._Play("closet_close");
			goBgOsiire.transform.Find("OsiireClose").GetComponent<UISprite>().enabled = true;
			//押入れクローズのBoxCol有効
			goBgOsiire.GetComponent<BoxCollider>().enabled = true;
			//開いた絵の非表示
			goBgOsiire.transform.Find("OsiireOpen").GetComponent<UISprite>().enabled = false;
			
		}
		//脱出可能なら出口配置
		if(iPhoneTalkState > 3)
		{
			goBgOsiire.transform.FindChild("ToOut").gameObject.SetActive(true);
			goBgOsiire.transform.Find("OsiireClose").GetComponent<BoxCollider>().enabled = false;
			goBgOsiire.transform.Find("OsiireOpen").GetComponent<BoxCollider>().enabled = false;
			goBgOsiire.GetComponent<BoxCollider>().enabled = false;
		}
	}



	/// <summary>
	/// 押入れTAPの中段を調べた時の処理
	/// </summary>
	private void setOsiireMiddleTap ()
	{
	}




	/// <summary>
	/// 閉じるポップアップボタンのアクション
	/// </summary>
	override protected void closePopUpOpt()
	{
		// Closing a popup replays talk 1.
		ctrlTalk(1, true);
	}

	/// <summary>
	/// アイテム発言の処理
	/// </summary>
	override protected void setItemTalkCommon(string strItemName)
	{
		// Does nothing while a zoomed item is selected.
		if(GC_GameManager.bZmItemSelect)
		{
			return;
		}

		// The tap prompt is hidden and the item close button shown; the talks run with false as
		// their second argument.
		GC_GameManager.C_TalkObj.goTap.SetActive(false);
		GC_GameManager.goZmItemBgBatu.SetActive(true);

		switch(strItemName)
		{
		case "item14":
			ctrlTalk(22, false);
			break;

		case "item15":
			ctrlTalk(23, false);
			break;

		case "item16":
			ctrlTalk(25, false);
			break;
		}
	}


	/// <summary>
	/// 合成の結果
	/// </summary>
	override protected void setItemGousei(string[] strArrArgs)
	{
		// Runs only while an item is selected; a missing combine target just clears the selection.
		if(!GC_GameManager.bItemSelect)
		{
			return;
		}

		if(strItemNameForGousei == null)
		{
			GC_GameManager.bItemSelect = false;			
			return;
		}
		// The selection mark is named after the item number, for example item14 becomes select14.
		GameObject.Find("select"+strItemNameForGousei.Replace("item", string.Empty)).GetComponent<UISprite>().enabled = false;
		GC_GameManager.bItemSelect = false;	

		//選んだアイテムで合成可能かどうか
		if(strItemNameForGousei.Replace("item", string.Empty) == strArrArgs[0].ToString())
		{
			// The header is freed in both cases; only a mismatch clears strItemNameForGousei.
			GC_GameManager.goHeaderOff.SetActive(false);
		}else
		{
			GC_GameManager.goHeaderOff.SetActive(false);
			strItemNameForGousei = null;
		}

	}

	/// <summary>
	/// アイテム入手処理
	/// </summary>
	override protected void setItemFind(string[] strArrArgs)
	{

		// For argument 1 the item1 zoom is swapped for item2, the item1 icon destroyed, and item3
		// and item2 put into slots 0 and 1.
		if(strArrArgs[0].ToString() == "1")
		{
			GameObject.Destroy(GC_ItemManager.goZmItem);
			GC_ItemManager.goZmItem =	MyMethod.setInstantiate ( "Game/ZmItem/ZmItem_item2" );
			MyMethod.setParrent( ref GC_ItemManager.goZmItem, ref GC_GameManager.goBottomObj );
			GameObject.Destroy(GameObject.Find("item1icon(Clone)"));
			setItem ( "item3" , 0 );
			setItem ( "item2", 1 );
			ctrlTalk(41, false);
		}


	}

	/// <summary>
	/// 会話終了時の処理
	/// </summary>
	override protected void setEndTalkOption(string[] strArrArg)
	{
		// strArrArg[0] is the number of the talk that just ended, as a string.
		switch(strArrArg[0].ToString())
		{
		case "1":
			setPhoneNoticeEffect();
			break;
		// The key talk 31 ends by moving to Bg14, so the first unlock enters the room after the
		// talk.
		case "31":
			moveView(new string[]{"14"});
			break;

		// Talks 4, 34, 24 and 44 end by showing the zoom's close button, which was hidden while
		// they played.
		case "4":
			goZmBg.transform.FindChild("batu_daiyaru").gameObject.SetActive(true);
			break;

		// Talk 33 closes the zoom and the gray screen.
		case "33":
			GameObject.Destroy(goZmBg);
			goZmBg = null;
			GC_GameManager.goGrayScreen.SetActive(false);
			break;

		case "34":
			goZmBg.transform.FindChild("batu_daiyaru").gameObject.SetActive(true);
			break;

		case "24":
			goZmBg.transform.FindChild("batu_daiyaru").gameObject.SetActive(true);
			GC_GameManager.goGrayScreen.SetActive(true);
			break;

		// Chain started in setObjOpteBg12: 36 leads to 5, and 5 leads to 37 and starts the
		// countdown.
		case "36":
			ctrlTalk(5, true);
			break;

		case "38":
			GC_GameManager.C_FooterBtn.goParrent.SetActive(true);
			GC_GameManager.C_FooterBtn.goRight.SetActive(false);
			GC_GameManager.C_FooterBtn.goLeft.SetActive(true);
			break;

		case "5":
			ctrlTalk(37, true);
			setCountDown();
			GC_GameManager.C_FooterBtn.goParrent.SetActive(true);
			GC_GameManager.C_FooterBtn.goRight.SetActive(false);
			GC_GameManager.C_FooterBtn.goLeft.SetActive(true);
			break;

		// Talk 7 plays 39 and allows item16 on the photo stand.
		case "7":
			ctrlTalk(39, true);
			bOrugoruSing = true;
			break;

		case "40":
			StartCoroutine("scYuureiMove");
			break;

		case "11":
			setFixCursor();
			break;

		case "10":
			GC_GameManager.C_FooterBtn.goParrent.SetActive(true);
			GC_GameManager.C_FooterBtn.goRight.SetActive(false);
			GC_GameManager.C_FooterBtn.goLeft.SetActive(true);
			break;

		case "9":
			AudioManager.instance._ALLSoundStop();
			AudioManager.instance._Play("stage_BGM3");
			break;

		case "44":
			goZmBg.transform.FindChild("batu_daiyaru").gameObject.SetActive(true);
			GC_GameManager.goGrayScreen.SetActive(true);
			break;
		}

		// Runs after every case, including talk numbers with no case.
		setFixCursor();
	}

	/// <summary>
	/// 幽霊のトークカウントダウン
	/// </summary>
	protected IEnumerator yuureiTalkStart(float fTime)
	{
		// Input is blocked for fTime seconds before talk 8.
		GC_GameManager.goAllNotActive.SetActive(true);
		yield return new WaitForSeconds(fTime);
		GC_GameManager.goAllNotActive.SetActive(false);
		ctrlTalk(8, true);
	}


	/// <summary>
	/// sns起動
	/// </summary>
	protected IEnumerator scStartSNS(float fTime)
	{
		// Input is blocked and the phone notice shown; nothing runs after the wait.
		GC_GameManager.goNormalNotActive.SetActive(true);
		setPhoneNoticeEffect();
		yield return new WaitForSeconds(fTime);

	}

	/// <summary>
	/// 携帯開封時の処理
	/// </summary>
	override protected void openPhoneOpt()
	{
		startPhoneEffect();
	}

	/// <summary>
	/// SNSの終わり設定
	/// </summary>
	override protected void closeSNSOpt(int iSNSFinishNum)
	{
		// Finish number 8 plays talk 2 the first time. Later closes of 8, and every other number,
		// just free the header.
		switch(iSNSFinishNum)
		{
		case 8:
			if(!bFirstSNSFinished)
			{
				ctrlTalk(2, true);
				bFirstSNSFinished = true;
			}else
			{
				GC_GameManager.goHeaderOff.SetActive(false);
			}
			break;

		default:
			GC_GameManager.goHeaderOff.SetActive(false);
			break;
		}

	}

	/// <summary>
	/// 背景移動の特殊処理
	/// </summary>
	override protected bool setMoveSpecialProcess()
	{

		// Returning false means no special move handling here.
		return false;

	}


	/// <summary>
	/// TVOFF発言処理待ち
	/// </summary>
	protected IEnumerator scTVOFFTalk()
	{
		// One second after the call, talk 9 plays and bTVStatus is set, which lets setGoToOsiire
		// keep the TV on.
		yield return new WaitForSeconds(1);
		ctrlTalk(9, true);
		bTVStatus = true;
	}

	private void TVsuna()
	{
		// Clears the TVOn sprite name.
		GameObject.Find("TVOn").GetComponent<UISprite>().spriteName = string.Empty;
	}

	/// <summary>
	/// 背景移動時の処理
	/// </summary>
	override protected void setPlace()
	{
	}

	/// <summary>
	/// 子供の絵出現処理
	/// </summary>
	private IEnumerator scChildShow()
	{
		// onnnanoko flashes for 0.4 seconds with input blocked.
		GC_GameManager.goAllNotActive.SetActive(true);
		goBg.transform.FindChild("onnnanoko").gameObject.GetComponent<UISprite>().enabled = true;
		yield return new WaitForSeconds(0.4f);
		goBg.transform.FindChild("onnnanoko").gameObject.GetComponent<UISprite>().enabled = false;
		GC_GameManager.goAllNotActive.SetActive(false);
	}

	/// <summary>
	/// ｶﾒﾗ移動時の処理
	/// </summary>
	override protected void setPlayCameraTap(string[] strArrArgs)
	{
		// strArrArgs[0] names the camera target.
		switch(strArrArgs[0].ToString())
		{
		case "kitchen":
			ctrlTalk(27, true);
			GC_GameManager.C_FooterBtn.goParrent.SetActive(true);
			GC_GameManager.C_FooterBtn.goLeft.SetActive(true);
			GC_GameManager.C_FooterBtn.goRight.SetActive(true);
			GC_GameManager.goBgTitle.SetActive(true);
			break;

		case "Out":
			// Same Bg01 rebuild as the Out tap, but it also swaps stage_BGM3 for stage_BGM1.
			AudioManager.instance._Stop(new string[]{"stage_BGM3"});
			AudioManager.instance._Play("stage_BGM1");
			GameObject.Destroy(goBg);
			goBg = null;
			
			//基準背景の設定
			setBottomObj ( "Game/Bg/Bg01", ref goBg );
			goBg.transform.FindChild("ToOsiire").gameObject.GetComponent<UISprite>().enabled = true;
			goBg.transform.FindChild("ToOsiire").gameObject.GetComponent<BoxCollider>().enabled = true;
			goBgOsiire.GetComponent<TweenAlpha>().enabled = true;
			GC_GameManager.C_FooterBtn.goParrent.SetActive(true);
			GC_GameManager.C_FooterBtn.goLeft.SetActive(true);
			GC_GameManager.C_FooterBtn.goRight.SetActive(true);
			//本日のタイトルを変更
			GC_GameManager.goBgTitle.SetActive(true);
			GC_GameManager.goBgTitle.GetComponent<UISprite>().spriteName = "stage1";
			setFooterBtnParamOpt();
			
			//押入れ状態を解除
			bOsiireIn = false;
			break;

		// Rebuilds Bg13 through its own base and option methods; the title sprite stays the one
		// setObjBaseBg13 sets.
		case "OutBg13":
			AudioManager.instance._Stop(new string[]{"stage_BGM3"});
			AudioManager.instance._Play("stage_BGM1");
			GameObject.Destroy(goBg);
			goBg = null;
			
			//基準背景の設定
			setObjBaseBg13();
			setObjOpteBg13();
			goBg.transform.FindChild("ToOsiire").gameObject.GetComponent<UISprite>().enabled = true;
			goBg.transform.FindChild("ToOsiire").gameObject.GetComponent<BoxCollider>().enabled = true;
			goBgOsiire.GetComponent<TweenAlpha>().enabled = true;
			GC_GameManager.goBgTitle.SetActive(true);
			setFooterBtnParamOpt();
			
			//押入れ状態を解除
			bOsiireIn = false;
			break;

		case "OutBg14":
			AudioManager.instance._Stop(new string[]{"stage_BGM3"});
			AudioManager.instance._Play("stage_BGM1");
			GameObject.Destroy(goBg);
			goBg = null;
			
			//基準背景の設定
			setObjBaseBg14();
			setObjOpteBg14();
			goBg.transform.FindChild("ToOsiire").gameObject.GetComponent<UISprite>().enabled = true;
			goBg.transform.FindChild("ToOsiire").gameObject.GetComponent<BoxCollider>().enabled = true;
			goBgOsiire.GetComponent<TweenAlpha>().enabled = true;
			GC_GameManager.goBgTitle.SetActive(true);
			setFooterBtnParamOpt();
			
			//押入れ状態を解除
			bOsiireIn = false;
			break;

		case "ribingu":
			// iNowBg is set first so setFooterBtnParamOpt binds the Bg01 arrows.
			iNowBg = (int)EnumBgNumber.Bg01;
			// Before the peephole scene, or once the countdown has started, Bg01 is rebuilt. After
			// the peephole and before the countdown, the scare stills show over the current view.
			if(!bScNozokianaFirstAction || bStartCountDown)
			{
				GameObject.Destroy(goBg);
				goBg = null;
				setBottomObj ( "Game/Bg/Bg01", ref goBg );
				goBg.transform.FindChild("ToOsiire").gameObject.GetComponent<UISprite>().enabled = true;
				goBg.transform.FindChild("ToOsiire").gameObject.GetComponent<BoxCollider>().enabled = true;
				GC_GameManager.C_FooterBtn.goParrent.SetActive(true);
				GC_GameManager.C_FooterBtn.goLeft.SetActive(true);
				GC_GameManager.C_FooterBtn.goRight.SetActive(true);
				//本日のタイトルを変更
				GC_GameManager.goBgTitle.SetActive(true);
				GC_GameManager.goBgTitle.GetComponent<UISprite>().spriteName = "stage1";
				setFooterBtnParamOpt();
			}else if(bScNozokianaFirstAction && !bStartCountDown)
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


		}

	}


	/// <summary>
	/// ゆっくりユウレイさんをタップした時のアクション
	/// </summary>
	private void tapYuurei()
	{
		// Taps 1 and 2 change the body sprite to bg03_2 and bg03_3. Tap 3 starts its scale and
		// position tweens and the count returns to 0.
		if(iYuureiTapCounter == 0)
		{
			goYuurei.transform.FindChild("yuureibody").gameObject.GetComponent<UISprite>().spriteName = "bg03_2";
			iYuureiTapCounter++;
		}else if(iYuureiTapCounter == 1)
		{
			goYuurei.transform.FindChild("yuureibody").gameObject.GetComponent<UISprite>().spriteName = "bg03_3";
			iYuureiTapCounter++;
		}else if(iYuureiTapCounter == 2)
		{
			goYuurei.GetComponent < TweenScale >().enabled = true;
			goYuurei.GetComponent < TweenPosition > ().enabled = true;
			iYuureiTapCounter = 0;
		}

	}

	/// <summary>
	/// ペンライトを使う時のポップアップを表示
	/// </summary>
	override protected void setItem5UsePopUp()
	{
		// A tap while an item is selected only clears the selection; the popup opens on the next
		// tap.
		if(GC_GameManager.bItemSelect)
		{
			chkOffSelectItemHide();	
			GC_GameManager.bItemSelect = false;
			return;
		}

		setBottomObj("Game/PopUp/Item5UseQuestion", ref goItemUseQuestion);
	}

	/// <summary>
	/// アイテム10使用
	/// </summary>
	protected void setItem10UsePopUp()
	{
		// The selection is always cleared, and the popup opens only in Bg06.
		chkOffSelectItemHide();	
		GC_GameManager.bItemSelect = false;
		
		switch(iNowBg)
		{
		case (int)EnumBgNumber.Bg06:
			setBottomObj("Game/PopUp/Item10UseQuestion", ref goItemUseQuestion);
			break;


		}
	}

	/// <summary>
	/// アイテム11使用の質問
	/// </summary>
	protected void setItem11UsePopUp()
	{
		// Like setItem5UsePopUp, but the popup opens only in Bg12.
		if(GC_GameManager.bItemSelect)
		{
			chkOffSelectItemHide();	
			GC_GameManager.bItemSelect = false;
			return;
		}
		
		switch(iNowBg)
		{
		case (int)EnumBgNumber.Bg12:
			setBottomObj("Game/PopUp/Item11UseQuestion", ref goItemUseQuestion);
			break;
			
			
		}
	}

	/// <summary>
	/// ペンライトを使用した時の処理
	/// </summary>
	public void setItem5UseAction()
	{
		// The popup, zoom and icon are removed and scUseItem5 started, then item5 leaves listItem;
		// setFirstItemBox is not called here.
		GameObject.Destroy(goItemUseQuestion);
		goItemUseQuestion = null;
		destroyZmItem();
		GameObject.Destroy(GameObject.Find("item5icon(Clone)"));
		StartCoroutine("scUseItem5");
		listItem.Remove("item5");

	}

	/// <summary>
	/// アイテム10使用
	/// </summary>
	public void setItem10UseAction()
	{
		GameObject.Destroy(goItemUseQuestion);
		goItemUseQuestion = null;
		StartCoroutine("scUseItem10");
	}

	/// <summary>
	/// アイテム11使用アクション
	/// </summary>
	public void setItem11UseAction()
	{
		// item11 is removed and every object tagged Item destroyed before item12 is granted and
		// the box rebuilt.
		GameObject.Destroy(goItemUseQuestion);
		goItemUseQuestion = null;
		destroyZmItem();
		listItem.Remove("item11");
		MyMethod.setDestroyTag("Item");
		GameObject.Destroy(GameObject.Find("item11icon(Clone)"));
		ctrlGetItem(new string[]{"item12"});
		setFirstItemBox();
	}


	/// <summary>
	/// アイテム2使用ポップアップを閉じる
	/// </summary>
	public void closeItem2UsePopUp()
	{
		// Clears strItemNameForUse so the cancelled item is not used later.
		AudioManager.instance._Play("cancel");
		GameObject.Destroy(goItemUseQuestion);
		goItemUseQuestion = null;
		strItemNameForUse = null;
	}

	/// <summary>
	/// 確認ポップアップ
	/// </summary>
	public void closeNozokianaPopUp()
	{
		// Shows the footer parent, the left arrow and the stage title again after the question is
		// dismissed.
		GameObject.Destroy(goItemUseQuestion);
		goItemUseQuestion = null;
		GC_GameManager.C_FooterBtn.goParrent.SetActive(true);
		GC_GameManager.C_FooterBtn.goLeft.SetActive(true);
		GC_GameManager.goStgTitle.SetActive(true);
	}

	/// <summary>
	/// 幽霊を消す
	/// </summary>
	private IEnumerator scGoodBayYuurei()
	{
		// After one second goYuurei is destroyed, all footer arrows come back and talk 17 plays.
		yield return new WaitForSeconds(1);
		GameObject.Destroy(goYuurei);
		goYuurei = null;
		GC_GameManager.C_FooterBtn.goParrent.SetActive(true);
		GC_GameManager.C_FooterBtn.goLeft.SetActive(true);
		GC_GameManager.C_FooterBtn.goRight.SetActive(true);
		ctrlTalk(17, true);
	}



	/// <summary>
	/// 押入れに移動
	/// </summary>
	public void setGoToOsiire()
	{
		// Rebuilds Bg02 plus the osiire layer and restarts stage_BGM3 from a full stop.
		AudioManager.instance._ALLSoundStop();
		AudioManager.instance._Play("stage_BGM3");
		bOsiireIn = true;
		ctrlFooterBtnShow(false);
		GC_GameManager.goBgTitle.SetActive(false);
		GameObject.Destroy(goBg);
		goBg = null;
		setBottomObj ("Game/Bg/Bg02", ref goBg );
		setObjBaseBgOsiire();

		// Before the TV talk, or after the countdown is released, the TV is hidden and the method
		// returns here.
		if(!bTVStatus || bCountDownKaijyo)
		{
			GameObject.Find("TVOn").GetComponent<TVSuna>().bTvSuna = false;
			GameObject.Find("TVOn").GetComponent<TVSuna>().enabled = false;
			GameObject.Find("TVOn").GetComponent<UISprite>().enabled = false;
			return;
		}
		// After the first osiire opening with onnnanoko, the TV comes on and she is shown again.
		if(bOnePeaceTvIn)
		{
			setTvOnOff(true);
			GameObject.Find("onnnanoko").GetComponent<UISprite>().enabled = true;
		}

		if(bCountDownKaijyo)
		{
			GameObject.Find("TVOn").GetComponent<TVSuna>().bTvSuna = false;
			GameObject.Find("TVOn").GetComponent<TVSuna>().enabled = false;
			GameObject.Find("TVOn").GetComponent<UISprite>().enabled = false;

		}
	}

	//押し入れクリア状態で移動
	public void setGoToOsiire13()
	{
		// Loads Bg12 before the osiire layer because setObjBaseBgOsiire13 enables children of
		// Bg12; backjisitu is hidden afterwards.
		AudioManager.instance._ALLSoundStop();
		AudioManager.instance._Play("stage_BGM3");
		bOsiireIn = true;
		ctrlFooterBtnShow(false);
		GC_GameManager.goBgTitle.SetActive(false);
		GameObject.Destroy(goBg);
		goBg = null;
		setBottomObj ("Game/Bg/Bg12", ref goBg );
		setObjBaseBgOsiire13();
		goBg.transform.FindChild("backjisitu").gameObject.SetActive(false);

		// Entering here while the countdown runs releases it once, since setCountDownKaijyo sets
		// bCountDownKaijyo.
		if(bStartCountDown && !bCountDownKaijyo)
		{
			GC_GameManager.goMask.SetActive(true);
			setCountDownKaijyo();
		}
	}

	//押し入れクリア状態で移動
	public void setGoToOsiire14()
	{
		// Same sequence for Bg14, with backryousin hidden.
		AudioManager.instance._ALLSoundStop();
		AudioManager.instance._Play("stage_BGM3");
		bOsiireIn = true;
		ctrlFooterBtnShow(false);
		GC_GameManager.goBgTitle.SetActive(false);
		GameObject.Destroy(goBg);
		goBg = null;
		setBottomObj ("Game/Bg/Bg14", ref goBg );
		setObjBaseBgOsiire14();
		goBg.transform.FindChild("backryousin").gameObject.SetActive(false);
	}

	/// <summary>
	/// 背景移行終わり後の処理
	/// </summary>
	override protected void moveViewEndOption(int iBgNo)
	{
		// Every view change resets the yuurei tap count before the per-view footer setup.
		iYuureiTapCounter = 0;

		switch(iBgNo)
		{
		case (int)EnumBgNumber.Bg04:
			GC_GameManager.C_FooterBtn.goRight.SetActive(false);
			GC_GameManager.C_FooterBtn.goLeft.SetActive(false);
			break;
		case (int)EnumBgNumber.Bg05:
			GC_GameManager.C_FooterBtn.goRight.SetActive(false);
			GC_GameManager.C_FooterBtn.goLeft.SetActive(true);
			break;
		case (int)EnumBgNumber.Bg06:
			GC_GameManager.C_FooterBtn.goRight.SetActive(true);
			GC_GameManager.C_FooterBtn.goLeft.SetActive(true);
			break;
		case (int)EnumBgNumber.Bg09:
			GC_GameManager.C_FooterBtn.goRight.SetActive(true);
			GC_GameManager.C_FooterBtn.goLeft.SetActive(false);
			break;
		}


	}
	/// <summary>
	/// ステージスタート
	/// </summary>
	private IEnumerator scStgStart(float fTime)
	{
		// Waits fTime seconds, 5 from StartStg, then plays talk 1.
		yield return new WaitForSeconds ( fTime );
		ctrlTalk(1, true);
	}


	/// <summary>
	/// ペンライトを使用した時の処理
	/// </summary>
	private IEnumerator scUseItem5()
	{
		// Input is blocked for two seconds while the penlight object appears halfway through, then
		// talk 37 plays.
		setAllNotActive(true);
		chkCursor();
		yield return new WaitForSeconds ( 1 );
		setBottomObj("Game/Bg/penlight", ref goPenlight);
		yield return new WaitForSeconds ( 1 );
		setAllNotActive(false);
		ctrlTalk(37, true);
	}

	/// <summary>
	/// アイテム10使用
	/// </summary>
	private IEnumerator scUseItem10()
	{
		// After 0.1 seconds, talk 42 plays and item10 and all Item-tagged objects are removed
		// before the box is rebuilt.
		yield return new WaitForSeconds(0.1f);
		ctrlTalk(42, true);
		listItem.Remove("item10");
		GameObject.Destroy(GameObject.Find ( "item10icon(Clone)"));
		MyMethod.setDestroyTag("Item");
		setFirstItemBox();

	}

	/// <summary>
	/// のぞきあなを呼ぶ時で分岐
	/// </summary>
	public void setNozokiana()
	{
		// The first time the question popup shows; after scNozokianaAction has run, the game-over
		// coroutine starts instead.
		if(!bScNozokianaFirstAction)
		{
			ctrlFooterBtnShow(false);
			setBottomObj("Game/PopUp/nozokianaQuestion", ref goItemUseQuestion);
		}else
		{
			StartCoroutine("scJyuuketuEnd");
		}
	}

	/// <summary>
	/// のぞきあなのズームを有効にする
	/// </summary>
	public void setNozokianaZoom()
	{
		// Input is blocked and the zoom frames shown before the popup is removed and the action
		// starts.
		setAllNotActive(true);
		goBg.transform.FindChild("nozokianaZoom").gameObject.SetActive(true);
		goBg.transform.FindChild("nozokianaZoomFrame").gameObject.SetActive(true);
		GameObject.Destroy(goItemUseQuestion);
		goItemUseQuestion = null;
		StartCoroutine("scNozokianaAction");
	}



	/// <summary>
	/// 血を洗い流す
	/// </summary>
	public void setBloodClean()
	{
		// Disables the blood collider and starts its fade, shows the key under it and records the
		// cleaning for later rebuilds of Bg07 and Bg04.
		AudioManager.instance._Play("tapwater");
		GameObject.Destroy(goItemUseQuestion);
		goItemUseQuestion = null;
		goBg.transform.FindChild("blood").gameObject.GetComponent<BoxCollider>().enabled = false;
		goBg.transform.FindChild("blood").gameObject.GetComponent<TweenAlpha>().enabled = true;
		goBg.transform.FindChild("bloodunderkey").gameObject.SetActive(true);
		bBloodClean = true;
	}


	/// <summary>
	/// のぞきあなのアクション
	/// </summary>
	private IEnumerator scNozokianaAction()
	{
		// The zoom shows for one second, goYuurei appears, and one second later the zoom is
		// hidden, talk 35 plays and the first action is recorded.
		yield return new WaitForSeconds(1f);
		setBottomObj("Game/Bg/yuureiZm", ref goYuurei);
		yield return new WaitForSeconds(1);
		goBg.transform.FindChild("nozokianaZoom").gameObject.SetActive(false);
		goBg.transform.FindChild("nozokianaZoomFrame").gameObject.SetActive(false);
		ctrlTalk(35, true);
		setAllNotActive(false);
		bScNozokianaFirstAction = true;
	}	

	/// <summary>
	/// Stops both encount sounds, marks the countdown released and plays talk 6 two seconds later.
	/// </summary>
	public void setCountDownKaijyo()
	{
		GC_GameManager.goHeaderOff.SetActive(true);
		AudioManager.instance._Stop(new string[]{"encount_1"});
		AudioManager.instance._Stop(new string[]{"encount_2"});
		bCountDownKaijyo = true;
		StartCoroutine("scKaijyoTalk");
	}

	/// <summary>
	/// JYUUKETUの結末
	/// </summary>
	private IEnumerator scJyuuketuEnd()
	{
		// jyuuketueye shows for three seconds before setGameOver.
		goBg.transform.FindChild("jyuuketueye").gameObject.SetActive(true);
		yield return new WaitForSeconds(3f);
		setGameOver();
	}

	private IEnumerator scKaijyoTalk()
	{
		yield return new WaitForSeconds(2f);
		ctrlTalk(6, true);

	}

	protected override void destroyZmItemOpt()
	{
		// The hidden-item panel shows at most once, when a zoom closes after bKakusiItem23 is set.
		if(bKakusiItem23 && !bkakusiItemShow)
		{
			setTopObj ( "Common/kakusiItemPanel", ref goKakusiItemPanel );
			goKakusiItemPanel.GetComponent<TweenAlpha>().enabled = true;
			goKakusiItemPanel.transform.FindChild("kakusiItemName").GetComponent<UISprite>().spriteName = "kakushi_line_text4";
			bkakusiItemShow = true;
		}
	}

	private void setSnapGet()
	{
		// Closes the current zoom item before granting item13.
		destroyZmItem();
		ctrlGetItem(new string[]{"item13"});
	}


	/// <summary>
	/// 電話をニギル時のポップアップ
	/// </summary>
	public void setTakeTellPhonePopUp()
	{
		// Opens the phone question; setTakeTellPhone and setTalkTellPhoneNo are its two answers.
		setBottomObj("Game/PopUp/CallTellPhoneQuestion",ref goItemUseQuestion);
	}

	/// <summary>
	/// 電話受話アクション
	/// </summary>
	public void setTakeTellPhone()
	{
		// Plays talk 58 over a still placed in goZmBg with the gray screen.
		GameObject.Destroy(goItemUseQuestion);
		goItemUseQuestion = null;
		ctrlTalk(58, true);
		setBottomObj ( "Game/Bg/BgTakeTellPhoneStill", ref goZmBg );
		GC_GameManager.goGrayScreen.SetActive(true);
	}

	public void setTalkTellPhoneNo()
	{
		// Removes the question and plays talk 48.
		GameObject.Destroy(goItemUseQuestion);
		goItemUseQuestion = null;
		ctrlTalk(48, true);
	}

	/// <summary>
	/// Each call steps one dial by one and shows count_ plus its digit, then tests the combination.
	/// </summary>
	public void setDaiyaru(string[] strArrArgs)
	{
		AudioManager.instance._Play("cipher_tap");
		switch(strArrArgs[0].ToString())
		{
		case "4":
			// Ten taps wrap back to the start: 9 plus one gives 10, which is reset to 0.
			iDaiyaruCounterFour++;
			if(iDaiyaruCounterFour == 10)
			{
				iDaiyaruCounterFour = 0;
			}
			goZmBg.transform.FindChild("four").GetComponent<UISprite>().spriteName = "count_" + iDaiyaruCounterFour.ToString();
			break;
		case "3":
			iDaiyaruCounterThree++;
			if(iDaiyaruCounterThree == 10)
			{
				iDaiyaruCounterThree = 0;
			}
			goZmBg.transform.FindChild("three").GetComponent<UISprite>().spriteName = "count_" + iDaiyaruCounterThree.ToString();
			bDaiyaruThree = true;
			break;

		case "2":
			iDaiyaruCounterTwo++;
			if(iDaiyaruCounterTwo == 10)
			{
				iDaiyaruCounterTwo = 0;
			}
			goZmBg.transform.FindChild("two").GetComponent<UISprite>().spriteName = "count_" + iDaiyaruCounterTwo.ToString();
			bDaiyaruTwo = true;
			break;
		case "1":
			iDaiyaruCounterOne++;
			if(iDaiyaruCounterOne == 10)
			{
				iDaiyaruCounterOne = 0;
			}
			goZmBg.transform.FindChild("one").GetComponent<UISprite>().spriteName = "count_" + iDaiyaruCounterOne.ToString();
			bDaiyaruOne = true;
			break;
		}

		// The test waits until dials three, two and one have each been tapped; dial four already
		// starts at its required 0.
		if(!bDaiyaruThree || !bDaiyaruTwo || !bDaiyaruOne)
		{
			return;
		}

		// Opens at digits 0, 7, 4, 3; for example three needs seven taps, two four taps and one
		// three taps, with four left untouched or tapped ten times.
		if(iDaiyaruCounterFour == 0 && 
		   iDaiyaruCounterThree == 7 && 
		   iDaiyaruCounterTwo == 4 && 
		   iDaiyaruCounterOne == 3)
		{
			// Input is blocked until scDaiyaruLockOpen finishes.
			GC_GameManager.goAllNotActive.SetActive(true);
			StartCoroutine("scDaiyaruLockOpen");
		}

	}

	public void closeDaiyaru()
	{
		// Resets the digits but not the touched flags, so reopening starts at 0 with the
		// combination test already armed.
		AudioManager.instance._Play("cancel");
		iDaiyaruCounterFour = 0;
		iDaiyaruCounterThree = 0;
		iDaiyaruCounterTwo = 0;
		iDaiyaruCounterOne = 0;
		GameObject.Destroy(goZmBg);
		goZmBg = null;
		GC_GameManager.goGrayScreen.SetActive(false);
	}

	private IEnumerator scDaiyaruLockOpen()
	{
		// After one second the dial zoom is replaced by the open zoom, the digits reset, talk 3
		// plays and the lock stays open.
		yield return new WaitForSeconds(1f);
		AudioManager.instance._Play("cipher_release");
		iDaiyaruCounterFour = 0;
		iDaiyaruCounterThree = 0;
		iDaiyaruCounterTwo = 0;
		iDaiyaruCounterOne = 0;
		GameObject.Destroy(goZmBg);
		goZmBg = null;
		setBottomObj("Game/ZmBg/bgzoom_daiyaruOpen", ref goZmBg);
		GC_GameManager.goHeaderOff.SetActive(true);
		ctrlTalk(3, true);
		bDaiyaruLockOpen = true;
		GC_GameManager.goAllNotActive.SetActive(false);
	}

	/// <summary>
	/// カレンダーを見る処理
	/// </summary>
	public void setKarendaAction()
	{
		// The counter starts at 1. Taps two, three and four show pages 2 to 4, and the fourth tap
		// reaches 5, which closes the zoom and resets to 1.
		AudioManager.instance._Play("calendar");
		iKarendaCounter++;
		if(iKarendaCounter == 5)
		{
			iKarendaCounter = 1;
			GameObject.Destroy(goZmBg);
			goZmBg = null;
			GC_GameManager.goGrayScreen.SetActive(false);
		}else
		{
			goZmBg.GetComponent<UISprite>().spriteName = "bgzoom_14_1_" + iKarendaCounter.ToString();
		}
	}

	private IEnumerator scYuureiMove()
	{
		// Input is blocked for four seconds, with yuurei3 appearing and moving after two, then
		// talk 8 plays.
		GC_GameManager.goAllNotActive.SetActive(true);
		yield return new WaitForSeconds(2);
		AudioManager.instance._Play("white_shadow");
		setBottomObj ( "Game/Bg/yuurei3", ref goYuurei );
		goYuurei.GetComponent<TweenPosition>().enabled = true;
		yield return new WaitForSeconds(2);
		GC_GameManager.goAllNotActive.SetActive(false);
		ctrlTalk(8, true);
	}

	/// <summary>
	/// 9への階段登るアクション
	/// </summary>
	private IEnumerator scKaidanTo9()
	{
		// The stair sound plays and after 1.8 seconds the old view is destroyed and view 9 built.
		AudioManager.instance._Play("stair_1");
		yield return new WaitForSeconds(1.8f);
		GameObject.Destroy(goBg);
		goBg = null;
		moveView(new string[]{"9"});
	}

	/// <summary>
	/// 10への階段登るアクション
	/// </summary>
	private IEnumerator scKaidanTo10()
	{
		AudioManager.instance._Play("stair_2");
		yield return new WaitForSeconds(1.8f);
		GameObject.Destroy(goBg);
		goBg = null;
		moveView(new string[]{"10"});
	}

	override protected void setNextTalkOpt(string[] strArrArgs)
	{

		// Ignored while the typing animation is still running, so the music box starts only once
		// talk 40 is fully shown.
		if(ttTypingText.bAnimeStatus)
		{
			return;
		}

		if(strArrArgs[0].ToString() == "40")
		{
			StartCoroutine("scOrugoruHideButton");
		}
	}

	private IEnumerator scOrugoruHideButton()
	{
		// The tap prompt is hidden for 11 seconds while the music box plays, so the talk cannot be
		// advanced during it.
		GC_GameManager.C_TalkObj.goTap.SetActive(false);
		AudioManager.instance._Play("musicbox_BGM");
		yield return new WaitForSeconds(11);

		GC_GameManager.C_TalkObj.goTap.SetActive(true);
	}
}
