/*
 * Drives one stage of a room-escape game as a StgBase subclass: StartStg builds the opening scene
 * (Bg02 with the BgOsiire overlay on top and bOsiireIn set), registers the stage sounds and
 * schedules talk 1 after five seconds, and the overridden hooks then handle moves and taps. Each
 * background has a setObjBaseBgN that loads its prefab into goBg and a setObjOpteBgN that shows or
 * hides its children and footer arrows from the stage flags, while setFooterBtnParamOpt binds
 * those arrows to moveView targets for the current iNowBg. Taps arrive as string keys in
 * setBgCollider and setPlayCameraTap, finished talks arrive as ids in setEndTalkOption, and item
 * use runs through setItemGousei and the popup handlers. The bool fields and listItem are the
 * state these handlers share; goBg is swapped by destroying it and loading another prefab, and
 * goItemUseQuestion holds whichever confirmation popup is open.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using MyLib;

/// <summary>
/// Most fields below are flags that one handler sets and a later setObjOpteBgN or tap handler
/// reads, so the order in which the player triggers events decides what each background shows.
/// </summary>
public class Stg3 : StgBase {

	// 追加チェック用。

	// ゲームスタート用変数
	GameObject goBgOsiire;				// 押入れ背景
	/// <summary>
	/// Created only by scNozokianaAction; every setObjOpteBgN that touches it destroys it and sets
	/// it back to null, and tapYuurei reads it without a null check.
	/// </summary>
	GameObject goYuurei;				// 幽霊
	int iOsiireTouchCouter;				// 押入れタップカウンター
	TweenPosition twpPhoneTalk;			// スマホ会話用
	/// <summary>
	/// Cycles 0, 1, 2 and back to 0 in tapYuurei; moveViewEndOption resets it to 0 on every move,
	/// so the three-tap sequence restarts in each new view.
	/// </summary>
	int iYuureiTapCounter;				// 幽霊アニメ回数
	/// <summary>
	/// Lets closeSNSOpt tell the first close of SNS 6 (which starts talk 5) from later closes
	/// (which only release the header mask).
	/// </summary>
	bool bFirstSNSFinished;				// 一度目のSNS終了後かどうか

	// アイテムアクション用変数
	GameObject goItemUseQuestion;		// アイテム使用確認ポップアップ
	/// <summary>
	/// Set at the end of scUseItem10; it makes the senmenjyo tap move to view 7 instead of talking,
	/// and makes setObjOpteBg6 hide onepeace on later visits.
	/// </summary>
	bool bUseItem10;					// アイテム10使用済かどうか
	/// <summary>
	/// Set by setItem11UseAction; keeps kutubera hidden on Bg05 after item11 has left listItem,
	/// because the listItem check alone would show it again.
	/// </summary>
	bool bUseItem11;					// アイテム11使用済かどうか
	/// <summary>
	/// Guards talk 11 in setObjOpteBg9 so it plays on the first Bg09 visit after Bg08 has been seen
	/// and never again.
	/// </summary>
	bool bAkaiitoTalk;					// アイテム10をタップで赤い糸会話
	/// <summary>
	/// Set once by destroyZmItemOpt when item13 is held; it then drives the dennwa object on Bg01,
	/// talk 57 in setObjOpteBg1 and the birthdaycard on Bg02.
	/// </summary>
	bool bCallTalk;						// 着信会話
	bool bScTVOFFTalk;					// TVOFF会話
	/// <summary>
	/// Set to true only after talk 9 in scTVOFFTalk; setGoToOsiire turns the TV sprites off and
	/// returns early while this is still false.
	/// </summary>
	bool bTVStatus;						// TVのオンオフ状態
	bool bUseItem2ToYuurei;				// アイテム2使用後の指定幽霊場所（Bg08なら9Pへ）
	/// <summary>
	/// Filled by scUseItem5 with the penlight prefab.
	/// </summary>
	GameObject goPenlight;				// ペンライトで見える幽霊
	bool bItem6Gousei;					// アイテム6合成かどうか
	/// <summary>
	/// Set when item8 and item9 are combined; both items are then removed from listItem, so this
	/// flag is what keeps sio and water hidden afterwards.
	/// </summary>
	bool bItem9Gousei;					// アイテム9合成かどうか
	/// <summary>
	/// Set the first time the closet is opened while onnnanoko is visible; setGoToOsiire uses it to
	/// turn the TV and onnnanoko back on when the closet scene is rebuilt.
	/// </summary>
	bool bOnePeaceTvIn;					// ワンピースのTV会話済かどうか
	/// <summary>
	/// Set at the end of scNozokianaAction; afterwards setNozokiana goes straight to scJyuuketuEnd
	/// and the ribingu camera tap takes the still_hand branch while the countdown has not started.
	/// </summary>
	bool bScNozokianaFirstAction;		// のぞきあな一度目クリック済かどうか

	/// <summary>
	/// Stage 3 does nothing at the awake stage.
	/// </summary>
	protected override void AwakeStg() {

	}

	//-----------------------------------------------
	// 本編スタート処理
	//-----------------------------------------------
    protected override void StartStg() {

		// 初期設定
		iNowBg = (int)EnumBgNumber.Bg01;								// 現在のBG番号
		// setOsiireOpen treats 5 as "not yet allowed": with this value the first closet tap plays
		// talk 25 and returns without toggling the doors.
		iPhoneTalkState = 5;					// スマホの会話状態
		// Builds the item box from listItem; the same call is repeated after every change to
		// listItem so the icons follow the list.
		setFirstItemBox();						// アイテムボックスセット

		// オブジェクトセット
		setBottomObj("Game/Bg/Bg02",ref goBg);						// 初期BG1設定
		// The TVSuna flag, the TVSuna component and the sprite are all switched off together;
		// setGoToOsiire repeats this same three-step shutdown whenever it rebuilds Bg02.
		GameObject.Find("TVOn").GetComponent<TVSuna>().bTvSuna = false;	// テレビの砂嵐OFF対応
		GameObject.Find("TVOn").GetComponent<TVSuna>().enabled = false;	// テレビの砂嵐OFF対応
		GameObject.Find("TVOn").GetComponent<UISprite>().enabled = false;	// テレビの砂嵐OFF対応
		// The closet overlay is loaded into its own field, goBgOsiire, so it stays separate from
		// goBg and survives when goBg is destroyed and rebuilt.
		setObjBaseBgOsiire ();												// 押入れ背景セット
		// While this is true, taps on katen are ignored; Out and the Out/OutBg13 camera taps clear
		// it, and setGoToOsiire and setGoToOsiire13 set it again.
		bOsiireIn = true;						// 押入れ状態をON

		GC_GameManager.goStgTitle.GetComponent<UISprite>().spriteName
				 = "stage_title3";				// ステージタイトルセット
		GC_GameManager.goHeaderOff.SetActive (true);		// ヘッダー非アクティブ化
		GC_GameManager.goMask.SetActive (true);		// マスクセット
		// Runs before the start coroutine is scheduled; the coroutine's ctrlTalk(1) only comes
		// after its 5-second wait.
		setCsvData();							// CSV読み込み

		// コルーチン
		StartCoroutine ("scStg3Start",5.0f);

		// SE, BGMセットして再生
		AudioManager.instance._SetData("stage_BGM1",enumSoundType.BGM,false,0.5f,true);
		// stage_BGM3 is the only track started here; the Out and OutBg13 camera taps switch to
		// stage_BGM1, and setGoToOsiire and setGoToOsiire13 switch back.
		AudioManager.instance._SetData("stage_BGM3",enumSoundType.BGM,false,0.3f,true);
		AudioManager.instance._SetData("water_salt",enumSoundType.SE,false,0.3f,false);
		AudioManager.instance._SetData("shoehorn",enumSoundType.SE,false,0.3f,false);
		AudioManager.instance._SetData("door_close",enumSoundType.SE,false,1.0f,false);
		// phone_call is started by talk 69 in setNextTalkOpt and stopped by talk 49 or by
		// setTakeTellPhone.
		AudioManager.instance._SetData("phone_call",enumSoundType.SE,false,0.3f,true);
		AudioManager.instance._SetData("phone_receive",enumSoundType.SE,false,0.3f,false);
		AudioManager.instance._SetData("breath",enumSoundType.SE,false,1.0f,false);
		AudioManager.instance._SetData("stage_BGM2",enumSoundType.BGM,false,0.5f,true);
		AudioManager.instance._Play("stage_BGM3");
	}
	
	//-----------------------------------------------
	// BG1 ベースBGセット処理
	//-----------------------------------------------
	protected override void setObjBaseBg1() {

		// 初期BGセット
		setBottomObj("Game/Bg/Bg01",ref goBg);

		// BGタイトルセット
		GC_GameManager.goBgTitle.SetActive(true);
		// Every setObjBaseBgN follows this pattern: load the prefab into goBg, activate the title
		// object, then set its sprite name to stageN.
		GC_GameManager.goBgTitle.GetComponent<UISprite>().spriteName
			 = "stage1";
	}

	//-----------------------------------------------
	// BG Option セット処理
	//-----------------------------------------------
	protected override void setObjOpteBg1() {

		// 幽霊が削除済でなければ削除する
		if (goYuurei!=null) {

			// The null check makes repeated entries harmless, and nulling the field right away
			// lets later checks see the object as gone while Unity finishes the destroy at frame
			// end.
			Object.Destroy(goYuurei);
			goYuurei = null;
		}

		// Both the sprite and the collider are switched on, so ToOsiire becomes visible and
		// tappable together.
		goBg.transform.FindChild("ToOsiire").gameObject.GetComponent<UISprite>().enabled = true;
		goBg.transform.FindChild("ToOsiire").gameObject.GetComponent<BoxCollider>().enabled = true;

		// All footer buttons are hidden first and then parent, right and left are turned back on,
		// leaving all three visible on Bg01.
		ctrlFooterBtnShow(false);					// フッターボタン非アクティブ化
		GC_GameManager.C_FooterBtn.goParrent.SetActive(true);					// フッターボタンアクティブ化
		GC_GameManager.C_FooterBtn.goRight.SetActive(true);					// フッターボタンアクティブ化
		GC_GameManager.C_FooterBtn.goLeft.SetActive(true);					// フッターボタンアクティブ化

		// When bGameOver is set the method stops after the footer setup, so talk 57 and the dennwa
		// object are not brought up.
		if (bGameOver) {

			return;
		}

		// After the call talk, every return to Bg01 replays talk 57 and shows dennwa.
		if (bCallTalk) {

			ctrlTalk(57,true);							// 会話制御	
			goBg.transform.FindChild ("dennwa").gameObject.SetActive (true);
		}

	}


	private void setObjBaseBgOsiire() {

		// Fills goBgOsiire; setOsiireOpen and the Out handlers then work on this object's
		// OsiireClose, OsiireOpen and ToOut children.
		setBottomObj("Game/Bg/BgOsiire",ref goBgOsiire);// 背景１セット（デフォルト非アクティブ）

	}

	private void setObjBaseBgOsiire13() {

		// Same field as setObjBaseBgOsiire but a different prefab; setOsiire2Open works on this
		// version.
		setBottomObj("Game/Bg/BgOsiire2",ref goBgOsiire);// 背景１３セット（デフォルト非アクティブ）
	}

	//-----------------------------------------------
	// BG2 ベースBGセット処理
	//-----------------------------------------------
	protected override void setObjBaseBg2() {

		// 初期BGセット
		setBottomObj("Game/Bg/Bg02",ref goBg);

		// BGタイトルセット
		GC_GameManager.goBgTitle.SetActive(true);
		GC_GameManager.goBgTitle.GetComponent<UISprite>().spriteName
			 = "stage2";

	}
	
	//-----------------------------------------------
	// BG Option セット処理
	//-----------------------------------------------
	protected override void setObjOpteBg2() {

		// The TV is switched off each time Bg02's options are set.
		setTvOnOff (false);							// テレビ非アクティブ化

		GC_GameManager.C_FooterBtn.goParrent.SetActive(true);					// フッターボタンアクティブ化
		GC_GameManager.C_FooterBtn.goLeft.SetActive(true);					// フッターボタンアクティブ化
		GC_GameManager.C_FooterBtn.goRight.SetActive(true);					// フッターボタンアクティブ化

		// アイテム22がまだ取れてなくて着信会話済みなら誕生日カード表示
		if (!bKakusiItem22 && bCallTalk) {

			// Shown while item22 is not yet taken; the birthday tap with item11 sets bKakusiItem22
			// and hides it again, so it does not come back.
			goBg.transform.FindChild("birthdaycard").gameObject.SetActive(true);

		}

	
	}

	//-----------------------------------------------
	// BG3 ベースBGセット処理
	//-----------------------------------------------
	protected override void setObjBaseBg3() {

		// 初期BGセット
		setBottomObj("Game/Bg/Bg03",ref goBg);

		// BGタイトルセット
		GC_GameManager.goBgTitle.SetActive(true);
		GC_GameManager.goBgTitle.GetComponent<UISprite>().spriteName
			 = "stage3";
	}
	
	//-----------------------------------------------
	// BG Option セット処理
	//-----------------------------------------------
	protected override void setObjOpteBg3() {

		// 幽霊が削除済でなければ削除する
		if (goYuurei!=null) {
			
			// Leaving the goYuurei object alive across views would let tapYuurei and the tweens
			// act in the wrong background.
			Object.Destroy(goYuurei);
			goYuurei = null;
		}

		// アイテム8未ゲット＆9合成されてなければ塩セット
		if (!listItem.Contains("item8") && !bItem9Gousei) {

			// Example: after combining, item8 is gone from listItem but bItem9Gousei is true, so
			// sio still stays hidden.
			goBg.transform.FindChild("sio").gameObject.SetActive(true);

		}

		// ToBg04 is activated on every Bg03 options pass.
		goBg.transform.FindChild ("ToBg04").gameObject.SetActive (true);
		ctrlFooterBtnShow(false);					// フッターボタン非アクティブ化
		GC_GameManager.C_FooterBtn.goParrent.SetActive(true);					// フッターボタンアクティブ化
		GC_GameManager.C_FooterBtn.goRight.SetActive(true);					// フッターボタンアクティブ化
		GC_GameManager.C_FooterBtn.goLeft.SetActive(true);					// フッターボタンアクティブ化
	
	}

	//-----------------------------------------------
	// BG4 ベースBGセット処理
	//-----------------------------------------------
	protected override void setObjBaseBg4() {

		// 初期BGセット
		setBottomObj("Game/Bg/Bg04",ref goBg);


		// BGタイトルセット
		GC_GameManager.goBgTitle.SetActive(true);
		GC_GameManager.goBgTitle.GetComponent<UISprite>().spriteName
			 = "stage4";

	}
	
	//-----------------------------------------------
	// BG Option セット処理
	//-----------------------------------------------
	protected override void setObjOpteBg4() {

		// アイテム9未ゲット＆9合成されてなければ水セット
		if (!listItem.Contains("item9") && !bItem9Gousei) {

			// Unlike sio, water is set in both branches, so its visibility always follows the
			// current listItem and combine flag.
			goBg.transform.FindChild("water").gameObject.SetActive(true);

		}
		else {

			goBg.transform.FindChild("water").gameObject.SetActive(false);
		}
	}

	//-----------------------------------------------
	// BG5 ベースBGセット処理
	//-----------------------------------------------
	protected override void setObjBaseBg5() {

		// 初期BGセット
		setBottomObj("Game/Bg/Bg05",ref goBg);

		// BGタイトルセット
		GC_GameManager.goBgTitle.SetActive(true);
		GC_GameManager.goBgTitle.GetComponent<UISprite>().spriteName
			 = "stage5";

	}
	
	//-----------------------------------------------
	// BG Option セット処理
	//-----------------------------------------------
	protected override void setObjOpteBg5() {

		// 幽霊が削除済でなければ削除する
		if (goYuurei!=null) {
			
			Object.Destroy(goYuurei);
			goYuurei = null;
		}

		// Disables the genkan collider on every Bg05 options pass.
		goBg.transform.FindChild("genkan").gameObject.GetComponent<BoxCollider>().enabled = false;

		// アイテム11未ゲット＆未使用なら靴べらセット
		if (!listItem.Contains("item11") && 
			!bUseItem11) {

			// kutubera appears only while item11 is neither held nor used; picking it up adds
			// item11, and using it sets bUseItem11.
			goBg.transform.FindChild("kutubera").gameObject.SetActive(true);

		}

		// Bg05 shows only the left arrow, matching setFooterBtnParamOpt, which binds only the left
		// button (to view 6) for Bg05.
		GC_GameManager.C_FooterBtn.goParrent.SetActive(true);					// フッターボタンアクティブ化
		GC_GameManager.C_FooterBtn.goRight.SetActive(false);					// フッターボタンアクティブ化
		GC_GameManager.C_FooterBtn.goLeft.SetActive(true);					// フッターボタンアクティブ化
	
	}

	//-----------------------------------------------
	// BG6 ベースBGセット処理
	//-----------------------------------------------
	protected override void setObjBaseBg6() {

		// 初期BGセット
		setBottomObj("Game/Bg/Bg06",ref goBg);

		// BGタイトルセット
		GC_GameManager.goBgTitle.SetActive(true);
		GC_GameManager.goBgTitle.GetComponent<UISprite>().spriteName
			 = "stage6";


	}
	
	//-----------------------------------------------
	// BG Option セット処理
	//-----------------------------------------------
	protected override void setObjOpteBg6() {

		// The door sprite is set before the bGameOver return, so it changes even on the reset
		// path.
		goBg.transform.FindChild("tobira").gameObject.GetComponent<UISprite>().spriteName
			 = "bg06_1";		// 扉画像のみ変更

		// 初期化処理なら
		if (bGameOver) {

			// On the bGameOver path the onepeace and footer logic below is skipped.
			return;
		}

		// 初回BG表示処理
		if (!bFirstShowPlaceBg06) {

			// On the first visit onepeace is shown and talk 6 starts; on later visits it is hidden
			// only once item10 has been used, otherwise left as the prefab has it.
			goBg.transform.FindChild("onepeace").gameObject.SetActive(true);
			ctrlTalk(6,true);			// 会話制御	

		}
		// 初回以外で、アイテム10使用済なら

		else if (bUseItem10) {

			// After item10 has been used, talk 42's end fades onepeace out, and this keeps it
			// hidden on later visits.
			goBg.transform.FindChild("onepeace").gameObject.SetActive(false);

		}

		// Footer parent, right and left are all activated here, after the bGameOver check.
		GC_GameManager.C_FooterBtn.goParrent.SetActive(true);					// フッターボタンアクティブ化
		GC_GameManager.C_FooterBtn.goRight.SetActive(true);					// フッターボタンアクティブ化
		GC_GameManager.C_FooterBtn.goLeft.SetActive(true);					// フッターボタンアクティブ化
	}

	//-----------------------------------------------
	// BG7 ベースBGセット処理
	//-----------------------------------------------
	protected override void setObjBaseBg7() {

		// 初期BGセット
		setBottomObj("Game/Bg/Bg07",ref goBg);
		
		// BGタイトルセット
		GC_GameManager.goBgTitle.SetActive(true);
		GC_GameManager.goBgTitle.GetComponent<UISprite>().spriteName
			 = "stage7";
	}

	//-----------------------------------------------
	// BG Option セット処理
	//-----------------------------------------------
	protected override void setObjOpteBg7() {

		// Bg07 shows only the left arrow, which setFooterBtnParamOpt binds to view 8.
		GC_GameManager.C_FooterBtn.goParrent.SetActive(true);					// フッターボタンアクティブ化
		GC_GameManager.C_FooterBtn.goRight.SetActive(false);					// フッターボタンアクティブ化
		GC_GameManager.C_FooterBtn.goLeft.SetActive(true);					// フッターボタンアクティブ化

	}

	//-----------------------------------------------
	// BG8 ベースBGセット処理
	//-----------------------------------------------
	protected override void setObjBaseBg8() {

		// 初期BGセット
		setBottomObj("Game/Bg/Bg08",ref goBg);

		// BGタイトルセット
		GC_GameManager.goBgTitle.SetActive(true);
		GC_GameManager.goBgTitle.GetComponent<UISprite>().spriteName
			 = "stage8";
	}
	
	//-----------------------------------------------
	// BG Option セット処理
	//-----------------------------------------------
	protected override void setObjOpteBg8() {

		// Bg08 shows only the right arrow, which setFooterBtnParamOpt binds to view 7.
		GC_GameManager.C_FooterBtn.goParrent.SetActive(true);					// フッターボタンアクティブ化
		GC_GameManager.C_FooterBtn.goRight.SetActive(true);					// フッターボタンアクティブ化
		GC_GameManager.C_FooterBtn.goLeft.SetActive(false);					// フッターボタンアクティブ化

		// 初回BG表示処理
		if (!bFirstShowPlaceBg08) {

			// Talk 9 starts only while bFirstShowPlaceBg08 is still false.
			ctrlTalk(9,true);			// 会話制御	

		}
		
	}

	//-----------------------------------------------
	// BG9 ベースBGセット処理
	//-----------------------------------------------
	protected override void setObjBaseBg9() {

		// 初期BGセット
		setBottomObj("Game/Bg/Bg09",ref goBg);

		// BGタイトルセット
		GC_GameManager.goBgTitle.SetActive(true);
		GC_GameManager.goBgTitle.GetComponent<UISprite>().spriteName
			 = "stage9";
	}
	
	//-----------------------------------------------
	// BG Option セット処理
	//-----------------------------------------------
	protected override void setObjOpteBg9() {

		// 幽霊が削除済でなければ削除する
		if (goYuurei!=null) {
			
			// Any yuurei object left from an earlier view is removed before this view sets up.
			Object.Destroy(goYuurei);
			goYuurei = null;
		}

		// BG8表示済＆赤い糸会話がまだなら
		if (bFirstShowPlaceBg08 && !bAkaiitoTalk) {

			// Both branches show akaiito once Bg08 has been seen; only the first of them plays
			// talk 11, and the flag it sets sends every later visit to the second branch.
			goBg.transform.FindChild("akaiito").gameObject.SetActive(true);
			ctrlTalk(11,true);			// 会話制御	
			bAkaiitoTalk = true;		// 赤い糸会話済

		}

		// BG8表示済で、赤い糸会話済なら
		else if (bFirstShowPlaceBg08 && bAkaiitoTalk) {

			// Before Bg08 has been seen neither branch runs and akaiito keeps its prefab state.
			goBg.transform.FindChild("akaiito").gameObject.SetActive(true);

		}

	}

	//-----------------------------------------------
	// BG10 ベースBGセット処理
	//-----------------------------------------------
	protected override void setObjBaseBg10() {

		// 初期BGセット
		setBottomObj("Game/Bg/Bg10",ref goBg);

		// BGタイトルセット
		GC_GameManager.goBgTitle.SetActive(true);
		GC_GameManager.goBgTitle.GetComponent<UISprite>().spriteName
			 = "stage10";
	}
	
	//-----------------------------------------------
	// BG Option セット処理
	//-----------------------------------------------
	protected override void setObjOpteBg10() {

		// 幽霊が削除済でなければ削除する
		if (goYuurei!=null) {
			
			// Any yuurei object left from an earlier view is removed before this view sets up.
			Object.Destroy(goYuurei);
			goYuurei = null;
		}

		// Bg10 shows only the left arrow, which setFooterBtnParamOpt binds to view 11.
		GC_GameManager.C_FooterBtn.goParrent.SetActive(true);					// フッターボタンアクティブ化
		GC_GameManager.C_FooterBtn.goRight.SetActive(false);					// フッターボタンアクティブ化
		GC_GameManager.C_FooterBtn.goLeft.SetActive(true);					// フッターボタンアクティブ化

	}

	//-----------------------------------------------
	// BG11 ベースBGセット処理
	//-----------------------------------------------
	protected override void setObjBaseBg11() {

		// 初期BGセット
		setBottomObj("Game/Bg/Bg11",ref goBg);

		// BGタイトルセット
		GC_GameManager.goBgTitle.SetActive(true);
		GC_GameManager.goBgTitle.GetComponent<UISprite>().spriteName
			 = "stage11";
	}
	
	//-----------------------------------------------
	// BG Option セット処理
	//-----------------------------------------------
	protected override void setObjOpteBg11() {

		// 幽霊が削除済でなければ削除する
		if (goYuurei!=null) {
			
			// Any yuurei object left from an earlier view is removed before this view sets up.
			Object.Destroy(goYuurei);
			goYuurei = null;
		}

		// Bg11 shows only the right arrow, which setFooterBtnParamOpt binds to view 10.
		GC_GameManager.C_FooterBtn.goParrent.SetActive(true);					// フッターボタンアクティブ化
		GC_GameManager.C_FooterBtn.goRight.SetActive(true);					// フッターボタンアクティブ化
		GC_GameManager.C_FooterBtn.goLeft.SetActive(false);					// フッターボタンアクティブ化

	}

	//-----------------------------------------------
	// BG12 ベースBGセット処理
	//-----------------------------------------------
	protected override void setObjBaseBg12() {

		// 初期BGセット
		setBottomObj("Game/Bg/Bg12",ref goBg);
		
		// BGタイトルセット
		GC_GameManager.goBgTitle.SetActive(true);
		GC_GameManager.goBgTitle.GetComponent<UISprite> ().spriteName
			 = "stage12";
	}
	
	//-----------------------------------------------
	// BG Option セット処理
	//-----------------------------------------------
	protected override void setObjOpteBg12() {

		// 幽霊が削除済でなければ削除する
		if (goYuurei != null) {

			// Any yuurei object left from an earlier view is removed before this view sets up.
			Object.Destroy (goYuurei);
			goYuurei = null;
		}

		// Bg12 shows only the left arrow, which setFooterBtnParamOpt binds to view 13.
		GC_GameManager.C_FooterBtn.goParrent.SetActive(true);					// フッターボタンアクティブ化
		GC_GameManager.C_FooterBtn.goRight.SetActive(false);					// フッターボタンアクティブ化
		GC_GameManager.C_FooterBtn.goLeft.SetActive(true);					// フッターボタンアクティブ化

		// アイテム１２がまだなら
		if (!listItem.Contains ("item12")) {

			// orugoru stays visible until item12 is in listItem, whether item12 came from the
			// orugoru tap or from setItem11UseAction.
			goBg.transform.FindChild ("orugoru").gameObject.SetActive (true);
		}
		else {

			// Hidden in the else branch, so orugoru's visibility always follows listItem.
			goBg.transform.FindChild ("orugoru").gameObject.SetActive (false);
		}

	}

	//-----------------------------------------------
	// BG13 ベースBGセット処理
	//-----------------------------------------------
	protected override void setObjBaseBg13() {

		// 初期BGセット
		setBottomObj("Game/Bg/Bg13",ref goBg);

		// BGタイトルセット
		GC_GameManager.goBgTitle.SetActive(true);
		GC_GameManager.goBgTitle.GetComponent<UISprite>().spriteName
			= "stage13";
	}

	//-----------------------------------------------
	// BG Option セット処理
	//-----------------------------------------------
	protected override void setObjOpteBg13() {

		// 幽霊が削除済でなければ削除する
		if (goYuurei!=null) {
			
			// Any yuurei object left from an earlier view is removed before this view sets up.
			Object.Destroy(goYuurei);
			goYuurei = null;
		}

		// Bg13 shows only the right arrow, bound to view 12; the OutBg13 camera tap reuses this
		// method.
		GC_GameManager.C_FooterBtn.goParrent.SetActive(true);					// フッターボタンアクティブ化
		GC_GameManager.C_FooterBtn.goRight.SetActive(true);					// フッターボタンアクティブ化
		GC_GameManager.C_FooterBtn.goLeft.SetActive(false);					// フッターボタンアクティブ化

	}

	//-----------------------------------------------
	// フッターボタン　パラメータセットオプション
	//-----------------------------------------------
	protected override void setFooterBtnParamOpt() {

		// 各背景タイトルごとにセット
		switch (iNowBg) {

		// Bg01 to Bg03 form a ring: Bg01 goes left to 2 and right to 3, Bg02 goes left to 3 and
		// right to 1, Bg03 goes left to 1 and right to 2.
		case (int)EnumBgNumber.Bg01:
			MyLib.MyMethod.setBm (ref GC_GameManager.C_FooterBtn.goLeft, "moveView", MyDT.EnumBtnTarget.SceneManager, new string[]{ "2" }, false);
			MyLib.MyMethod.setBm (ref GC_GameManager.C_FooterBtn.goRight, "moveView", MyDT.EnumBtnTarget.SceneManager, new string[]{ "3" },false);
			break;

		case (int)EnumBgNumber.Bg02:
			MyLib.MyMethod.setBm (ref GC_GameManager.C_FooterBtn.goLeft, "moveView", MyDT.EnumBtnTarget.SceneManager, new string[]{ "3" },false);
			MyLib.MyMethod.setBm (ref GC_GameManager.C_FooterBtn.goRight, "moveView", MyDT.EnumBtnTarget.SceneManager, new string[]{ "1" },false);
			break;

		case (int)EnumBgNumber.Bg03:
			MyLib.MyMethod.setBm (ref GC_GameManager.C_FooterBtn.goLeft, "moveView", MyDT.EnumBtnTarget.SceneManager, new string[]{ "1" },false);
			MyLib.MyMethod.setBm (ref GC_GameManager.C_FooterBtn.goRight, "moveView", MyDT.EnumBtnTarget.SceneManager, new string[]{ "2" },false);
			break;
		//ここから幽霊
		case (int)EnumBgNumber.Bg05:
			// Only the left button is bound on Bg05; the right one keeps its previous binding but
			// setObjOpteBg5 and moveViewEndOption hide it.
			MyLib.MyMethod.setBm (ref GC_GameManager.C_FooterBtn.goLeft, "moveView", MyDT.EnumBtnTarget.SceneManager, new string[]{ "6" },false);
			break;

		// Bg06 is the hub of this group: left leads to 9 and right back to 5.
		case (int)EnumBgNumber.Bg06:
			MyLib.MyMethod.setBm (ref GC_GameManager.C_FooterBtn.goLeft, "moveView", MyDT.EnumBtnTarget.SceneManager, new string[]{ "9" },false);
			MyLib.MyMethod.setBm (ref GC_GameManager.C_FooterBtn.goRight, "moveView", MyDT.EnumBtnTarget.SceneManager, new string[]{ "5" },false);
			break;

		// The remaining cases bind a single button each, as pairs 7 and 8, 10 and 11, 12 and 13,
		// plus 9 back to 6; Bg04 has no case, so its buttons keep their old targets and
		// moveViewEndOption hides both.
		case (int)EnumBgNumber.Bg07:
			MyLib.MyMethod.setBm (ref GC_GameManager.C_FooterBtn.goLeft, "moveView", MyDT.EnumBtnTarget.SceneManager, new string[]{ "8" },false);
			break;

		case (int)EnumBgNumber.Bg08:
			MyLib.MyMethod.setBm (ref GC_GameManager.C_FooterBtn.goRight, "moveView", MyDT.EnumBtnTarget.SceneManager, new string[]{ "7" },false);
			break;

		case (int)EnumBgNumber.Bg09:
			MyLib.MyMethod.setBm (ref GC_GameManager.C_FooterBtn.goRight, "moveView", MyDT.EnumBtnTarget.SceneManager, new string[]{ "6" },false);
			break;

		case (int)EnumBgNumber.Bg10:
			MyLib.MyMethod.setBm(ref GC_GameManager.C_FooterBtn.goLeft, "moveView", MyDT.EnumBtnTarget.SceneManager, new string[]{ "11" },false);
			break;

		case (int)EnumBgNumber.Bg11:
			MyLib.MyMethod.setBm(ref GC_GameManager.C_FooterBtn.goRight, "moveView", MyDT.EnumBtnTarget.SceneManager, new string[]{ "10" },false);
			break;

		case (int)EnumBgNumber.Bg12:
			MyLib.MyMethod.setBm(ref GC_GameManager.C_FooterBtn.goLeft, "moveView", MyDT.EnumBtnTarget.SceneManager, new string[]{ "13" },false);
			break;
		case (int)EnumBgNumber.Bg13:
			MyLib.MyMethod.setBm(ref GC_GameManager.C_FooterBtn.goRight, "moveView", MyDT.EnumBtnTarget.SceneManager, new string[]{ "12" },false);
			break;
		}
	}
		

	//-----------------------------------------------
	// 壁コライダーオプション
	//-----------------------------------------------
	protected override void setBgCollider(string[] strArrArg) {

		// Dispatches on the tapped collider's key; keys with no case do nothing.
		switch (strArrArg[0]) {

			// カーテンタップ時
		case "katen":

			// 押入れ中は何もしない
			if (bOsiireIn) {
			
				// Inside the closet the curtain cannot be toggled, and no sound plays.
				return;
			}

			AudioManager.instance._Play("curtain");
		
			// Toggles between bg02_1 and bg02_2; any other current name turns into bg02_1.
			if (goBg.transform.FindChild("katen").GetComponent<UISprite>().spriteName == "bg02_1") {

				goBg.transform.FindChild("katen").GetComponent<UISprite>().spriteName = "bg02_2";
			}
			else {

				goBg.transform.FindChild("katen").GetComponent<UISprite>().spriteName = "bg02_1";
			}
		
			break;

		// 玄関へ
		case "ToGenkan":

			// ToGenkan goes to view 5 through moveView.
			moveView(new string[]{"5"});
			break;

		// 台所へ
		case "kitchen":

			// kitchen goes to view 4 through moveView.
			moveView(new string[]{"4"});
			break;

		// 外へ
		case "Out":
			//押入れ外の状態を作る
			Object.Destroy(goBg);
			// Bg01 is rebuilt directly instead of through moveView, and the footer is bound
			// afterwards from whatever iNowBg currently holds.
			goBg = null;
			setBottomObj("Game/Bg/Bg01",ref goBg);

			// Enables ToOsiire's sprite and collider so the way back into the closet is visible
			// and tappable.
			goBg.transform.FindChild("ToOsiire").gameObject.GetComponent<UISprite>().enabled = true;
			goBg.transform.FindChild("ToOsiire").gameObject.GetComponent<BoxCollider>().enabled = true;
			// Starting the overlay's TweenAlpha fades the closet layer over the freshly loaded
			// Bg01.
			goBgOsiire.GetComponent<TweenAlpha>().enabled = true;

			// The footer buttons are turned back on for the Bg01 view.
			GC_GameManager.C_FooterBtn.goParrent.SetActive(true);
			GC_GameManager.C_FooterBtn.goLeft.SetActive(true);
			GC_GameManager.C_FooterBtn.goRight.SetActive(true);

			// The title is switched to stage1 to match the rebuilt Bg01.
			GC_GameManager.goBgTitle.SetActive(true);
			GC_GameManager.goBgTitle.GetComponent<UISprite>().spriteName = "stage1";

			// setFooterBtnParamOpt binds the footer arrows from iNowBg.
			setFooterBtnParamOpt ();// フッターボタンパラメータセットオプション
			// Clearing this flag re-enables the katen toggle.
			bOsiireIn = false;
			break;

		// リビングへ 
		case "ribingu":

			// goBg is destroyed and nulled before moveView(1) runs.
			Object.Destroy(goBg);
			goBg = null;
			moveView(new string[]{"1"});
			break;

		// 洗面所へ（アイテム10ゲットするまでは会話する）
		case "senmenjyo":

			// アイテム１０以外を選択中は移動しない
			if (GC_GameManager.bItemSelect && strItemNameForUse != "item10") {
				
				// Tapping senmenjyo while holding any item other than item10 does nothing at all.
				return;
			}
			
			// アイテムを使用せずタップ時
			if (!GC_GameManager.bItemSelect && !bUseItem10 && strItemNameForUse != "item10"){
				
				// Cases: nothing selected and item10 unused gives talk 26; item10 selected and
				// unused opens the use popup; any other case, such as item10 already used, moves
				// to view 7.
				ctrlTalk(26,true);					// 会話制御	
			}
			// アイテム１０を選択して未使用の場合
			else if (GC_GameManager.bItemSelect && !bUseItem10 && strItemNameForUse == "item10") {

				// The header mask is raised before the popup opens; setItem10UsePopUp only builds
				// the popup when iNowBg is Bg06.
				GC_GameManager.goHeaderOff.SetActive (true);
				setItem10UsePopUp ();

			}
			// それ以外の場合
			else {

				// Reached once the senmenjyo tap no longer triggers talk 26 or the item10 popup.
				moveView(new string[]{"7"});
			}

			break;

		// 二階へフェードアウトで移動（階段以外は移動しない）
		case "nikairouka":

			// BG8がまだ表示されていない場合
			if (!bFirstShowPlaceBg08) {

				// Until Bg08 has been seen the stairs only play talk 27; afterwards they fade and
				// climb to view 10.
				ctrlTalk (27,true);

			}
			else {

				// The fade prefab is loaded at the same moment the coroutine starts; the coroutine
				// waits 1.8 seconds before moving, so the move happens under the fade.
				setBottomObj("Common/BlackFadeInOut2");		// フェードエフェクト
				StartCoroutine("scKaidanTo10");			// コルーチン起動
			}


			break;

		// 立ち上がると下まで滑り落ちて一階へ（足元の滑り落ちのアクションしてから9に移動）
		case "kaidan":
			
			// Same fade-then-wait pattern as nikairouka, but it ends in view 9.
			setBottomObj("Common/BlackFadeInOut2");		// フェードエフェクト
			StartCoroutine("scKaidanTo9");				// コルーチン起動
			break;

		// ６バックでOK
		case "rouka":

			// rouka goes to view 6 through moveView.
			moveView(new string[]{"6"});
			break;

		// 10から12へ
		case "jisitu":

			// door_open plays before the move to view 12.
			AudioManager.instance._Play("door_open");		// 自室のドアを開けるSE
			moveView(new string[]{"12"});
			break;

		// 12から10へ
		case "jisituback":
			
			// jisituback goes to view 10 through moveView.
			moveView(new string[]{"10"});
			break;

		// 書斎クリック SE
		case "syosai":

			// syosai stays put and plays talk 61, whose end brings back the footer parent and
			// right arrow.
			AudioManager.instance._Play("door_close");
			ctrlTalk (61,true);

			break;

		// 両親寝室クリック SE
		case "ryousinsinnsitu":

			// ryousinsinnsitu plays talk 60, whose end brings back the footer parent and left
			// arrow.
			AudioManager.instance._Play("door_close");
			ctrlTalk (60,true);
			break;

		// オルゴール クリック SE
		// ９番アイテム、１２番オルゴール
		case "orugoru":

			// Three cases: nothing selected sets the cursor and plays talk 71 (whose end fixes the
			// cursor), another item does nothing, and item11 gives item12.
			if (!GC_GameManager.bItemSelect) {

				// カーソルセット
				chkCursor();

				// 会話セット
				ctrlTalk (71,true);

			}

			// アイテムを選択時
			else if (GC_GameManager.bItemSelect && 
				strItemNameForUse != "item11") {
				
				// A selected item other than item11 makes the tap do nothing.
				return;
			}

			// アイテム１１（コルクのふた）を選択後なら
			else if (GC_GameManager.bItemSelect && 
				strItemNameForUse == "item11") {

				// With item11 selected, this tap gives item12.
				ctrlGetItem(new string[]{"item12"});
			}

			break;


		// ふとん
		// ８番アイテム、１２番布団
		case "futon":
			// Toggles between bg12_1 and bg12_2; any other name becomes bg12_1.
			AudioManager.instance._Play("futon");
			
			if (goBg.transform.FindChild("futon").GetComponent<UISprite>().spriteName == "bg12_1") {
				goBg.transform.FindChild("futon").GetComponent<UISprite>().spriteName = "bg12_2";
			}
			else {
				goBg.transform.FindChild("futon").GetComponent<UISprite>().spriteName = "bg12_1";
			}
			break;
		

		// イス
		// 8番アイテム、２０番イス枕
		case "isu":
			// Toggles between bg12_3 and an empty sprite name, so any name other than bg12_3
			// becomes bg12_3.
			AudioManager.instance._Play("chair");
			
			if (goBg.transform.FindChild("isu").GetComponent<UISprite>().spriteName == "bg12_3") {
				goBg.transform.FindChild("isu").GetComponent<UISprite>().spriteName = "";
			}
			else {
				goBg.transform.FindChild ("isu").GetComponent<UISprite> ().spriteName = "bg12_3";
			}
			break;


		// 誕生日カード クリック SE
		// １１番アイテム、２２番誕生日カード
		case "birthday":

			// Same three-way split as orugoru; only item11 gets past the first two branches.
			if (!GC_GameManager.bItemSelect) {

				// カーソルセット
				chkCursor();

				// 会話セット
				ctrlTalk (71,true);

			}

			// アイテムを選択時
			else if (GC_GameManager.bItemSelect && 
				strItemNameForUse != "item11") {
				
				return;
			}

			// アイテム１１を選択後なら
			else if (GC_GameManager.bItemSelect && 
				strItemNameForUse == "item11") {

				// Sets the character at index 2 of ItemGeted to 1 and keeps indexes 3 to 5, giving
				// a 6-character string; for example 000000 becomes 001000. A stored string shorter
				// than 6 characters makes Substring throw.
				BeforeGetKakusiStr = PlayerPrefs.GetString ("ItemGeted");
				AfterMakeKakusiStr = BeforeGetKakusiStr.Substring (0, 2) + "1" + BeforeGetKakusiStr.Substring (3, 3);
				// Saves the updated string to PlayerPrefs right away.
				PlayerPrefs.SetString ("ItemGeted", AfterMakeKakusiStr);
				PlayerPrefs.Save ();

				// item22 is recorded three ways: in PlayerPrefs above, in bKakusiItem22 here, and
				// as the shown item via setZmItem; destroyZmItemOpt later reads the flag to show
				// the hidden-item panel once.
				AudioManager.instance._Play("shoehorn");
				AudioManager.instance._Play("item");
				bKakusiItem22 = true;				// アイテム２２ゲットフラグON

				// アイテム２２セット
				GC_ItemManager.setZmItem("item22");

				// フォーカスカーソル、Tapテキストを非アクティブ化
				GC_GameManager.C_TalkObj.goTap.SetActive(false);

				// 手に持つアイテム用背景アクティブ化
				GC_GameManager.goZmItemBgBatu.SetActive(true);

				// 誕生日カード非アクティブ化
				goBg.transform.FindChild("birthdaycard").gameObject.SetActive(false);

				// 合成後会話
				ctrlTalk(67,false);

				// Clears the two working strings once the update is saved.
				BeforeGetKakusiStr = null;
				AfterMakeKakusiStr = null;
			}
				
			break;
		}
	}

	// 押入れオープン処理
	private void setOsiireOpen() {

		// With iPhoneTalkState at 5 the doors never toggle; talk 25 plays and the method returns.
		if (iPhoneTalkState == 5) {

			ctrlTalk(25,true);
			return;
		}

		// The enabled state of the OsiireClose sprite is the open/closed state: enabled means
		// closed, so this tap opens.
		if (goBgOsiire.transform.Find("OsiireClose").GetComponent<UISprite>().enabled) {

			// Opening hides OsiireClose, shows OsiireOpen and turns off the overlay's own
			// collider.
			AudioManager.instance._Play("closet_open");		// SE
			goBgOsiire.transform.Find("OsiireClose").GetComponent<UISprite>().enabled = false;
			goBgOsiire.GetComponent<BoxCollider>().enabled = false;
			goBgOsiire.transform.Find("OsiireOpen").GetComponent<UISprite>().enabled = true;

			// TVに女の子が表示されていてワンピースのTV会話がまだなら会話させる
			if (GameObject.Find("onnnanoko").GetComponent<UISprite>().enabled && !bOnePeaceTvIn) {

				// Talk 11 plays once, on the first opening while onnnanoko is enabled; the flag
				// also tells setGoToOsiire to restore the TV later.
				ctrlTalk (11,true);
				bOnePeaceTvIn = true;
			}

		}
		else {

			// Closing reverses the three changes and turns the overlay's collider back on.
			AudioManager.instance._Play("closet_close");	// SE
			goBgOsiire.transform.Find("OsiireClose").GetComponent<UISprite>().enabled = true;
			goBgOsiire.GetComponent<BoxCollider>().enabled = true;
			goBgOsiire.transform.Find("OsiireOpen").GetComponent<UISprite>().enabled = false;
		}

		// SNS終了後なら
		if (iPhoneTalkState > 3) {

			// 押入れからの脱出オブジェクトはアクティブ化
			goBgOsiire.transform.FindChild("ToOut").gameObject.SetActive(true);
			// The door colliders and the overlay collider are all switched off, so after the
			// toggle the only active way forward is ToOut. Because state 5 has already returned
			// above, this runs for state 4 or 6 and higher.
			goBgOsiire.transform.Find("OsiireClose").GetComponent<BoxCollider>().enabled = false;
			goBgOsiire.transform.Find("OsiireOpen").GetComponent<BoxCollider>().enabled = false;
			goBgOsiire.GetComponent<BoxCollider>().enabled = false;

		}
	}

	//-----------------------------------------------
	// ポップアップ閉じる処理オプション
	//-----------------------------------------------
	protected override void closePopUpOpt() {

		// Every popup close in this stage plays talk 1.
		ctrlTalk(1,true);
	}


	//-----------------------------------------------
	// アイテム会話共通処理
	//-----------------------------------------------
	protected override void setItemTalkCommon(string strItemName) {

		// 図鑑から見るアイテムはここで処理終了
		if (GC_GameManager.bZmItemSelect) {
			// When the item is opened from the zukan, no talk or hand-held background is set up.
			return;
		}

		// フォーカスカーソル、Tapテキストを非アクティブ化し、手に持つアイテム用背景アクティブ化
		GC_GameManager.C_TalkObj.goTap.SetActive(false);
		// Hides the tap prompt and shows the hand-held item background before the item talk
		// starts.
		GC_GameManager.goZmItemBgBatu.SetActive(true);

		// Each held item maps to one talk, all started with false: item8 39, item9 40, item10 41,
		// item11 43, item12 44, item13 45; other names only get the background change above.
		switch (strItemName) {

		// 抱き枕カバー（１４）
		case "item8":
			ctrlTalk (39,false);
			break;
		// 青い糸の端の結び目（１５）
		case "item9":
			ctrlTalk (40,false);
			break;
		// 水晶のかけら（１６）
		case "item10":
			ctrlTalk (41,false);
			break;
		// のぞきあな（８番コルクのふたアイテム１１ゲット後１２番オルゴールタップで取得）
		case "item11":
			ctrlTalk (43,false);
			break;
		// 捨てられた箱（１２番課諸谷タップで取得）
		case "item12":
			ctrlTalk (44,false);
			// 局所変数Snapの中になってるのでいったん仮対応
			if (listItem.Contains("item13")) {
				// When item13 is also held, the orugorusnap child of the shown item is hidden.
				GC_ItemManager.goZmItem.transform.FindChild("orugorusnap").gameObject.SetActive(false);
			}
			break;
		// 留守番電話取り外したアイテム（留守番電話タップする選択肢ではいを選択してから会話）
		case "item13":
			ctrlTalk (45,false);
			break;

		}
	}

	//-----------------------------------------------
	// アイテム合成処理 bItemSelect = once selected 1, once get result 0
	//-----------------------------------------------
	protected override void setItemGousei(string[] strArrArgs) {

		// 合成中でない場合はここで処理終了（１つ目を選択した時）
		if (!GC_GameManager.bItemSelect) {
			// The first tap only selects; nothing is combined until bItemSelect is true on the
			// second tap.
			return;
		}

		// Without a first item, the selection is cancelled.
		if (strItemNameForGousei == null) {
			
			// アイテム選択フラグOFF
			GC_GameManager.bItemSelect = false;
			return;
		}

		// セレクトアイテムを非アクティブ化
		GameObject.Find("select" + strItemNameForGousei.Replace("item","")).GetComponent<UISprite>().enabled = false;

		// アイテム選択フラグOFF
		GC_GameManager.bItemSelect= false;

		// 合成に使用するアイテム同士でなければ終了（bItemSelectはアイテムセットされたフラグ）
		if (strItemNameForGousei.Replace("item","") == strArrArgs[0].ToString()) {

			// ヘッダーマスクオブジェクトを非アクティブ化
			GC_GameManager.goHeaderOff.SetActive (false);

			// Tapping the same item twice only drops the header mask; for example item8 with
			// argument 8 compares 8 with 8 and returns.
			return;
		}

		// ヘッダーマスクオブジェクトを非アクティブ化
		GC_GameManager.goHeaderOff.SetActive(false);

		// The argument is the second item's number, so item8 held and item9 tapped gives case
		// item9; the reverse order (item9 held, item8 tapped) has no case and combines nothing.
		switch ("item" + strArrArgs [0].ToString ()) {
		// アイテム９（アイテム８と合成してアイテム１０を作る）
		case "item9":

			// The combine happens only once because bItem9Gousei stays true afterwards.
			if (strItemNameForGousei == "item8" && !bItem9Gousei) {

				// 水とお塩SE再生
				AudioManager.instance._Play("water_salt");

				// 合成後会話
				ctrlTalk(41,false);

				// スモールアイテム、手に持つアイテムを削除
				Object.Destroy(GameObject.Find("item8icon(Clone)"));
				// Both small icons and the shown zukan item are destroyed, and goZmItem is nulled
				// before item10 is set as the new one.
				Object.Destroy(GameObject.Find("item9icon(Clone)"));
				Object.Destroy(GC_ItemManager.goZmItem);
				GC_ItemManager.goZmItem = null;

				// 図鑑アイテムを非アクティブ化し、図鑑選択フラグをOFF
				GC_GameManager.goZmItemBg.SetActive(false);
				// The zukan background is hidden and bZmItemSelect cleared before setZmItem shows
				// item10.
				GC_GameManager.bZmItemSelect= false;

				// 図鑑アイテムアクティブ化
				GC_ItemManager.setZmItem("item10");

				// アイテム９合成フラグON
				bItem9Gousei = true;

				// アイテム８アイテム９を消去
				listItem.Remove("item8");
				// List removal, tag cleanup and the new item10 come before setFirstItemBox, which
				// rebuilds the icons from the updated list.
				listItem.Remove("item9");
				MyMethod.setDestroyTag("Item");

				// アイテム１０をListItemにセット
				listItem.Add("item10");

				// アイテムアイコンセット
				setFirstItemBox();

			}

			// Any other pair reaches this point unchanged and just falls through to the reset
			// below.
			break;

		}

		// Cleared on every combine attempt that reaches the switch, successful or not.
		strItemNameForGousei = null;
	}
	
	//--------------------------------------
	// アイテム発見処理
	//--------------------------------------
	protected override void setItemFind (string[] strArrArgs) {

		// アイテム掃除機で紙くずアイテム発見
		if (strArrArgs[0].ToString() == "1") {

			// Find 1 replaces the shown item with ZmItem_item2, reparents it under goBottomObj,
			// removes the item1 icon and places item3 and item2 with setItem.
			Object.Destroy(GC_ItemManager.goZmItem);
			GC_ItemManager.goZmItem = MyMethod.setInstantiate("Game/ZmItem/ZmItem_item2");
			MyMethod.setParrent(ref GC_ItemManager.goZmItem,ref GC_GameManager.goBottomObj);
			Object.Destroy (GameObject.Find ("item1icon(Clone)"));
			setItem ("item3", 0);
			setItem ("item2", 1);
			// Talk 41 follows the find.
			ctrlTalk (41, false); 

		}

	}


	//-----------------------------------------------
	// 押入れ中間処理
	//-----------------------------------------------
	private void setOsiireMiddleTap() {

	}

	//-----------------------------------------------
	// 会話終了時オプション
	//-----------------------------------------------
	protected override void setEndTalkOption(string[] strArrArg){
		// Reacts to the id of the talk that just ended; ids with no case do nothing.
		switch(strArrArg[0].ToString()){

			// スマホ通知
		case "3":
			// Talk 3 ending starts the phone notice effect.
			setPhoneNoticeEffect ();
			break;
			// ゲームオーバー
		case "8":

			// フッターアクティブ化
			GC_GameManager.C_FooterBtn.goParrent.SetActive (true);
			// Talk 8 ending brings back the footer parent and both arrows.
			GC_GameManager.C_FooterBtn.goRight.SetActive (true);
			GC_GameManager.C_FooterBtn.goLeft.SetActive (true);
			break;

			// 押入れクリティカルタップ終了時
		case "42":
			
			// フッターアクティブ化
			GC_GameManager.C_FooterBtn.goParrent.SetActive(true);					// フッターボタンアクティブ化
			// Talk 42 is started by scUseItem10, so its end restores all footer arrows and fades
			// onepeace out after item10 is used.
			GC_GameManager.C_FooterBtn.goRight.SetActive(true);					// フッターボタンアクティブ化
			GC_GameManager.C_FooterBtn.goLeft.SetActive(true);					// フッターボタンアクティブ化

			// ワンピースのフェード開始
			goBg.transform.FindChild("onepeace").gameObject.GetComponent<TweenAlpha>().enabled = true;
			// The selected-item cursor is hidden after the onepeace fade starts.
			chkOffSelectItemHide ();

			break;

			// 押入れ会話① (終了後フッター表示)
		case "26":
			
			// フッターアクティブ化
			GC_GameManager.C_FooterBtn.goParrent.SetActive(true);					// フッターボタンアクティブ化
			// Talk 26, the senmenjyo tap without item10, restores all three footer objects when it
			// ends.
			GC_GameManager.C_FooterBtn.goRight.SetActive(true);					// フッターボタンアクティブ化
			GC_GameManager.C_FooterBtn.goLeft.SetActive(true);					// フッターボタンアクティブ化
			break;

			// 押入れで着信余裕な会話 (終了後フッター表示)
		case "27":
			
			// フッターアクティブ化
			GC_GameManager.C_FooterBtn.goParrent.SetActive(true);					// フッターボタンアクティブ化
			// Talks 27, 10 and 11 restore only the parent and right arrow, and talk 43 only the
			// parent and left arrow.
			GC_GameManager.C_FooterBtn.goRight.SetActive(true);					// フッターボタンアクティブ化
			break;

		case "10":

			// フッターアクティブ化
			GC_GameManager.C_FooterBtn.goParrent.SetActive(true);					// フッターボタンアクティブ化
			// Talk 10 ending restores the footer parent and right arrow.
			GC_GameManager.C_FooterBtn.goRight.SetActive(true);					// フッターボタンアクティブ化
			break;

		case "43":

			// フッターアクティブ化
			GC_GameManager.C_FooterBtn.goParrent.SetActive(true);					// フッターボタンアクティブ化
			// Talk 43 ending restores the footer parent and left arrow.
			GC_GameManager.C_FooterBtn.goLeft.SetActive(true);					// フッターボタンアクティブ化
			break;

		case "11":

			// フッターアクティブ化
			GC_GameManager.C_FooterBtn.goParrent.SetActive(true);					// フッターボタンアクティブ化
			// Talk 11 ending restores the footer parent and right arrow.
			GC_GameManager.C_FooterBtn.goRight.SetActive(true);					// フッターボタンアクティブ化
			break;

		// リザルト画面に移行する
		case "56":

			// Talk 56 ending is the clear path: scGoToResult saves progress and loads Result.
			StartCoroutine("scGoToResult");		// コルーチン起動

			break;

		// 押入れに戻る処理 "52", "57", "58"
		case "57":
				// フッターアクティブ化
			GC_GameManager.C_FooterBtn.goParrent.SetActive(true);					// フッターボタンアクティブ化
			// Talk 57 ending restores the footer parent and both arrows.
			GC_GameManager.C_FooterBtn.goLeft.SetActive(true);					// フッターボタンアクティブ化
			GC_GameManager.C_FooterBtn.goRight.SetActive(true);					// フッターボタンアクティブ化
			break;

		// 幽霊に連れていかれてゲームオーバー
		case "59":

			// Both 59 and 66 leave the stage through the Load scene with GameOver as the target.
			AppManager.instance.strLoadScene = "GameOver";
			AppManager.instance.setMoveScene("Load");
			break;

		// ゲームオーバー
		case "66":

			// Talk 66 ending also leaves through the Load scene with GameOver as the target.
			AppManager.instance.strLoadScene = "GameOver";
			AppManager.instance.setMoveScene("Load");
			break;

		// 両親寝室クリック会話
		case "60":
			
			// フッターボタンアクティブ化
			GC_GameManager.C_FooterBtn.goParrent.SetActive(true);
			// Matches the ryousinsinnsitu tap, which hides nothing itself.
			GC_GameManager.C_FooterBtn.goLeft.SetActive(true);
			break;

		// 書斎クリック会話
		case "61":
			
			// フッターボタンアクティブ化
			GC_GameManager.C_FooterBtn.goParrent.SetActive(true);
			// Matches the syosai tap.
			GC_GameManager.C_FooterBtn.goRight.SetActive(true);
			break;


		// カーソル固定
		case "70":
			
			// Talk 70 ending fixes the cursor.
			setFixCursor();
			break;

		// 留守番電話タップ時の会話「はい」
		case "71":

			// Reached when talk 71 from the orugoru or birthday tap ends.
			setFixCursor();

			break;
		}
	}
	/// <summary>
	/// Input is blocked through goAllNotActive for the whole wait, then released just before talk 8
	/// starts.
	/// </summary>
	protected IEnumerator yuureiTalkStart(float fTime) {											//コルーチン追加120
		
		GC_GameManager.goAllNotActive.SetActive(true);
		//指定秒数待機
		yield return new WaitForSeconds(fTime);
		GC_GameManager.goAllNotActive.SetActive(false);

		// 会話制御	
		ctrlTalk(8,true);									
		
	}

	/// <summary>
	/// The notice effect starts before the wait, and goNormalNotActive is left active when the
	/// coroutine ends.
	/// </summary>
	protected IEnumerator scStartSNS(float fTime) {											
		
		GC_GameManager.goNormalNotActive.SetActive(true);
		// スマホ通知アクティブ化
		setPhoneNoticeEffect ();
		//指定秒数待機
		yield return new WaitForSeconds(fTime);

	}
	
	//-----------------------------------------------
	// スマホ開く処理
	//-----------------------------------------------
	protected override void openPhoneOpt () {
		
		// Opening the phone starts the phone effect.
		startPhoneEffect ();

	}

	//-----------------------------------------------
	// SNS終了時処理
	//-----------------------------------------------
	protected override void closeSNSOpt(int iSNSFinishNum) {

		// Example: the first close of SNS 6 starts talk 5 and leaves the header mask up; a second
		// close of SNS 6 only drops the mask.
		switch (iSNSFinishNum) {

			// 彼氏SNS
		case 6:
			// SNS終了が一回目なら
			if (!bFirstSNSFinished) {

				ctrlTalk(5,true);			// 会話制御	
				bFirstSNSFinished = true;
			}
			else {
				
				GC_GameManager.goHeaderOff.SetActive(false);	// ヘッダーオフ非アクティブ化
			}
			break;

		case 5:

			// カウントダウン解除ボタンアクティブ
			setBottomObj("Game/PopUp/countDownKaijyoBtn",ref goItemUseQuestion);
			// SNS 5 opens the countDownKaijyoBtn popup in the shared popup slot and drops the
			// header mask.
			GC_GameManager.goHeaderOff.SetActive(false);	// ヘッダーオフ非アクティブ化
			break;

		default:

			// ヘッダーオフ非アクティブ化
			GC_GameManager.goHeaderOff.SetActive(false);
			// Any other SNS number only drops the header mask.
			break;
		}
	}

	//-----------------------------------------------
	// 移動時特別処理
	//-----------------------------------------------
	protected override bool setMoveSpecialProcess() {

		// Returning false leaves moves with no special handling.
		return false;								// 何も行わない場合

	}

	/// <summary>
	/// Waits one second, starts talk 9, and only then marks the TV as on for setGoToOsiire.
	/// </summary>
	protected IEnumerator scTVOFFTalk() {											//コルーチン追加
		yield return new WaitForSeconds (1.0f);

		// クリックしたらTV会話
		ctrlTalk(9,true);
		// bTVStatus is set after ctrlTalk(9) has been called.
		bTVStatus = true;

	}

	//-----------------------------------------------
	// テレビの砂嵐スプライトを消す処理（砂嵐非アクティブにしただけだと各ステ移動で砂嵐に戻ってしまうため）
	//-----------------------------------------------
	private void TVsuna() {

		// Blanking the sprite name leaves nothing to draw even if the component is later
		// re-enabled.
		GameObject.Find("TVOn").GetComponent<UISprite>().spriteName = "";
	}

	//-----------------------------------------------
	// 会話送り時処理
	//-----------------------------------------------
	protected override void setNextTalkOpt(string[] strArrArgs) {

		// 会話アニメ中なら
		if (ttTypingText.bAnimeStatus) {

			// Talk advances during the typing animation are ignored, so the sounds below cannot
			// fire twice mid-line.
			return;
		}

		// Advancing past talk 69 starts the phone_call loop, and past talk 49 stops it.
		if (strArrArgs[0].ToString() == "69") {

			AudioManager.instance._Play("phone_call");
		}
		else if (strArrArgs[0].ToString() == "49") {

			AudioManager.instance._Stop(new string[]{"phone_call"});
		}

	}

	// カメラジャンプ終了時・台所エレベータ処理 SE
	protected override void setPlayCameraTap(string[] strArrArgs) {

		// Handles the end of a camera jump by its target key; other keys do nothing.
		switch (strArrArgs[0].ToString()) {
		
		// CamJump台所
		case "kitchen":

			// The kitchen jump plays talk 27 and restores the footer and title.
			ctrlTalk(27,true);
			GC_GameManager.C_FooterBtn.goParrent.SetActive(true);					
			GC_GameManager.C_FooterBtn.goLeft.SetActive(true);					
			GC_GameManager.C_FooterBtn.goRight.SetActive(true);					
			GC_GameManager.goBgTitle.SetActive(true);
			break;

		// CamJumpドア前
		case "Out":
			
			//押入れ外のほうが動かなかったので変更しました。
			AudioManager.instance._Stop( new string[]{"stage_BGM3"} );
			// Leaving the closet switches music from stage_BGM3 to stage_BGM1.
			AudioManager.instance._Play( "stage_BGM1" );
			// Rebuilds Bg01 directly, like the Out collider case, with the dennwa handling added.
			Object.Destroy(goBg);
			goBg = null;
			setBottomObj("Game/Bg/Bg01",ref goBg);

			// 着信会話済かどうかで電話の表示を切り替える
			if (!bCallTalk) {

				// dennwa is hidden until the call talk has happened.
				goBg.transform.FindChild ("dennwa").gameObject.SetActive (false);
			}
			else if (bCallTalk) {

				// After the call talk dennwa is shown and its collider enabled so it can be
				// tapped.
				goBg.transform.FindChild("dennwa").gameObject.SetActive(true);
				goBg.transform.FindChild("dennwa").gameObject.GetComponent<BoxCollider>().enabled = true;
				
			}
			// ToOsiire's sprite and collider are enabled so the way back into the closet is open.
			goBg.transform.FindChild("ToOsiire").gameObject.GetComponent<UISprite>().enabled = true;
			goBg.transform.FindChild("ToOsiire").gameObject.GetComponent<BoxCollider>().enabled = true;
			// Starting the overlay's TweenAlpha fades the closet layer out.
			goBgOsiire.GetComponent<TweenAlpha>().enabled = true;
			
			// The footer buttons are turned back on for Bg01.
			GC_GameManager.C_FooterBtn.goParrent.SetActive(true);
			GC_GameManager.C_FooterBtn.goLeft.SetActive(true);
			GC_GameManager.C_FooterBtn.goRight.SetActive(true);
			
			GC_GameManager.goBgTitle.SetActive(true);
			// The title is set to stage1 to match the rebuilt Bg01.
			GC_GameManager.goBgTitle.GetComponent<UISprite>().spriteName = "stage1";
			
			// Binds the footer from the current iNowBg, which this case does not change.
			setFooterBtnParamOpt ();// フッターボタンパラメータセットオプション
			// Clearing the flag re-enables the katen toggle.
			bOsiireIn = false;
			break;

		// CamJump外BG13
		case "OutBg13":
			
			// Same music switch as Out, but the exit lands on Bg13.
			AudioManager.instance._Stop( new string[]{"stage_BGM3"} );
			AudioManager.instance._Play( "stage_BGM1" );
			Object.Destroy(goBg);
			goBg = null;
			// Reuses the Bg13 setup pair, so the title becomes stage13, only the right arrow shows
			// and any yuurei object is destroyed.
			setObjBaseBg13 ();
			setObjOpteBg13 ();
			// ToOsiire's sprite and collider are enabled on Bg13 as well.
			goBg.transform.FindChild("ToOsiire").gameObject.GetComponent<UISprite>().enabled = true;
			goBg.transform.FindChild("ToOsiire").gameObject.GetComponent<BoxCollider>().enabled = true;
			// Starts the overlay's TweenAlpha, as the Out case does.
			goBgOsiire.GetComponent<TweenAlpha>().enabled = true;
			
			GC_GameManager.goBgTitle.SetActive(true);
			
			// Binds the footer from the current iNowBg, which this case does not change.
			setFooterBtnParamOpt ();// フッターボタンパラメータセットオプション
			// Clearing the flag re-enables the katen toggle.
			bOsiireIn = false;
			break;

		// リビング・まだカウントダウン開始していなければクリック
		case "ribingu":
			
			// iNowBg is set before branching, so the footer binding in the first branch uses
			// Bg01's targets, left 2 and right 3.
			iNowBg = (int)EnumBgNumber.Bg01;

			// の・ぞ・き・あ・な、以外ならば
			if (!bScNozokianaFirstAction || bStartCountDown) {

				// Truth table: no nozokiana yet, or countdown already started, rebuilds Bg01;
				// nozokiana done with no countdown takes the else branch, which stays on the
				// current goBg.
				Object.Destroy(goBg);
				goBg = null;
				setBottomObj("Game/Bg/Bg01",ref goBg);

				// Enables ToOsiire's sprite and collider on the rebuilt Bg01.
				goBg.transform.FindChild("ToOsiire").gameObject.GetComponent<UISprite>().enabled = true;
				goBg.transform.FindChild("ToOsiire").gameObject.GetComponent<BoxCollider>().enabled = true;
				
				// The footer buttons are turned back on for Bg01.
				GC_GameManager.C_FooterBtn.goParrent.SetActive(true);
				GC_GameManager.C_FooterBtn.goLeft.SetActive(true);
				GC_GameManager.C_FooterBtn.goRight.SetActive(true);
				
				
				GC_GameManager.goBgTitle.SetActive(true);
				// The title is set to stage1 for the rebuilt Bg01.
				GC_GameManager.goBgTitle.GetComponent<UISprite>().spriteName = "stage1";
				
				// Binds the footer from iNowBg, which was just set to Bg01.
				setFooterBtnParamOpt ();// フッターボタンパラメータセットオプション

			}

			// カウントダウン開始していない場合
			else if (bScNozokianaFirstAction && !bStartCountDown){
				// Instead of a move, this plays talk 16, starts vibration and shows still_catcLegs
				// and still_hand; setCountDownKaijyo later fades these same two children out.
				chkCursor();
				ctrlTalk(16,true);
				startVibe ();
				goBg.transform.FindChild("still_catcLegs").gameObject.SetActive(true);
				goBg.transform.FindChild("still_hand").gameObject.SetActive(true);

			}
			break;

		// 洗面所
		case "senmenjyo":
			// The senmenjyo jump plays talk 34.
			ctrlTalk (34,true);
			break;

		// 二階廊下
		case "nikairouka":
			// The nikairouka jump plays talk 36.
			ctrlTalk (36,true);
			break;
		}
	}

	// 幽霊アイコンタップ処理（３段階）
	private void tapYuurei() {

		// 一回目タップなら
		if (iYuureiTapCounter == 0) {

			// Three taps: 0 shows bg03_2, 1 shows bg03_3, 2 starts the scale and position tweens
			// and wraps to 0; any other counter value does nothing.
			goYuurei.transform.FindChild("yuureibody").gameObject.GetComponent<UISprite>().spriteName = "bg03_2";
			iYuureiTapCounter++;
		}
		// 二回目タップなら
		else if (iYuureiTapCounter == 1) {
			
			// The second tap moves the counter from 1 to 2.
			goYuurei.transform.FindChild("yuureibody").gameObject.GetComponent<UISprite>().spriteName = "bg03_3";
			iYuureiTapCounter++;
		}
		// 三回目タップ（３の状態は目だけ変更で出来上がりのため一つにまとめる）
		else if (iYuureiTapCounter == 2) {

			// The third tap plays both tweens and wraps the counter back to 0, so the next tap
			// starts the cycle again.
			goYuurei.GetComponent<TweenScale>().enabled = true;
			goYuurei.GetComponent<TweenPosition>().enabled = true;
			iYuureiTapCounter = 0;
		}
	}

	//-----------------------------------------------
	// アイテム５使用時
	//-----------------------------------------------
	protected override void setItem5UsePopUp() {

		// タスクバーアイテム以外をタップした場合
		if (GC_GameManager.bItemSelect) {

			// フォーカスカーソル非アクティブ化
			chkOffSelectItemHide ();

			// A tap made while an item is selected only cancels the selection; the popup opens
			// only on a tap with nothing selected.
			GC_GameManager.bItemSelect = false;

		}
		else {

			// ヘッダーマスクオブジェクトをアクティブ化
			GC_GameManager.goHeaderOff.SetActive(true);
			// Opens Item5UseQuestion in the shared popup slot, goItemUseQuestion.
			setBottomObj("Game/PopUp/Item5UseQuestion",ref goItemUseQuestion);
		}
	}
	
	//-----------------------------------------------
	// アイテム10使用時
	//-----------------------------------------------
	protected void setItem10UsePopUp() {

		// フォーカスカーソル非アクティブ化
		chkOffSelectItemHide ();
		
		// The selection is always cleared, but the popup is built only when the current view is
		// Bg06.
		GC_GameManager.bItemSelect = false;

		if (iNowBg == (int)EnumBgNumber.Bg06) {
			
			// ヘッダーマスクオブジェクトをアクティブ化
			GC_GameManager.goHeaderOff.SetActive (true);
			// The Item10UseQuestion popup goes into goItemUseQuestion; setItem10UseAction destroys
			// it when OK is chosen.
			setBottomObj("Game/PopUp/Item10UseQuestion",ref goItemUseQuestion);

		}
	}

	//-----------------------------------------------
	// アイテム11使用時
	//-----------------------------------------------
	protected void setItem11UsePopUp() {
		
		// タスクバーアイテム以外をタップした場合
		if (GC_GameManager.bItemSelect) {
			
			// フォーカスカーソル非アクティブ化
			chkOffSelectItemHide ();
			
			// Same cancel-first rule as setItem5UsePopUp.
			GC_GameManager.bItemSelect = false;
			
		}
		// BG12系以外で使用しようとしたら何もしない
		else if (iNowBg != (int)EnumBgNumber.Bg12) {

			// Outside Bg12 the call returns with nothing shown.
			return;
		}
		else {

			// ヘッダーマスクオブジェクトをアクティブ化
			GC_GameManager.goHeaderOff.SetActive(true);
			// ポップアップセット
			setBottomObj("Game/PopUp/Item11UseQuestion",ref goItemUseQuestion);
		}
	}

	//-----------------------------------------------
	// アイテム使用確認ポップアップがOKだった場合の処理（短い遅延処理あり）
	//-----------------------------------------------
	public void setItem10UseAction() {
		
		// The popup is destroyed and the slot nulled before scUseItem10 starts.
		AudioManager.instance._Play("button");		// SE
		Object.Destroy(goItemUseQuestion);
		goItemUseQuestion = null;

		// scUseItem10 waits 0.1 seconds before talk 42 and the item10 cleanup.
		StartCoroutine ("scUseItem10");			// コルーチン起動

	}

	public void setItem11UseAction() {
		
		// The used flag is set first, then the popup, shown item, list entry and icon are removed,
		// and only then is item12 given and the box rebuilt.
		bUseItem11 = true;
		Object.Destroy(goItemUseQuestion);
		goItemUseQuestion = null;
		// destroyZmItem is called before item11 is removed from listItem.
		destroyZmItem ();
		listItem.Remove("item11");
		MyMethod.setDestroyTag("Item");
		// Destroys the item11 icon after the Item tag cleanup.
		Object.Destroy(GameObject.Find("item11icon(Clone)"));

		// Gives item12 after item11 has been fully removed.
		ctrlGetItem (new string[]{ "item12" });

		// アイテムボックスセット
		setFirstItemBox();
	}

	//========================================
	// カーテンNOポップアップの場合
	//========================================
	public void closeItem2UsePopUp() {

		// Besides closing the popup, this clears strItemNameForUse so the next tap does not act as
		// an item use.
		AudioManager.instance._Play("cancel");	// SE
		Object.Destroy(goItemUseQuestion);
		GC_GameManager.goHeaderOff.SetActive(false);
		// Clears the popup slot after the header mask is dropped.
		goItemUseQuestion = null;

		// アイテム関連フラグOFF
		strItemNameForUse = null;

	}

	//----------------------------------------
	// のぞきペンライトなしの合成ポップアップの場合
	//----------------------------------------
	public void closeNozokianaPopUp() {
		
		// Restores the footer parent and left arrow and the stage title that setNozokiana hid when
		// it opened this popup.
		Object.Destroy(goItemUseQuestion);
		goItemUseQuestion = null;

		GC_GameManager.C_FooterBtn.goParrent.SetActive(true);
		GC_GameManager.C_FooterBtn.goLeft.SetActive(true);

		GC_GameManager.goStgTitle.SetActive(true);
		
	}

	// 幽霊出現から一定時間経過で幽霊を消す処理
	private IEnumerator scGoodBayYuurei() {											//コルーチン追加
		// After one second the yuurei object is destroyed and nulled, the footer comes back and
		// talk 17 starts.
		yield return new WaitForSeconds (1.0f);

		// 幽霊オブジェクトを削除する
		Object.Destroy(goYuurei);
		// Nulling the field keeps the setObjOpteBgN null checks from destroying it again.
		goYuurei = null;

		// フッターアクティブ化
		GC_GameManager.C_FooterBtn.goParrent.SetActive(true);					// フッターボタンアクティブ化
		// All three footer objects are restored before talk 17.
		GC_GameManager.C_FooterBtn.goLeft.SetActive(true);					// フッターボタンアクティブ化
		GC_GameManager.C_FooterBtn.goRight.SetActive(true);					// フッターボタンアクティブ化

		// 会話
		ctrlTalk(17,true);
	}

	//--------------------------------------
	// 押入れオープンクローズ制御
	//--------------------------------------
	public void setGoToOsiire() {
		// SE
		AudioManager.instance._Stop( new string[]{"stage_BGM1"} );
		// Entering the closet switches music back from stage_BGM1 to stage_BGM3.
		AudioManager.instance._Play( "stage_BGM3" );

		// bOsiireIn is set again, so katen taps are ignored in the closet.
		bOsiireIn = true;

		// The footer and the background title are hidden inside the closet.
		ctrlFooterBtnShow (false);						// フッターボタン非アクティブ化
		GC_GameManager.goBgTitle.SetActive(false);

		//押入れ内外の状態を作る
		Object.Destroy(goBg);
		// Rebuilds the same Bg02 plus overlay stack that StartStg creates.
		goBg = null;
		setBottomObj("Game/Bg/Bg02",ref goBg);
		setObjBaseBgOsiire ();

		// If the TV was never turned on, or the countdown was released, the TV is blanked and the
		// method returns, skipping the onnnanoko restore below.
		if (!bTVStatus || bCountDownKaijyo) {
			// テレビの砂嵐OFF
			GameObject.Find("TVOn").GetComponent<TVSuna>().bTvSuna = false;
			GameObject.Find("TVOn").GetComponent<TVSuna>().enabled = false;
			GameObject.Find("TVOn").GetComponent<UISprite>().enabled = false;
			return;
		}
		
		// Past the early return, the TV and onnnanoko come back only if the onnnanoko talk
		// happened on an earlier closet opening.
		if (bOnePeaceTvIn) {
			setTvOnOff(true);
			GameObject.Find("onnnanoko").GetComponent<UISprite>().enabled = true;
		}

		if (bCountDownKaijyo) {
			// テレビの砂嵐OFF
			GameObject.Find("TVOn").GetComponent<TVSuna>().bTvSuna = false;
			GameObject.Find("TVOn").GetComponent<TVSuna>().enabled = false;
			GameObject.Find("TVOn").GetComponent<UISprite>().enabled = false;
		}

	}

	//--------------------------------------
	// リザルト画面に移動する時の間隔
	//--------------------------------------
	
	private IEnumerator scGoToResult() {											//コルーチン追加
		
		// Input is blocked first, the fade shows after 0.5 seconds, and the scene load follows one
		// second later.
		GC_GameManager.goAllNotActive.SetActive(true);
		yield return new WaitForSeconds (0.5f);
		GC_GameManager.goFade.SetActive(true);
		yield return new WaitForSeconds (1.0f);
		// ClearStgNum only grows: clear 2 with challenge 3 saves 3, while clear 3 with challenge 2
		// leaves it unchanged.
		if (PPManager.instance.iClearStgNum<AppManager.instance.iChallengeStgNum) {
			
			PPManager.instance.setPP("ClearStgNum",AppManager.instance.iChallengeStgNum);
		}
		//=====カウントダウン解除によってのクリア=====
		upDateStringPrefs ("StageCreared", 2, 6);
		// Saves PlayerPrefs before the Load scene is started.
		PlayerPrefs.Save ();
		AppManager.instance.strLoadScene = "Result";
		// Leaves for the Result scene through the Load scene.
		AppManager.instance.setMoveScene("Load");
		
		
	}

	/// <summary>
	/// Runs after each move; the tap counter reset means a half-finished tapYuurei sequence never
	/// carries over.
	/// </summary>
	protected override void moveViewEndOption(int iBgNo) {

		// 幽霊タップ回数初期化
		iYuureiTapCounter = 0;

		switch (iBgNo) {
		// Bg04 hides both arrows, since setFooterBtnParamOpt has no Bg04 case and the buttons
		// would otherwise keep their old targets.
		case (int)EnumBgNumber.Bg04:					// ５BG　からの　４BG
			GC_GameManager.C_FooterBtn.goRight.SetActive(false);
			GC_GameManager.C_FooterBtn.goLeft.SetActive(false);

			break;
		
		// Bg05 shows only the left arrow.
		case (int)EnumBgNumber.Bg05:
			GC_GameManager.C_FooterBtn.goRight.SetActive(false);
			GC_GameManager.C_FooterBtn.goLeft.SetActive(true);

			break;
			
		// Bg06 shows both arrows.
		case (int)EnumBgNumber.Bg06:
			GC_GameManager.C_FooterBtn.goRight.SetActive(true);
			GC_GameManager.C_FooterBtn.goLeft.SetActive(true);

			break;
			
		// Bg09 shows only the right arrow; other views keep whatever their setObjOpteBgN set.
		case (int)EnumBgNumber.Bg09:				// ６BG　からの　９BG
			GC_GameManager.C_FooterBtn.goRight.SetActive(true);
			GC_GameManager.C_FooterBtn.goLeft.SetActive(false);

			break;

		} 
	}

	// -----------------------------
	// 00  ステージ３開始コルーチン
	// -----------------------------
	private IEnumerator scStg3Start(float fTime) {

		// 指定秒数待つ
		yield return new WaitForSeconds(fTime);		// コルーチン追加120
		
		// 会話させる
		ctrlTalk(1,true);									

	}
	
	// -----------------------------
	// アイテム5 カタカタ
	// -----------------------------
	private IEnumerator scUseItem5() {

		// クリック出来ないようにする
		setAllNotActive (true);

		// カーソルセット
		chkCursor();

		// 1秒待つ
		yield return new WaitForSeconds(1.0f);

		// ペンライト合わせて押入れに入るファングレイ
		setBottomObj("Game/Bg/penlight",ref goPenlight);

		// 1秒待つ
		yield return new WaitForSeconds(1.0f);

		// クリック出来るようにする
		setAllNotActive(false);

		// ギブアップ会話
		ctrlTalk(37,true);

	}

	// -----------------------------
	// アイテム10 すうっと消える
	// -----------------------------
	private IEnumerator scUseItem10() {

		// 0.1秒待つ
		yield return new WaitForSeconds(0.1f);

		// 青い糸消去会話
		ctrlTalk(42,true);

		// アイテム２７青い糸の情報を消す処理はCS
		bUseItem10 = true;				// アイテム１０使用済フラグON
	
		// リストから消してアイコンも消す
		listItem.Remove("item10");
		// listItem loses item10 and the icons are cleared and rebuilt; talk 42 was already started
		// above, and its end in setEndTalkOption fades onepeace.
		Object.Destroy(GameObject.Find("item10icon(Clone)"));
		// Clears the Item-tagged objects before setFirstItemBox rebuilds the box.
		MyMethod.setDestroyTag("Item");

		// ギブアップ会話はCSのＥＮＤ移行時に設定してある

		// アイテムボックスセット
		setFirstItemBox();

	}

	// 幽霊のぞきあなのアクション
	public void setNozokiana() {

		// 一回目クリック前なら
		if (!bScNozokianaFirstAction) {
			
				// The first time, the footer is hidden and the nozokianaQuestion popup opens;
				// after scNozokianaAction has run, any further tap leads to scJyuuketuEnd and game
				// over three seconds later.
				GC_GameManager.goHeaderOff.SetActive(true);
				ctrlFooterBtnShow(false);
				setBottomObj("Game/PopUp/nozokianaQuestion",ref goItemUseQuestion);

		}
		// 一回のぞいた後なら会話だけ
		else {

			// Started by name, so scJyuuketuEnd must keep this exact name.
			StartCoroutine("scJyuuketuEnd");		// コルーチン起動
		}
	}

	// ペンライト合成正解時
	public void setNozokianaZoom() {

		// 一時的にスクリーン上のクリックを無効にする
		setAllNotActive (true);

		// のぞきあな拡大、幽霊セット演出
		goBg.transform.FindChild("nozokianaZoom").gameObject.SetActive(true);
		// Input stays blocked from here until scNozokianaAction finishes, about two seconds later.
		goBg.transform.FindChild("nozokianaZoomFrame").gameObject.SetActive(true);
		Object.Destroy(goItemUseQuestion);
		// Clears the popup slot once the zoom is shown.
		goItemUseQuestion = null;

		// コルーチン
		StartCoroutine ("scNozokianaAction");

	}

	// のぞきあなジャジャーン演出
	private IEnumerator scNozokianaAction() {

		// 1.0秒待つ
		yield return new WaitForSeconds(1.0f);

		// 幽霊セットする（押入れ前シルエットと同様なオブジェクトをこっちにセット）
		setBottomObj("Game/Bg/yuureiZm",ref goYuurei);

		// 1.0秒待つ
		yield return new WaitForSeconds(1.0f);

		// のぞきあな拡大を閉じて幽霊会話させる
		goBg.transform.FindChild("nozokianaZoom").gameObject.SetActive(false);
		// The zoom closes, talk 35 starts, input is released, and the flag set last switches
		// setNozokiana and the ribingu camera tap to their second behaviour.
		goBg.transform.FindChild("nozokianaZoomFrame").gameObject.SetActive(false);
		// Talk 35 starts once the zoom children are hidden.
		ctrlTalk(35,true);

		// クリック可能にする
		setAllNotActive (false);

		// リビングクリック時の処理変更
		bScNozokianaFirstAction = true;
	}

	// カウントダウン解除する場合、幽霊を消してＯＫするだけなのでコルーチンいらない
	public void setCountDownKaijyo() {

		// The header mask is raised and the popup cleared, then the two still children on goBg
		// start fading, so goBg must be the view that holds still_hand and still_catcLegs.
		GC_GameManager.goHeaderOff.SetActive(true);
		Object.Destroy(goItemUseQuestion);
		goItemUseQuestion = null;

		// カウントダウン解除の演出
		bCountDownKaijyo = true;
		goBg.transform.FindChild("still_hand").gameObject.GetComponent<TweenAlpha>().enabled = true;
		goBg.transform.FindChild("still_catcLegs").gameObject.GetComponent<TweenAlpha>().enabled = true;
		// scKaijyoTalk plays talk 15 two seconds after the fades start.
		StartCoroutine ("scKaijyoTalk");	// コルーチン起動
		
	}

	// 呪殺エンドコルーチン（呪殺画像表示から３秒後ゲームオーバー）
	private IEnumerator scJyuuketuEnd() {
		
		// 呪殺される画像を表示する
		goBg.transform.FindChild("jyuuketueye").gameObject.SetActive(true);
		
		// ３秒待つ
		yield return new WaitForSeconds(3.0f);
		
		// ゲームオーバー
		setGameOver();

	}

	// カウントダウン解除後の会話
	private IEnumerator scKaijyoTalk() {
		
		// Two seconds pass before talk 15.
		yield return new WaitForSeconds(2.0f);
		
		ctrlTalk(15,true);
	}

	protected override void destroyZmItemOpt() {
		
		// The call talk starts once, on the first zoom-item close while item13 is held, and
		// bCallTalk then changes Bg01 and Bg02.
		if (listItem.Contains ("item13") && !bCallTalk) {

			ctrlTalk (68,true);
			// The flag is set right after talk 68 starts, so the call talk does not repeat.
			bCallTalk = true;
		}

		// アイテム２２ゲット済で未表示なら
		if (bKakusiItem22 && !bkakusiItemShow) {
			// Shows the hidden-item panel once after item22 is taken, fading it in and labelling
			// it with kakushi_line_text3.
			setTopObj ("Common/kakusiItemPanel", ref goKakusiItemPanel);
			goKakusiItemPanel.GetComponent<TweenAlpha> ().enabled = true;
			goKakusiItemPanel.transform.FindChild ("kakusiItemName").GetComponent<UISprite> ().spriteName
			= "kakushi_line_text3";
			
			// bkakusiItemShow keeps the panel from being shown a second time.
			bkakusiItemShow = true;
		}

	}

	private void setSnapGet() {
		
		// The shown item is destroyed before item13 is given.
		destroyZmItem ();
		// ctrlGetItem gives item13, which later lets destroyZmItemOpt start the call talk.
		ctrlGetItem (new string[]{ "item13" });
	}

	//==========================
	// 電話に出る出ないポップアップ
	//=========================
	public void setTakeTellPhonePopUp() {

		// Raises the header mask before opening CallTellPhoneQuestion in the shared popup slot.
		GC_GameManager.goHeaderOff.SetActive(true);
		// The CallTellPhoneQuestion popup is handled by setTakeTellPhone or setTalkTellPhoneNo.
		setBottomObj("Game/PopUp/CallTellPhoneQuestion",ref goItemUseQuestion);
		
	}

	//==========================
	// 電話に出る
	//=========================
	public void setTakeTellPhone() {

		// The ringing loop is stopped before the pickup and breath sounds play.
		AudioManager.instance._Stop( new string[]{"phone_call"} );
		AudioManager.instance._Play( "phone_receive" );
		AudioManager.instance._Play( "breath" );
		// Closes the popup before talk 58 starts.
		Object.Destroy(goItemUseQuestion);
		goItemUseQuestion = null;
			// Talk 58 runs over the BgTakeTellPhoneStill image in goZmBg, with the gray screen
			// shown.
			ctrlTalk(58,true);							// 会話制御	
		//背景TP切り替えポップアップ
		setBottomObj("Game/Bg/BgTakeTellPhoneStill",ref goZmBg);
		// The gray screen is turned on after the still image is loaded.
		GC_GameManager.goGrayScreen.SetActive(true);
	}

	//==========================
	// 彼女の電話に出ない
	//=========================
	public void setTalkTellPhoneNo() {
		// Declining closes the popup and plays talk 48; the phone_call loop keeps running here.
		Object.Destroy(goItemUseQuestion);
		goItemUseQuestion = null;
		// Talk 48 starts after the popup is closed.
		ctrlTalk(48,true);							// 会話制御	
	}
	
	// 階段からおちるコルーチン
	private IEnumerator scKaidanTo9() {
		
		// stair_1 plays right away; the move to view 9 comes after 1.8 seconds, under the fade
		// loaded by the kaidan tap.
		AudioManager.instance._Play("stair_1");		// SE
		
		// 秒待つ
		yield return new WaitForSeconds(1.8f);
		
		// BG9に移動
		Object.Destroy(goBg);
		// goBg is destroyed and nulled before moveView builds view 9.
		goBg = null;
		
		// moveView(9) runs after the 1.8-second wait.
		moveView(new string[]{"9"});
		
	}
	
	// 階段を登るコルーチン
	private IEnumerator scKaidanTo10() {
		
		// stair_2 plays, then the coroutine waits 1.8 seconds before moving to view 10.
		AudioManager.instance._Play("stair_2");		// SE

		// 秒待つ
		yield return new WaitForSeconds(1.8f);
		
		// BG10に移動
		Object.Destroy(goBg);
		// goBg is destroyed and nulled before moveView builds view 10.
		goBg = null;
		// moveView(10) runs after the 1.8-second wait.
		moveView(new string[]{"10"});
		
	}

	// オルゴールのふた取得後押入れを開けてBG12になる場合
	public void setGoToOsiire13() {
		
		// SE
		AudioManager.instance._Stop( new string[]{"stage_BGM1"} );
		// Same entry steps as setGoToOsiire, but the room behind is Bg12 and the overlay comes
		// from BgOsiire2.
		AudioManager.instance._Play( "stage_BGM3" );
		
		// bOsiireIn is set, so katen taps are ignored in the closet.
		bOsiireIn = true;
		
		// The footer and the background title are hidden while in the closet.
		ctrlFooterBtnShow (false);						// フッターボタン非アクティブ化
		GC_GameManager.goBgTitle.SetActive(false);
		
		//押入れ内外の状態を作る
		Object.Destroy(goBg);
		// goBg is destroyed and nulled before Bg12 is loaded.
		goBg = null;
		setBottomObj("Game/Bg/Bg12",ref goBg);						// BG12設定
		// Loads the BgOsiire2 overlay into goBgOsiire, which setOsiire2Open then works on.
		setObjBaseBgOsiire13 ();
		// backjisitu is hidden, so no way back to view 10 shows from this rebuilt Bg12.
		goBg.transform.FindChild("backjisitu").gameObject.SetActive(false);		// 押し入れから出たのにバックしない。
		
		// If the countdown is running and not yet released, entering here releases it at once
		// through setCountDownKaijyo.
		if (bStartCountDown && !bCountDownKaijyo) {
			
			// The mask is shown before setCountDownKaijyo starts the release.
			GC_GameManager.goMask.SetActive (true);
			setCountDownKaijyo ();
		}
	}
	
	//--------------------------------------
	// 押入れオープンクローズ制御2・BG13用
	//--------------------------------------
	private void setOsiire2Open() {
		
		// Same toggle as setOsiireOpen but with no iPhoneTalkState 5 gate and no onnnanoko talk.
		if (goBgOsiire.transform.Find("OsiireClose").GetComponent<UISprite>().enabled) {

			// Opening plays closet_open, hides OsiireClose, shows OsiireOpen and turns off the
			// overlay's collider.
			AudioManager.instance._Play("closet_open");		// SE
			goBgOsiire.transform.Find("OsiireClose").GetComponent<UISprite>().enabled = false;
			goBgOsiire.GetComponent<BoxCollider>().enabled = false;
			goBgOsiire.transform.Find("OsiireOpen").GetComponent<UISprite>().enabled = true;

		}
		else {

			// Closing reverses the three changes and turns the overlay's collider back on.
			AudioManager.instance._Play("closet_close");	// SE
			goBgOsiire.transform.Find("OsiireClose").GetComponent<UISprite>().enabled = true;
			goBgOsiire.GetComponent<BoxCollider>().enabled = true;
			goBgOsiire.transform.Find("OsiireOpen").GetComponent<UISprite>().enabled = false;
		}
		
		// SNS終了後なら
		if (iPhoneTalkState > 3) {
			
			// 押入れからの脱出オブジェクトはアクティブ化
			goBgOsiire.transform.FindChild("ToOut").gameObject.SetActive(true);
			// Once iPhoneTalkState is above 3, every collider except ToOut's is switched off, so
			// the player can only leave.
			goBgOsiire.transform.Find("OsiireClose").GetComponent<BoxCollider>().enabled = false;
			goBgOsiire.transform.Find("OsiireOpen").GetComponent<BoxCollider>().enabled = false;
			goBgOsiire.GetComponent<BoxCollider>().enabled = false;

		
		}
	}
	
}
