/*
 * Runs stage 5 as a subclass of StgBase by filling the base class hooks for views, collider taps,
 * talk ends, item use and popup answers. Each view is built in two steps: a setObjBaseBgN call
 * places the room prefab in goBg and sets the title sprite, then setObjOpteBgN shows or hides
 * children and footer arrows from the flags and listItem, while setFooterBtnParamOpt binds the
 * arrows to moveView targets. Taps arrive as string keys in setBgCollider and setPlayCameraTap,
 * and events chain through talk ids: when a talk closes, setEndTalkOption starts the next
 * coroutine by name, which is how the door knocks, the houtyou event, the yuurei encounter and
 * both endings run. Shared state lives in goBg, goBgOsiire, goZmBg, goItemUseQuestion, the dial
 * counters and the bool fields; every bool declared in this class that gets assigned is only ever
 * set to true, so this class never rolls that progress back. Play starts in the Osiire view, and
 * talk 1 follows five seconds after StartStg.
 */
using UnityEngine;
using System.Collections;
using MyLib;
using System.Collections.Generic;

public class Stg5 : StgBase {

	/// <summary>
	/// Set by the setObjBaseBgOsiire variants and read by setOsiireOpen, setOsiire2Open,
	/// scEnKaijyoTalk and the Out cases; scMoveBg5 destroys it and sets it to null.
	/// </summary>
	private GameObject goBgOsiire;	//押し入れのオブジェクト

	private int iOsiireTouchCouter = 0;	//押し入れを触った回数カウンター

	private TweenPosition twpPhoneTalk;

	/// <summary>
	/// Filled by scEnKaijyoTalk or scYuureiMove, tapped through tapYuurei, and destroyed by
	/// scGoodBayYuurei.
	/// </summary>
	private GameObject goYuurei;
	/// <summary>
	/// Cycles 0, 1, 2 and back to 0 in tapYuurei; moveViewEndOption puts it back to 0 on every view
	/// change.
	/// </summary>
	private int iYuureiTapCounter = 0;

	/// <summary>
	/// Calendar page shown in the karenda zoom, from 1 to 4; setKarendaAction wraps it back to 1
	/// when the zoom closes.
	/// </summary>
	private int iKarendaCounter = 1;
	/// <summary>
	/// Makes the first close of SNS screen 10 play talk 5 once; later closes only hide goHeaderOff.
	/// </summary>
	private bool bFirstSNSFinished = false;
	private bool bSecondSNSFinished = false;

	/// <summary>
	/// Holds whichever popup is open now (door question, blood clean, nuigurumi, item use, phone).
	/// Every answer or close handler destroys it and sets it back to null.
	/// </summary>
	private GameObject goItemUseQuestion;

	//アイテム使用関連
	private bool bUseItem19 = false;
	/// <summary>
	/// Set once item30 has been used on tukue; from then on tukue opens without a selected item and
	/// the hondana in Bg15 stays hidden.
	/// </summary>
	private bool bUseItem30 = false;

	private bool bAkaiitoTalk = false;

	private bool bCallTalk = false;
	private bool bBloodClean = false;
	/// <summary>
	/// Set when item31 is taken, so the nuigurumi tap gives it once and tukue shows the bgzoom_15_4
	/// sprite afterwards.
	/// </summary>
	private bool bNuigurumeGet = false;


	private bool bScTVOFFTalk = false;
	/// <summary>
	/// Set by scTVOFFTalk; setGoToOsiire turns the TV on only while this is true, the countdown is
	/// not released and bOnePeaceTvIn is set.
	/// </summary>
	private bool bTVStatus = false;


	private bool bUseItem2ToYuurei = false;
	/// <summary>
	/// Filled by scUseItem5 with the penlight prefab.
	/// </summary>
	private GameObject goPenlight;


	private bool bItem6Gousei = false;
	private bool bItem9Gousei = false;

	/// <summary>
	/// Set the first time the Osiire is opened while onnnanoko is visible, so talk 11 plays only
	/// once and setGoToOsiire knows to turn the TV back on.
	/// </summary>
	private bool bOnePeaceTvIn = false;

	//ダイヤル関連
	private bool bUseKeyToRyousinSinsitu = false;

	/// <summary>
	/// Current digit on each of the four dials, always 0 to 9; setDaiyaru wraps 9 back to 0.
	/// </summary>
	private int iDaiyaruCounterFour = 0;
	private int iDaiyaruCounterThree = 0;
	private int iDaiyaruCounterTwo = 0;
	private int iDaiyaruCounterOne = 0;

	/// <summary>
	/// Each turns true the first time its dial is touched; the code is checked only after all four
	/// are true. closeDaiyaru resets the digits but not these flags.
	/// </summary>
	private bool bDaiyaruFour = false;
	private bool bDaiyaruThree = false;
	private bool bDaiyaruTwo = false;
	private bool bDaiyaruOne = false;

	/// <summary>
	/// Set when the dial lock opens; setObjOpteBg7 keeps kibako hidden from then on.
	/// </summary>
	private bool bDaiyaruLockOpen = false;

    /// <summary>
    /// Either 0 or 1: picks door_knock with talk 47 or door_knock2 with talk 48, and decides
    /// whether answering the door question leads to scDoorEventWrong or scDoorEventTrue.
    /// </summary>
    private int iDoorEventCounter = 0;


	//ルート分岐フラグ
	private bool bOrugoruSing = false;
	/// <summary>
	/// Set by setMoveSpecialProcess so talk 30 and the houtyou scene run once; setObjOpteBg7 also
	/// hides houtyou once it is set.
	/// </summary>
	private bool bHoutyouEvent = false;	//包丁アクションをしたか


	//DOG
	private bool bPutNuigurumi = false;	//縫いぐるみの配置関連


//--------------------

	protected override void AwakeStg() {

	}

	/// <summary>
	/// Puts the player inside the Osiire view with Bg02 placed behind it while iNowBg still reads
	/// Bg01. iPhoneTalkState starts at 9, which makes setOsiireOpen refuse to open and play talk 4
	/// instead.
	/// </summary>
	protected override void StartStg() {
		iNowBg = (int)EnumBgNumber.Bg01;
		iPhoneTalkState = 9;
		setFirstItemBox();
		setBottomObj ("Game/Bg/Bg02",ref goBg);
		GameObject.Find ("TVOn").GetComponent<TVSuna> ().bTvSuna = false;
		GameObject.Find ("TVOn").GetComponent<TVSuna> ().enabled = false;
		GameObject.Find ("TVOn").GetComponent<UISprite> ().enabled = false;

		// With bOsiireIn true the katen tap in setBgCollider returns at once; the Out paths and
		// talk 5 set it back to false.
		bOsiireIn = true;

		setObjBaseBgOsiire ();
		GC_GameManager.goStgTitle.GetComponent<UISprite>().spriteName = "stage_title5";
		GC_GameManager.goHeaderOff.SetActive (true);

		GC_GameManager.goMask.SetActive (true);
		setCsvData();

		// StartCoroutine by name passes 5.0f as fTime, so talk 1 appears five seconds after start.
		StartCoroutine ("scStgStart", 5.0f);

		// Every sound is registered with AudioManager here before anything plays it by name; only
		// stage_BGM3 starts now.
		AudioManager.instance._SetData ("stage_BGM1", enumSoundType.BGM, false, 0.5f, true);
		AudioManager.instance._SetData ("stage_BGM3", enumSoundType.BGM, false, 0.3f, true);

		AudioManager.instance._SetData ("door_knock", enumSoundType.SE, false, 1.0f, true);
		AudioManager.instance._SetData ("door_knock2", enumSoundType.SE, false, 1.0f);
		AudioManager.instance._SetData ("cupboard", enumSoundType.SE, false, 1.0f);
		AudioManager.instance._SetData ("cipher_tap", enumSoundType.SE, false, 0.3f);
		AudioManager.instance._SetData ("cipher_release", enumSoundType.SE, false, 0.3f);

		AudioManager.instance._SetData ("door_close", enumSoundType.SE, false, 0.3f);
		AudioManager.instance._SetData ("door_key", enumSoundType.SE, false, 0.3f);
		AudioManager.instance._SetData ("bed_open", enumSoundType.SE, false, 0.3f);
		AudioManager.instance._SetData ("calendar", enumSoundType.SE, false, 0.3f);
		AudioManager.instance._SetData ("study_open", enumSoundType.SE, false, 0.3f);
		AudioManager.instance._SetData ("kitchen_knife", enumSoundType.SE, false, 1.0f);
		AudioManager.instance._SetData ("woodbox_open", enumSoundType.SE, false, 1.0f);
		AudioManager.instance._SetData ("study_key", enumSoundType.SE, false, 1.0f);
		AudioManager.instance._SetData ("door_rattle", enumSoundType.SE, false, 1.0f);

		AudioManager.instance._SetData ("stage_BGM2", enumSoundType.BGM, false, 0.5f, true);
		AudioManager.instance._Play ("stage_BGM3");


	}

	/// <summary>
	/// Each setObjBaseBgN follows this pattern: it places the room prefab into goBg through the ref
	/// argument and shows the stage title sprite for that view; the matching setObjOpteBgN then
	/// adjusts the prefab's children.
	/// </summary>
	protected override void setObjBaseBg1(){
		setBottomObj ("Game/Bg/Bg01",ref goBg);
		GC_GameManager.goBgTitle.SetActive (true);
		GC_GameManager.goBgTitle.GetComponent<UISprite>().spriteName = "stage1";
	}

	/// <summary>
	/// ctrlFooterBtnShow(false) runs first, then the footer parent and both arrows are shown again,
	/// so the living room always ends with both arrows visible.
	/// </summary>
	protected override void setObjOpteBg1(){
		//ここにストーリー内の、場所にオブジェクトをセットする処理を記載
		goBg.transform.FindChild ("ToOsiire").gameObject.GetComponent<UISprite>().enabled = true;
		goBg.transform.FindChild ("ToOsiire").gameObject.GetComponent<BoxCollider>().enabled = true;
		ctrlFooterBtnShow (false);
		GC_GameManager.C_FooterBtn.goParrent.SetActive(true);
		GC_GameManager.C_FooterBtn.goRight.SetActive (true);
		GC_GameManager.C_FooterBtn.goLeft.SetActive (true);
		chkCursor ();

		if (bGameOver) {
			return;
		}



	}

	/// <summary>
	/// The Osiire variants differ only in prefab: BgOsiire here, BgOsiire2 for view 13, BgOsiire3
	/// for 14 and BgOsiire4 for 16. All write the same goBgOsiire field, so only one Osiire view is
	/// tracked at a time.
	/// </summary>
	private void setObjBaseBgOsiire(){
		setBottomObj ("Game/Bg/BgOsiire",ref goBgOsiire);
	}


	private void setObjBaseBgOsiire13(){
		setBottomObj ("Game/Bg/BgOsiire2",ref goBgOsiire);
	}

	private void setObjBaseBgOsiire14(){
		setBottomObj ("Game/Bg/BgOsiire3",ref goBgOsiire);
	}


	protected override void setObjBaseBg2(){
		setBottomObj ("Game/Bg/Bg02",ref goBg);
		GC_GameManager.goBgTitle.SetActive (true);
		GC_GameManager.goBgTitle.GetComponent<UISprite>().spriteName = "stage2";
	}

	/// <summary>
	/// Bg02 always opens with the TV off; both arrows are shown.
	/// </summary>
	protected override void setObjOpteBg2(){
		setTvOnOff (false);
		GC_GameManager.C_FooterBtn.goParrent.SetActive(true);
		GC_GameManager.C_FooterBtn.goLeft.SetActive (true);
		GC_GameManager.C_FooterBtn.goRight.SetActive (true);

	}

	protected override void setObjBaseBg3(){
		setBottomObj ("Game/Bg/Bg03",ref goBg);
		GC_GameManager.goBgTitle.SetActive (true);
		GC_GameManager.goBgTitle.GetComponent<UISprite>().spriteName = "stage3";
	}

	/// <summary>
	/// Shows ToBg04 and kage; a kage tap only plays talk 64.
	/// </summary>
	protected override void setObjOpteBg3(){
		goBg.transform.FindChild ("ToBg04").gameObject.SetActive (true);
		ctrlFooterBtnShow (false);
		GC_GameManager.C_FooterBtn.goParrent.SetActive(true);
		GC_GameManager.C_FooterBtn.goRight.SetActive (true);
		GC_GameManager.C_FooterBtn.goLeft.SetActive (true);
		goBg.transform.FindChild ("kage").gameObject.SetActive (true);
	}

	protected override void setObjBaseBg4(){
		setBottomObj ("Game/Bg/Bg04",ref goBg);
		GC_GameManager.goBgTitle.SetActive (true);
		GC_GameManager.goBgTitle.GetComponent<UISprite>().spriteName = "stage4";
	}

	/// <summary>
	/// Both arrows are hidden here, and setFooterBtnParamOpt has no Bg04 case either.
	/// </summary>
	protected override void setObjOpteBg4(){
		goBg.transform.FindChild ("water").gameObject.SetActive (false);
		GC_GameManager.C_FooterBtn.goRight.SetActive (false);
		GC_GameManager.C_FooterBtn.goLeft.SetActive (false);

	}

	protected override void setObjBaseBg5(){
		setBottomObj ("Game/Bg/Bg05",ref goBg);
		GC_GameManager.goBgTitle.SetActive (true);
		GC_GameManager.goBgTitle.GetComponent<UISprite>().spriteName = "stage5";
	}

	/// <summary>
	/// Only the left arrow is shown, bound to view 6 by setFooterBtnParamOpt, and the genkan
	/// collider stays off so the door can only be reached through the knock event.
	/// </summary>
	protected override void setObjOpteBg5(){
		GC_GameManager.C_FooterBtn.goParrent.SetActive(true);
		GC_GameManager.C_FooterBtn.goRight.SetActive (false);
		GC_GameManager.C_FooterBtn.goLeft.SetActive (true);
		chkCursor ();
		goBg.transform.FindChild ("genkan").gameObject.GetComponent<BoxCollider>().enabled = false;
		// The first visit blocks all input and starts the delayed talk; bFirstShowPlaceBg05 is set
		// at once so later visits skip this.
		if (!bFirstShowPlaceBg05) {
			GC_GameManager.goAllNotActive.SetActive (true);
			StartCoroutine ("scTimeLagTalk");
			bFirstShowPlaceBg05 = true;
		}
	}

	/// <summary>
	/// After two seconds shows talk 42; when that talk closes, setEndTalkOption starts
	/// scDoorEventActionFirst, which begins the knock cycle.
	/// </summary>
	private IEnumerator scTimeLagTalk (){

		yield return new WaitForSeconds (2.0f);
		chkCursor ();
		ctrlTalk (42, true);
	}

	/// <summary>
	/// Masks the screen, waits one second, then plays the knock that matches iDoorEventCounter.
	/// Only the first knock also starts the genkan TweenPosition; closing either talk opens the
	/// door question through scDoorEventAction.
	/// </summary>
	private IEnumerator scDoorEventActionFirst(){

		GC_GameManager.goMask.SetActive (true);

		yield return new WaitForSeconds (1.0f);

		// Counter 0 uses door_knock with talk 47, counter 1 uses door_knock2 with talk 48; any
		// other value plays nothing.
		if (iDoorEventCounter == 0) {
			chkCursor ();
			AudioManager.instance._Play ("door_knock");
			ctrlTalk (47, true);
			goBg.transform.FindChild ("genkan").gameObject.GetComponent<TweenPosition> ().enabled = true;
		} else if(iDoorEventCounter == 1){
			chkCursor ();
			AudioManager.instance._Play ("door_knock2");
			ctrlTalk (48, true);
		}

	}

	/// <summary>
	/// Shows goHeaderOff, waits 1.5 seconds, unblocks input and opens the doorEventQuestion popup
	/// into goItemUseQuestion; setDoorEventActionAnser and closeDoorEvent both take it down.
	/// </summary>
	private IEnumerator scDoorEventAction(){

		GC_GameManager.goHeaderOff.SetActive (true);

		yield return new WaitForSeconds (1.5f);

		GC_GameManager.goAllNotActive.SetActive (false);
		setBottomObj ("Game/PopUp/doorEventQuestion", ref goItemUseQuestion);


	}

	/// <summary>
	/// Input is blocked before the popup goes, so nothing can be tapped during the 3-second fade
	/// that follows.
	/// </summary>
	private void setDoorEventActionAnser(){

		GC_GameManager.goAllNotActive.SetActive (true);
		Destroy (goItemUseQuestion);
		goItemUseQuestion = null;

		// Answering at the first knock fades genkan and ends in setGameOverNonTalk; answering at
		// the second knock runs scDoorEventTrue.
		if (iDoorEventCounter == 0) {
			AudioManager.instance._Stop ("door_knock");
			StartCoroutine ("scDoorEventWrong");
		} else {
			AudioManager.instance._Stop ("door_knock2");
			StartCoroutine ("scDoorEventTrue");
		}


	}

	private IEnumerator scDoorEventWrong(){
		goBg.transform.FindChild ("genkan").gameObject.GetComponent<TweenAlpha> ().enabled = true;
		yield return new WaitForSeconds (3.0f);
		setGameOverNonTalk ();
	}

	/// <summary>
	/// Fades genkan for three seconds, shows yurika for two seconds, then re-enables the genkan
	/// TweenAlpha and ends with talk 9.
	/// </summary>
	private IEnumerator scDoorEventTrue(){
		goBg.transform.FindChild ("genkan").gameObject.GetComponent<TweenAlpha> ().enabled = true;
		yield return new WaitForSeconds (3.0f);

		goBg.transform.FindChild ("yurika").gameObject.SetActive (true);
		yield return new WaitForSeconds (2.0f);
		goBg.transform.FindChild ("yurika").gameObject.SetActive (false);
		goBg.transform.FindChild ("genkan").gameObject.GetComponent<TweenAlpha> ().enabled = true;

		// Setting from and to both to 1.0 makes the re-enabled TweenAlpha hold genkan at full
		// alpha.
		goBg.transform.FindChild ("genkan").GetComponent<TweenAlpha> ().from = 1.0f;
		goBg.transform.FindChild ("genkan").GetComponent<TweenAlpha> ().to = 1.0f;

		ctrlTalk (9, true);
	}

	/// <summary>
	/// Declining the door question steps the knock cycle: counter 0 becomes 1 and plays the second
	/// knock; counter 1 goes back to 0 and plays the first knock again, so the cycle repeats 0, 1,
	/// 0, 1 until the player answers.
	/// </summary>
	private void closeDoorEvent(){
		// Only the first knock shakes genkan, so its TweenPosition is switched off before moving
		// on to the second knock.
		if (iDoorEventCounter == 0) {
			AudioManager.instance._Stop ("door_knock");

			Destroy (goItemUseQuestion);
			goItemUseQuestion = null;
			iDoorEventCounter++;
			goBg.transform.FindChild ("genkan").gameObject.GetComponent<TweenPosition> ().enabled = false;
			StartCoroutine ("scDoorEventActionFirst");
	
		} else {
			// Going back to 0 lets scDoorEventActionFirst enable the genkan TweenPosition again.
			AudioManager.instance._Stop ("door_knock2");

			Destroy (goItemUseQuestion);
			goItemUseQuestion = null;
			iDoorEventCounter = 0;
			StartCoroutine ("scDoorEventActionFirst");

		}

	}

	protected override void setObjBaseBg6(){
		setBottomObj ("Game/Bg/Bg06",ref goBg);
		GC_GameManager.goBgTitle.SetActive (true);
		GC_GameManager.goBgTitle.GetComponent<UISprite>().spriteName = "stage6";
	}

	/// <summary>
	/// Resets tobira to the bg06_1 sprite and hides onepeace on every visit.
	/// </summary>
	protected override void setObjOpteBg6(){
		GC_GameManager.C_FooterBtn.goParrent.SetActive(true);
		GC_GameManager.C_FooterBtn.goRight.SetActive (true);
		GC_GameManager.C_FooterBtn.goLeft.SetActive (true);
		goBg.transform.FindChild ("tobira").gameObject.GetComponent<UISprite>().spriteName = "bg06_1";
		goBg.transform.FindChild ("onepeace").gameObject.SetActive (false);
	}

	protected override void setObjBaseBg7(){
		setBottomObj ("Game/Bg/Bg07",ref goBg);
		GC_GameManager.goBgTitle.SetActive (true);
		GC_GameManager.goBgTitle.GetComponent<UISprite>().spriteName = "stage7";
	}

	/// <summary>
	/// Each child's visibility here is rebuilt from flags and listItem, so the room looks the same
	/// on every visit.
	/// </summary>
	protected override void setObjOpteBg7(){
		//なかなか開かないタンスが見れる
		if (!bDaiyaruLockOpen && !listItem.Contains("item17")) {
			// kibako shows only while the dial lock is still closed and item17 is not held, so it
			// can be picked up once.
			goBg.transform.FindChild ("kibako").gameObject.SetActive (true);
		}
		//血が見れなくなる
		goBg.transform.FindChild ("bloodunderkey").gameObject.SetActive (false);
		//包丁を落とすイベントが見れる
		if (listItem.Contains ("item31") && !bHoutyouEvent) {
			// houtyou is shown only while item31 is held and bHoutyouEvent has not been set.
			goBg.transform.FindChild ("houtyou").gameObject.SetActive (true);
		}
		goBg.transform.FindChild ("gou").gameObject.SetActive (true);
		GC_GameManager.C_FooterBtn.goParrent.SetActive(true);
		GC_GameManager.C_FooterBtn.goRight.SetActive (false);
		GC_GameManager.C_FooterBtn.goLeft.SetActive (true);
	}

	protected override void setObjBaseBg8(){
		setBottomObj ("Game/Bg/Bg08",ref goBg);
		GC_GameManager.goBgTitle.SetActive (true);
		GC_GameManager.goBgTitle.GetComponent<UISprite>().spriteName = "stage8";
	}

	/// <summary>
	/// Since the prefab is placed again on each visit, bPutNuigurumi is what keeps the placed
	/// nuigurumi visible in yokusou.
	/// </summary>
	protected override void setObjOpteBg8(){
		if (bPutNuigurumi) {

			goBg.transform.FindChild ("yokusou").gameObject.SetActive (false);
			goBg.transform.FindChild ("nuigurumi_yokusou").gameObject.SetActive (true);
		}
		GC_GameManager.C_FooterBtn.goParrent.SetActive(true);
		GC_GameManager.C_FooterBtn.goRight.SetActive (true);
		GC_GameManager.C_FooterBtn.goLeft.SetActive (false);
	}

	protected override void setObjBaseBg9(){
		setBottomObj ("Game/Bg/Bg09",ref goBg);
		GC_GameManager.goBgTitle.SetActive (true);
		GC_GameManager.goBgTitle.GetComponent<UISprite>().spriteName = "stage9";
	}

	protected override void setObjOpteBg9(){
		GC_GameManager.C_FooterBtn.goParrent.SetActive(true);
		GC_GameManager.C_FooterBtn.goRight.SetActive (true);
		GC_GameManager.C_FooterBtn.goLeft.SetActive (false);
	}

	protected override void setObjBaseBg10(){
		setBottomObj ("Game/Bg/Bg10",ref goBg);
		GC_GameManager.goBgTitle.SetActive (true);
		GC_GameManager.goBgTitle.GetComponent<UISprite>().spriteName = "stage10";
	}
	protected override void setObjOpteBg10(){
		goBg.transform.FindChild("onn").gameObject.SetActive (true);
		GC_GameManager.C_FooterBtn.goParrent.SetActive(true);
		GC_GameManager.C_FooterBtn.goRight.SetActive (false);
		GC_GameManager.C_FooterBtn.goLeft.SetActive (true);
	}

	protected override void setObjBaseBg11(){
		setBottomObj ("Game/Bg/Bg11",ref goBg);
		GC_GameManager.goBgTitle.SetActive (true);
		GC_GameManager.goBgTitle.GetComponent<UISprite>().spriteName = "stage11";
	}

	/// <summary>
	/// Talk 29 plays whenever bFirstShowPlaceBg11 is false; only the right arrow is left, bound to
	/// view 10.
	/// </summary>
	protected override void setObjOpteBg11(){
		if (!bFirstShowPlaceBg11) {
			ctrlTalk (29, true);
		}

		GC_GameManager.C_FooterBtn.goParrent.SetActive(true);
		GC_GameManager.C_FooterBtn.goRight.SetActive (true);
		GC_GameManager.C_FooterBtn.goLeft.SetActive (false);

	}

	protected override void setObjBaseBg12(){
		setBottomObj ("Game/Bg/Bg12",ref goBg);
		GC_GameManager.goBgTitle.SetActive (true);
		GC_GameManager.goBgTitle.GetComponent<UISprite>().spriteName = "stage12";
	}
	/// <summary>
	/// syasintate and orugoruunder are always shown here; talk 36 or talk 10 follows only while
	/// item16 is held.
	/// </summary>
	protected override void setObjOpteBg12(){

		goBg.transform.FindChild ("syasintate").gameObject.SetActive (true);
		goBg.transform.FindChild ("orugoruunder").gameObject.SetActive (true);


		GC_GameManager.C_FooterBtn.goParrent.SetActive(true);
		GC_GameManager.C_FooterBtn.goRight.SetActive (false);
		GC_GameManager.C_FooterBtn.goLeft.SetActive (true);


		// Holding item16 with bStartCountDown false gives talk 36; holding it while the countdown
		// runs gives talk 10.
		if (listItem.Contains ("item16") && !bStartCountDown) {
			ctrlTalk (36, true);
		}else if(listItem.Contains ("item16") && bStartCountDown){
			chkCursor ();
			ctrlTalk (10, true);
		}
	}

	protected override void setObjBaseBg13(){
		setBottomObj ("Game/Bg/Bg13",ref goBg);
		GC_GameManager.goBgTitle.SetActive (true);
		GC_GameManager.goBgTitle.GetComponent<UISprite>().spriteName = "stage13";
	}
	protected override void setObjOpteBg13(){
		GC_GameManager.C_FooterBtn.goParrent.SetActive(true);
		GC_GameManager.C_FooterBtn.goRight.SetActive (true);
		GC_GameManager.C_FooterBtn.goLeft.SetActive (false);
	}

	protected override void setObjBaseBg14(){
		setBottomObj ("Game/Bg/Bg14",ref goBg);
		GC_GameManager.goBgTitle.SetActive (true);
		GC_GameManager.goBgTitle.GetComponent<UISprite>().spriteName = "stage14";
	}
	/// <summary>
	/// Every footer element is hidden in Bg14, so the view is left through other controls.
	/// </summary>
	protected override void setObjOpteBg14(){
		goBg.transform.FindChild ("syuunou").gameObject.SetActive (true);
		// donguri stays until bKakusiItem24 is set.
		if (!bKakusiItem24) {
			goBg.transform.FindChild ("donguri").gameObject.SetActive (true);
		}
		goBg.transform.FindChild ("lighter").gameObject.SetActive (false);

		GC_GameManager.C_FooterBtn.goParrent.SetActive(false);
		GC_GameManager.C_FooterBtn.goRight.SetActive (false);
		GC_GameManager.C_FooterBtn.goLeft.SetActive (false);
	}

	protected override void setObjBaseBg15(){
		setBottomObj ("Game/Bg/Bg15",ref goBg);
		GC_GameManager.goBgTitle.SetActive (true);
		GC_GameManager.goBgTitle.GetComponent<UISprite>().spriteName = "stage15";
	}
	protected override void setObjOpteBg15(){
		// hondana is shown only until item30 is taken or used; tapping it runs the syosai_hondana
		// case, which gives item30.
		if (!bUseItem30 && !listItem.Contains ("item30")) {
			goBg.transform.FindChild ("hondana").gameObject.SetActive (true);	
		}

		GC_GameManager.C_FooterBtn.goParrent.SetActive(true);
		GC_GameManager.C_FooterBtn.goRight.SetActive (false);
		GC_GameManager.C_FooterBtn.goLeft.SetActive (true);
	}

	protected override void setObjBaseBg16(){
		setBottomObj ("Game/Bg/Bg16",ref goBg);
		GC_GameManager.goBgTitle.SetActive (true);
		GC_GameManager.goBgTitle.GetComponent<UISprite>().spriteName = "stage16";
	}

	protected override void setObjOpteBg16(){
		GC_GameManager.C_FooterBtn.goParrent.SetActive(true);
		GC_GameManager.C_FooterBtn.goRight.SetActive (true);
		GC_GameManager.C_FooterBtn.goLeft.SetActive (false);
	}

	private void setObjBaseBgOsiire16(){
		setBottomObj ("Game/Bg/BgOsiire4",ref goBgOsiire);
	}


	//戻るボタンと進むボタンの行き先を現在のオブジェクトの場所によって変更できる
	protected override void setFooterBtnParamOpt(){

		// Binds the footer arrows to moveView with target view numbers. Bg01, Bg02 and Bg03 form a
		// ring (01: left 2, right 3; 02: left 3, right 1; 03: left 1, right 2). In each one-arrow
		// case the matching setObjOpteBgN hides the other arrow, and Bg04 and Bg14 fall to default
		// with both arrows hidden.
		switch (iNowBg) {
		case (int)EnumBgNumber.Bg01:
			MyMethod.setBm (ref GC_GameManager.C_FooterBtn.goLeft,"moveView", MyDT.EnumBtnTarget.SceneManager, new string[]{ "2" } ,false);
			MyMethod.setBm (ref GC_GameManager.C_FooterBtn.goRight,"moveView", MyDT.EnumBtnTarget.SceneManager, new string[]{ "3" } ,false);
			break;

		case (int)EnumBgNumber.Bg02:
			MyMethod.setBm (ref GC_GameManager.C_FooterBtn.goLeft,"moveView", MyDT.EnumBtnTarget.SceneManager, new string[]{ "3" } ,false);
			MyMethod.setBm (ref GC_GameManager.C_FooterBtn.goRight,"moveView", MyDT.EnumBtnTarget.SceneManager, new string[]{ "1" } ,false);
			break;

		case (int)EnumBgNumber.Bg03:
			MyMethod.setBm (ref GC_GameManager.C_FooterBtn.goLeft,"moveView", MyDT.EnumBtnTarget.SceneManager, new string[]{ "1" } ,false);
			MyMethod.setBm (ref GC_GameManager.C_FooterBtn.goRight,"moveView", MyDT.EnumBtnTarget.SceneManager, new string[]{ "2" } ,false);
			break;

		case (int)EnumBgNumber.Bg05:
			MyMethod.setBm (ref GC_GameManager.C_FooterBtn.goLeft,"moveView", MyDT.EnumBtnTarget.SceneManager, new string[]{ "6" } ,false);
			break;

		case (int)EnumBgNumber.Bg06:
			MyMethod.setBm (ref GC_GameManager.C_FooterBtn.goLeft,"moveView", MyDT.EnumBtnTarget.SceneManager, new string[]{ "9" } ,false);
			MyMethod.setBm (ref GC_GameManager.C_FooterBtn.goRight,"moveView", MyDT.EnumBtnTarget.SceneManager, new string[]{ "5" } ,false);
			break;

		case (int)EnumBgNumber.Bg07:
			MyMethod.setBm (ref GC_GameManager.C_FooterBtn.goLeft,"moveView", MyDT.EnumBtnTarget.SceneManager, new string[]{ "8" } ,false);
			break;

		case (int)EnumBgNumber.Bg08:
			MyMethod.setBm (ref GC_GameManager.C_FooterBtn.goRight,"moveView", MyDT.EnumBtnTarget.SceneManager, new string[]{ "7" } ,false);
			break;

		case (int)EnumBgNumber.Bg09:
			MyMethod.setBm (ref GC_GameManager.C_FooterBtn.goRight,"moveView", MyDT.EnumBtnTarget.SceneManager, new string[]{ "6" } ,false);
			break;

		case (int)EnumBgNumber.Bg10:
			MyMethod.setBm (ref GC_GameManager.C_FooterBtn.goLeft,"moveView", MyDT.EnumBtnTarget.SceneManager, new string[]{ "11" } ,false);
			break;

		case (int)EnumBgNumber.Bg11:
			MyMethod.setBm (ref GC_GameManager.C_FooterBtn.goRight,"moveView", MyDT.EnumBtnTarget.SceneManager, new string[]{ "10" } ,false);
			break;

		case (int)EnumBgNumber.Bg12:
			MyMethod.setBm (ref GC_GameManager.C_FooterBtn.goLeft,"moveView", MyDT.EnumBtnTarget.SceneManager, new string[]{ "13" } ,false);
			break;

		case (int)EnumBgNumber.Bg13:
			MyMethod.setBm (ref GC_GameManager.C_FooterBtn.goRight,"moveView", MyDT.EnumBtnTarget.SceneManager, new string[]{ "12" } ,false);
			break;

		case (int)EnumBgNumber.Bg15:
			MyMethod.setBm (ref GC_GameManager.C_FooterBtn.goLeft,"moveView", MyDT.EnumBtnTarget.SceneManager, new string[]{ "16" } ,false);
			break;

		case (int)EnumBgNumber.Bg16:
			MyMethod.setBm (ref GC_GameManager.C_FooterBtn.goRight,"moveView", MyDT.EnumBtnTarget.SceneManager, new string[]{ "15" } ,false);
			break;
		default:
			break;

		}
	}


	//bgのオブジェクトにセットしたcolliderに対する命令を、このオブジェクトに書く
	protected override void setBgCollider(string[] strArrArg){
		// chkCursor runs before every key, then the first argument names the collider that was
		// tapped.
		chkCursor ();
		switch (strArrArg [0]) {

		case "katen":

			// While the player is inside the Osiire view the katen is ignored.
			if (bOsiireIn) {
				return;
			}

			AudioManager.instance._Play ("curtain");
			// bg02_1 becomes bg02_2; any other sprite name becomes bg02_1.
			if (goBg.transform.FindChild ("katen").GetComponent<UISprite>().spriteName == "bg02_1") {
				goBg.transform.FindChild ("katen").GetComponent<UISprite>().spriteName = "bg02_2";
			} else {
				goBg.transform.FindChild ("katen").GetComponent<UISprite>().spriteName = "bg02_1";
			}

			break;

		case "ToGenkan":

			moveView (new string[]{ "5" });
			break;

		case "kitchen":

			moveView (new string[]{ "4" });
			break;

		case "Out":
			
			// Builds Bg01 by hand instead of through moveView, so iNowBg must already be Bg01 for
			// setFooterBtnParamOpt to bind the right targets.
			Destroy (goBg);
			goBg = null;
			setBottomObj ("Game/Bg/Bg01",ref goBg);
			goBg.transform.FindChild ("ToOsiire").gameObject.GetComponent<UISprite>().enabled = true;
			goBg.transform.FindChild ("ToOsiire").gameObject.GetComponent<BoxCollider>().enabled = true;
			// Fades the Osiire view with its TweenAlpha; it is not destroyed here, so goBgOsiire
			// still points at it.
			goBgOsiire.GetComponent<TweenAlpha> ().enabled = true;
			GC_GameManager.C_FooterBtn.goParrent.SetActive(true);
			GC_GameManager.C_FooterBtn.goLeft.SetActive (true);
			GC_GameManager.C_FooterBtn.goRight.SetActive (true);
			GC_GameManager.goBgTitle.SetActive (true);
			GC_GameManager.goBgTitle.GetComponent<UISprite>().spriteName = "stage1";
			setFooterBtnParamOpt ();
			bOsiireIn = false;
			break;
		case "ribingu":
			// goBg is destroyed and set to null before moveView builds view 1.
			Destroy (goBg);
			goBg = null;
			moveView (new string[]{ "1" });
			break;

		case "kaidan":
			// Places the BlackFadeInOut2 prefab, then scKaidanTo9 plays stair_1 and moves to view
			// 9 after 1.8 seconds.
			setBottomObj ("Common/BlackFadeInOut2");
			StartCoroutine ("scKaidanTo9");
			break;

		case "senmenjyo":

			moveView (new string[]{ "7" });
			break;

		case "nikairouka":
			setBottomObj ("Common/BlackFadeInOut2");
			StartCoroutine ("scKaidanTo10");
			break;
		case "rouka":
			moveView (new string[]{ "6" });
			break;
		case "jisitu":
			AudioManager.instance._Play ("door_open");
			moveView (new string[]{ "12" });

			chkCursor ();
			break;
		case "jisituback":
			// While item16 is held and the countdown is not released, leaving plays talk 38, and
			// closing talk 38 runs scGoToResult, which ends the stage.
			if (!bCountDownKaijyo && listItem.Contains ("item16")) {
				ctrlTalk (38, true);
				return;
			} else {
				moveView (new string[]{ "10" });
			}
			break;
		case "nikairoukaback":
			moveView (new string[]{ "10" });
			break;
		case "syosai":

			// Four outcomes: no item and still locked, or a wrong item and still locked, give
			// door_close with talk 39; item19 unlocks and consumes the key with talk 40, whose
			// close moves to view 15; once unlocked, any other tap opens the door and moves to
			// view 15.
			if (!GC_GameManager.bItemSelect && !bUseItem19) {
				
				AudioManager.instance._Play ("door_close");
				ctrlTalk (39, true);
				return;
			} else if (GC_GameManager.bItemSelect && !bUseItem19 && strItemNameForUse != "item19") {
				AudioManager.instance._Play ("door_close");
				ctrlTalk (39, true);
				return;
			} else if (GC_GameManager.bItemSelect && strItemNameForUse == "item19") {
				AudioManager.instance._Play ("door_key");
				ctrlTalk (40, true);
				chkOffSelectItemHide ();
				// The item icon and the list entry are separate, so both the "item19icon(Clone)"
				// object and the listItem entry are removed.
				Destroy (GameObject.Find ("item19icon(Clone)"));
				listItem.Remove ("item19");
				bUseItem19 = true;
				GC_GameManager.bItemSelect = false;
				return;
			} else {
				// Reached only after bUseItem19 is set, for example with item30 selected: the
				// first three tests fail and the door opens.
				AudioManager.instance._Play ("door_open");
				moveView (new string[]{ "15" });
			}
			break;

		case "ryousinsinnsitu":

			AudioManager.instance._Play ("door_open");
			moveView (new string[]{ "14" });
			break;

		case "futon":

			AudioManager.instance._Play ("futon");
			if (goBg.transform.FindChild ("futon").GetComponent<UISprite>().spriteName == "bg12_1") {
				goBg.transform.FindChild ("futon").GetComponent<UISprite>().spriteName = "bg12_2";
			} else {
				goBg.transform.FindChild ("futon").GetComponent<UISprite>().spriteName = "bg12_1";
			}
			break;

		case "isu":

			AudioManager.instance._Play ("chair");
			if (goBg.transform.FindChild ("isu").GetComponent<UISprite>().spriteName == "bg12_3") {
				goBg.transform.FindChild ("isu").GetComponent<UISprite>().spriteName = "";
			} else {
				goBg.transform.FindChild ("isu").GetComponent<UISprite>().spriteName = "bg12_3";
			}
			break;

		case "blood":

			//擦るフラグを立てる
			setBottomObj ("Game/PopUp/bloodcleanQuestion", ref goItemUseQuestion);

			break;

		case "rouka_akaiito":
			ctrlTalk (50, true);
			break;

		case "ryousinPic":
			// With item16 already held, the zoom opens with blood and pic_hahen hidden so the
			// piece cannot be taken again; both paths show talk 24.
			if (listItem.Contains ("item16")) {
				setBottomObj ("Game/ZmBg/bgzoom_ryousinPic", ref goZmBg);
				goZmBg.transform.FindChild ("blood").gameObject.SetActive (false);
				goZmBg.transform.FindChild ("pic_hahen").gameObject.SetActive (false);
				ctrlTalk (24, true);
			}else{
				setBottomObj ("Game/ZmBg/bgzoom_ryousinPic", ref goZmBg);
				ctrlTalk (24, true);
			}
			break;

		// Opens the bgzoom_daiyaruOpen zoom with its batu_daiyaru close button shown and hankati
		// hidden, over the gray screen.
		case "syuunou":
			AudioManager.instance._Play ("bed_open");
			setBottomObj ("Game/ZmBg/bgzoom_daiyaruOpen", ref goZmBg);
			goZmBg.transform.FindChild ("batu_daiyaru").gameObject.SetActive (true);
			goZmBg.transform.FindChild ("hankati").gameObject.SetActive (false);
			GC_GameManager.goGrayScreen.SetActive(true);
			break;

		case "karenda":
			setBottomObj ("Game/ZmBg/bgzoom_karenda", ref goZmBg);
			GC_GameManager.goGrayScreen.SetActive(true);
			break;

		case "hankati":

			// A tap while a talk bubble is up is ignored, so item15 cannot be taken in the middle
			// of dialogue.
			if (GC_GameManager.C_TalkObj.goParrent.activeSelf) {
				return;
			}
			Destroy(goZmBg);
			goZmBg = null;
			ctrlGetItem (new string[]{ "item15" });
			break;

		case "bgzoom_ryousinPic":

			// Only item15 used on the picture zoom does anything; no selection or any other item
			// just returns.
			if(!GC_GameManager.bItemSelect){return;}

			if(GC_GameManager.bItemSelect && strItemNameForUse != "item15"){
				return;
			}else if (GC_GameManager.bItemSelect && strItemNameForUse == "item15") {
				//組み合わせ可能
				//アイテムを破棄して、血を見えなくする
				goZmBg.transform.FindChild ("blood").gameObject.SetActive (false);
				// Hiding blood unlocks kirehasiPic; the zoom's own collider goes off and
				// pic_hahen's goes on, so the next tap reaches the piece.
				goZmBg.transform.FindChild ("batu_daiyaru").gameObject.SetActive (false);
				goZmBg.GetComponent<BoxCollider> ().enabled = false;
				goZmBg.transform.FindChild ("pic_hahen").gameObject.GetComponent<BoxCollider> ().enabled = true;

				chkOffSelectItemHide ();
				Destroy (GameObject.Find ("item15icon(Clone)"));
				listItem.Remove ("item15");
				setFirstItemBox ();
			}
			break;

		case "kirehasiPic":

			// item16 is given only after blood has been hidden by using item15.
			if (!goZmBg.transform.FindChild ("blood").gameObject.activeSelf) {
				Destroy (goZmBg);
				goZmBg = null;
				GC_GameManager.goGrayScreen.SetActive(false);
				ctrlGetItem (new string[]{ "item16" });
			}
			break;

		case "syasintate":
			// batu_daiyaru stays hidden while talk 46 shows and comes back when it closes; the
			// same holds for rousoku with talk 54 and tukue with talk 41.
			setBottomObj ("Game/ZmBg/bgzoom_syasintate2", ref goZmBg);
			ctrlTalk (46, true);
			goZmBg.transform.FindChild ("batu_daiyaru").gameObject.SetActive (false);
			GC_GameManager.goGrayScreen.SetActive(true);
			break;

		case "orugoruunder":
			//何かセリフ
			ctrlTalk(63,true);
			break;
		case "bgzoom_syasintate":

			// Needs item16 selected and bOrugoruSing set; it then places the bgzoom_syasintate2
			// zoom and blocks input.
			if(!GC_GameManager.bItemSelect){return;}

			if(GC_GameManager.bItemSelect && strItemNameForUse != "item16"){
				return;
			}else if(GC_GameManager.bItemSelect && strItemNameForUse == "item16" && bOrugoruSing){
				AudioManager.instance._Play ("photo_fit");
				Destroy (goZmBg);
				goZmBg = null;
				//写真を置く
				setBottomObj ("Game/ZmBg/bgzoom_syasintate2", ref goZmBg);
				GC_GameManager.goAllNotActive.SetActive (true);
			}

			break;
		case "syokidana":
			setBottomObj ("Game/ZmBg/bgzoom_syokidana", ref goZmBg);
			GC_GameManager.goGrayScreen.SetActive(true);

			break;

		case "bgzoom_syokidana_left":
			// Slides the left door from x 0 to 187.38 and blocks input during the slide. Only the
			// zoom's own collider stays on, and that tap comes back as bgzoom_syokidana_retrun.
			AudioManager.instance._Play ("cupboard");
			GC_GameManager.goAllNotActive.SetActive (true);
			//障子を開ける
			twpTmp = goZmBg.transform.FindChild ("left").gameObject.GetComponent<TweenPosition> ();

			goZmBg.GetComponent<BoxCollider> ().enabled = true;
			goZmBg.transform.FindChild ("left").gameObject.GetComponent<BoxCollider> ().enabled = false;
			goZmBg.transform.FindChild ("right_return").gameObject.GetComponent<BoxCollider> ().enabled = false;
			goZmBg.transform.FindChild ("right").gameObject.GetComponent<BoxCollider> ().enabled = false;

			// Sets from and to before PlayForward; the return case uses PlayReverse on the same
			// tween to slide back to 0.
			twpTmp.from.x = 0;
			twpTmp.to.x = 187.38f;
			twpTmp.enabled = true;
			twpTmp.PlayForward ();
			break;

		case "bgzoom_syokidana_retrun":
			AudioManager.instance._Play ("cupboard");
			GC_GameManager.goAllNotActive.SetActive (true);
			// Closing the left door turns on the noroimoji sprite, found by name anywhere in the
			// scene.
			GameObject.Find ("noroimoji").GetComponent<UISprite>().enabled = true;

			goZmBg.GetComponent<BoxCollider> ().enabled = false;
			//障子を開ける
			twpTmp = goZmBg.transform.FindChild ("left").gameObject.GetComponent<TweenPosition> ();

			goZmBg.transform.FindChild ("left").gameObject.GetComponent<BoxCollider> ().enabled = true;
			goZmBg.transform.FindChild ("right_return").gameObject.GetComponent<BoxCollider> ().enabled = false;
			goZmBg.transform.FindChild ("right").gameObject.GetComponent<BoxCollider> ().enabled = true;

			// Re-enables the left and right colliders, so either door can be opened again once the
			// slide ends.
			twpTmp.PlayReverse ();
			twpTmp.enabled = true;
			break;

		case "bgzoom_syokidana_right":
			AudioManager.instance._Play ("cupboard");
			GC_GameManager.goAllNotActive.SetActive (true);
			//障子を開ける
			twpTmp = goZmBg.transform.FindChild ("right").gameObject.GetComponent<TweenPosition> ();

			goZmBg.transform.FindChild ("right_return").gameObject.GetComponent<BoxCollider> ().enabled = true;
			goZmBg.transform.FindChild ("right").gameObject.GetComponent<BoxCollider> ().enabled = false;
			goZmBg.GetComponent<BoxCollider> ().enabled = false;
			goZmBg.transform.FindChild ("left").gameObject.GetComponent<BoxCollider> ().enabled = false;

			// The right door mirrors the left one, sliding to -187.38; only right_return stays
			// tappable while it is open.
			twpTmp.from.x = 0;
			twpTmp.to.x = -187.38f;
			twpTmp.enabled = true;
			twpTmp.PlayForward ();
			break;

		case "bgzoom_syokidana_right_return":
			AudioManager.instance._Play ("cupboard");
			GC_GameManager.goAllNotActive.SetActive (true);
			//障子を開ける
			twpTmp = goZmBg.transform.FindChild ("right").gameObject.GetComponent<TweenPosition> ();

			goZmBg.transform.FindChild ("right_return").gameObject.GetComponent<BoxCollider> ().enabled = false;
			goZmBg.transform.FindChild ("right").gameObject.GetComponent<BoxCollider> ().enabled = true;
			goZmBg.GetComponent<BoxCollider> ().enabled = false;
			goZmBg.transform.FindChild ("left").gameObject.GetComponent<BoxCollider> ().enabled = true;
			twpTmp.PlayReverse ();
			twpTmp.enabled = true;
			break;

		case "kibako":
			// kibako is given as item17 and hidden; setObjOpteBg7 keeps it hidden once item17 is
			// held.
			ctrlGetItem (new string[]{ "item17" });
			goBg.transform.FindChild ("kibako").gameObject.SetActive (false);
			break;

		case "bgzoom_kibako":
			// Closes the item zoom and opens the kibako zoom in its place.
			destroyZmItem ();
			GC_GameManager.goGrayScreen.SetActive (true);
			setBottomObj ("Game/ZmBg/bgzoom_kibako", ref goZmBg);
			break;

		case "kibako_inkey":
			
			destroyZmItem ();
			// Taking the key from the box zoom gives item19, which unlocks syosai.
			ctrlGetItem (new string[]{ "item19" });


			break;

		case "tukue":

			// The desk stays locked until "item30" is used on it. Then a tap opens the drawer, and
			// once the stuffed toy has been taken it shows the empty drawer sprite instead.
			if (!GC_GameManager.bItemSelect && !bUseItem30) {
				AudioManager.instance._Play ("door_close");
				ctrlTalk (39, true);
				return;
			} else if(GC_GameManager.bItemSelect && strItemNameForUse == "item30"){
				AudioManager.instance._Play ("study_key");
				setBottomObj ("Game/ZmBg/bgzoom_tukue", ref goZmBg);
				goZmBg.GetComponent<BoxCollider> ().enabled = false;
				ctrlTalk (41, true);
				goZmBg.transform.FindChild ("batu_daiyaru").gameObject.SetActive (false);
				Destroy (GameObject.Find ("item30icon(Clone)"));
				listItem.Remove ("item30");
				GC_GameManager.goGrayScreen.SetActive(true);
				bUseItem30 = true;
			}
			// The toy can only be taken after the desk has been unlocked, and the tap that unlocks
			// it still has item30 selected, so the zoom is not shown twice.
			if(bNuigurumeGet || (bUseItem30 && !GC_GameManager.bItemSelect)){
				//開けるイベント
				AudioManager.instance._Play ("study_open");
				setBottomObj ("Game/ZmBg/bgzoom_tukue", ref goZmBg);
				// Once item31 has been taken, the drawer shows the bgzoom_15_4 sprite.
				if(bNuigurumeGet) goZmBg.GetComponent<UISprite>().spriteName = "bgzoom_15_4";
				GC_GameManager.goGrayScreen.SetActive(true);
			}

			break;

		case "rousoku":
			setBottomObj ("Game/ZmBg/bgzoom_rousoku", ref goZmBg);
			goZmBg.transform.FindChild ("batu_daiyaru").gameObject.SetActive (false);
			GC_GameManager.goGrayScreen.SetActive(true);
			ctrlTalk (54, true);



			break;

		case "syosai_hondana":

			ctrlGetItem (new string[]{ "item30" });
			break;

		case "nuigurumi":
			// bNuigurumeGet makes this a one-time pickup; the zoom goes first so the item view is
			// not placed over it.
			if (!bNuigurumeGet) {
				Destroy (goZmBg);
				goZmBg = null;
				ctrlGetItem (new string[]{ "item31" });
				bNuigurumeGet = true;
			}
			break;

		case "yokusou":
			// Placing item31 consumes it, swaps yokusou for nuigurumi_yokusou and sets
			// bPutNuigurumi so setObjOpteBg8 keeps the swap.
			if(GC_GameManager.bItemSelect && strItemNameForUse == "item31"){
				chkOffSelectItemHide ();
				Destroy (GameObject.Find ("item31icon(Clone)"));
				listItem.Remove ("item31");
				GC_GameManager.bItemSelect = false;
				setFirstItemBox ();
				goBg.transform.FindChild ("yokusou").gameObject.SetActive (false);
				goBg.transform.FindChild ("nuigurumi_yokusou").gameObject.SetActive (true);
				bPutNuigurumi = true;
			}
			break;

		case "nuigurumi_yokusou":
			// The yuurei encounter countdown is paused while the popup is open;
			// setNuigurumiUseAction leads to NormalEnd, and setNuigurumiNoUse plays talk 36.
			bYuureiEnCountPause = true;
			setBottomObj ("Game/PopUp/nuigurumiUseQuestion", ref goItemUseQuestion);

			break;

		case "kage":
			ctrlTalk (64, true);
			break;

		case "onn":
			ctrlTalk (64, true);
			break;

		case "gou":
			ctrlTalk (64, true);
			break;

		case "donguri":
			ctrlTalk (64, true);
			break;
		default:
			break;
		}
	}

	/// <summary>
	/// Closes the popup; if the encounter countdown is running, stops its two sounds, switches to
	/// stage_BGM1 and marks it released before the ending starts.
	/// </summary>
	private void setNuigurumiUseAction(){
		Destroy (goItemUseQuestion);
		goItemUseQuestion = null;

		//カウントなんちゃらをの停止処理
		if (bStartEnCountDown) {
			AudioManager.instance._Stop ("encount_1");
			AudioManager.instance._Stop ("encount_2");
			AudioManager.instance._Play ("stage_BGM1");
			bYuureiEnCountKiajyo = true;
			bStartEnCountDown = false;
		} 

		// scGoNormalEnd blocks input for three seconds before loading the ending.
		StartCoroutine ("scGoNormalEnd");
	}

	/// <summary>
	/// Writes the stage mark and loads the NormalEnd scene through the Load scene. Unlike
	/// scGoToResult, it does not update ClearStgNum.
	/// </summary>
	private IEnumerator scGoNormalEnd(){
		GC_GameManager.goAllNotActive.SetActive (true);
		yield return new WaitForSeconds (3.0f);

		// Only this stage's mark is set, as the result path does.
		upDateStringPrefs ("StageCreared", 4, 6);
		// PlayerPrefs.Save writes the preferences out before the scene change.
		PlayerPrefs.Save ();

		// The target scene name is stored on AppManager first, then the Load scene is entered.
		AppManager.instance.strLoadScene = "NormalEnd";
		AppManager.instance.setMoveScene ("Load");
	}

	/// <summary>
	/// Same release of the encounter countdown as setNuigurumiUseAction, but the pause flag is left
	/// set and the stage goes on with talk 36.
	/// </summary>
	private void setNuigurumiNoUse(){
		Destroy (goItemUseQuestion);
		goItemUseQuestion = null;

		//カウントなんちゃらをの停止処理
		if (bStartEnCountDown) {
			bYuureiEnCountPause = true;
			AudioManager.instance._Stop ("encount_1");
			AudioManager.instance._Stop ("encount_2");
			AudioManager.instance._Play ("stage_BGM1");
			bYuureiEnCountKiajyo = true;
			bStartEnCountDown = false;
		} 

		ctrlTalk (36, true);
	}

	private void setOsiireOpen(){
		// 9 is the value StartStg sets, so the Osiire stays shut with talk 4 until the phone talk
		// state moves on.
		if (iPhoneTalkState == 9) {
			ctrlTalk (4, true);
			return;
		}
		// The enabled state of the OsiireClose sprite decides the toggle: enabled means closed, so
		// the tap opens it, and the other way round.
		if (goBgOsiire.transform.Find ("OsiireClose").GetComponent<UISprite> ().enabled) {
			AudioManager.instance._Play ("closet_open");
			goBgOsiire.transform.Find ("OsiireClose").GetComponent<UISprite> ().enabled = false;
			goBgOsiire.GetComponent<BoxCollider> ().enabled = false;
			goBgOsiire.transform.Find ("OsiireOpen").GetComponent<UISprite> ().enabled = true;

			// Talk 11 plays only on the first opening while onnnanoko is visible; bOnePeaceTvIn
			// blocks repeats.
			if (GameObject.Find ("onnnanoko").GetComponent<UISprite>().enabled && !bOnePeaceTvIn) {
				ctrlTalk (11, true);
				bOnePeaceTvIn = true;
			}

		} else {
			AudioManager.instance._Play ("closet_close");
			goBgOsiire.transform.Find ("OsiireClose").GetComponent<UISprite> ().enabled = true;
			goBgOsiire.GetComponent<BoxCollider> ().enabled = true;
			goBgOsiire.transform.Find ("OsiireOpen").GetComponent<UISprite> ().enabled = false;
		}

		// Once iPhoneTalkState is above 3, for example 4, ToOut appears and every Osiire collider
		// goes off, so the Osiire stays as this tap left it.
		if (iPhoneTalkState > 3) {
			goBgOsiire.transform.FindChild ("ToOut").gameObject.SetActive(true);
			goBgOsiire.transform.Find ("OsiireClose").GetComponent<BoxCollider> ().enabled = false;
			goBgOsiire.transform.Find ("OsiireOpen").GetComponent<BoxCollider> ().enabled = false;
			goBgOsiire.GetComponent<BoxCollider> ().enabled = false;

		}


	}

	/// <summary>
	/// Same toggle as setOsiireOpen, but state 7 blocks it with talk 28 and there is no onnnanoko
	/// check.
	/// </summary>
	private void setOsiire2Open(){

		if (iPhoneTalkState == 7) {
			ctrlTalk (28, true);
			return;
		}

		if (goBgOsiire.transform.Find ("OsiireClose").GetComponent<UISprite> ().enabled) {
			AudioManager.instance._Play ("closet_open");
			goBgOsiire.transform.Find ("OsiireClose").GetComponent<UISprite> ().enabled = false;
			goBgOsiire.GetComponent<BoxCollider> ().enabled = false;
			goBgOsiire.transform.Find ("OsiireOpen").GetComponent<UISprite> ().enabled = true;

		} else {
			AudioManager.instance._Play ("closet_close");
			goBgOsiire.transform.Find ("OsiireClose").GetComponent<UISprite> ().enabled = true;
			goBgOsiire.GetComponent<BoxCollider> ().enabled = true;
			goBgOsiire.transform.Find ("OsiireOpen").GetComponent<UISprite> ().enabled = false;
		}

		if (iPhoneTalkState > 3) {
			goBgOsiire.transform.FindChild ("ToOut").gameObject.SetActive(true);
			goBgOsiire.transform.Find ("OsiireClose").GetComponent<BoxCollider> ().enabled = false;
			goBgOsiire.transform.Find ("OsiireOpen").GetComponent<BoxCollider> ().enabled = false;
			goBgOsiire.GetComponent<BoxCollider> ().enabled = false;

		}

	}
		
	//ポップアップを閉じたときの処理
	protected override void closePopUpOpt() {
		// Every popup close ends by replaying talk 1.
		ctrlTalk (1, true);
	}

	//アイテムボタン押したときの処理
	protected override void setItemTalkCommon(string strItemName){
		// Ignored while a zoom item is selected; otherwise the tap marker is hidden and the zoom
		// close button is shown before the item's talk, shown with false.
		if (GC_GameManager.bZmItemSelect) {
			return;
		}
		GC_GameManager.C_TalkObj.goTap.SetActive (false);
		GC_GameManager.goZmItemBgBatu.SetActive (true);
		switch (strItemName) {
		case "item14":
			ctrlTalk (22, false);
			break;
		case "item15":
			ctrlTalk (23, false);
			break;
		case "item16":
			ctrlTalk (25, false);
			break;
		case "item17":
			ctrlTalk (55, false);
			break;
		case "item18":
			ctrlTalk (57, false);
			// The Key child is hidden once item19 is held or has been used, so the item18 zoom
			// does not offer it again.
			if (listItem.Contains ("item19") || bUseItem19) {
				GameObject.Find ("Key").SetActive (false);
			}
			break;
		case "item19":
			ctrlTalk (58, false);
			break;

		case "item30":
			ctrlTalk (59, false);
			break;
		case "item31":
			ctrlTalk (61, false);
			break;
		default:
			break;
		}
	}

	/// <summary>
	/// Ends a combine attempt. No selection returns; a null combine item just clears the selection.
	/// </summary>
	protected override void setItemGousei(string[] strArrArgs){
		if (!GC_GameManager.bItemSelect) {
			return;
		}
		if (strItemNameForGousei == null) {
			chkOffSelectItemHide ();
			GC_GameManager.bItemSelect = false;
			return;
		}
		// The highlight name comes from the item name, for example item15 gives select15.
		GameObject.Find ("select" + strItemNameForGousei.Replace ("item", string.Empty)).GetComponent<UISprite> ().enabled = false;
		GC_GameManager.bItemSelect = false;
		// The number is compared with the first argument: a match leaves strItemNameForGousei set,
		// a mismatch clears it, and both hide goHeaderOff.
		if (strItemNameForGousei.Replace ("item", string.Empty) == strArrArgs [0].ToString ()) {
			GC_GameManager.goHeaderOff.SetActive (false);


		} else {
			GC_GameManager.goHeaderOff.SetActive (false);
			strItemNameForGousei = null;
		}
	}

	//アイテムを取得したときの処理
	protected override void setItemFind(string[] strArrArgs){

		//アイテム1とリボンが組み合わさった場合のみ有効
		if (strArrArgs [0].ToString() == "1") {
			// Runs only when the first argument is "1": the zoom item is swapped for the
			// ZmItem_item2 prefab under goBottomObj.
			Destroy (GC_ItemManager.goZmItem);

			GC_ItemManager.goZmItem = MyMethod.setInstantiate ("Game/ZmItem/ZmItem_item2"); 

			//ZmItem_item1の親を変更
			MyMethod.setParrent (ref GC_ItemManager.goZmItem, ref GC_GameManager.goBottomObj);

			//ボトムメニューから削除
			Destroy (GameObject.Find ("item1icon(Clone)"));
			// The item1 icon is removed, then setItem adds item3 and item2 and talk 41 shows.
			setItem ("item3", 0);
			setItem ("item2", 1);
			ctrlTalk (41, false);
		}
	}

	private void setOsiireMiddleTap(){
	}

	//吹き出しが消えたときの処理
	protected override void setEndTalkOption(string []strArrArg){
		// Called with the id of the talk that just closed; setFixCursor runs after every id.
		switch (strArrArg[0].ToString ()) {
		// The phone notice effect shows when talk 3 closes.
		case "3":	//アプリの通知を出すタイミング
			setPhoneNoticeEffect ();
			break;
		case "5":		//ドア閉まるタイミング
			// Talk 5 leaves the Osiire view: bOsiireIn is cleared at once, and scMoveBg5 fades and
			// moves to view 5.
			StartCoroutine ("scMoveBg5");
			bOsiireIn = false;
			break;

		case "47":
			// Both knock talks open the door question through scDoorEventAction with input blocked
			// until it appears.
			StartCoroutine ("scDoorEventAction");
			GC_GameManager.goAllNotActive.SetActive (true);
			break;

		case "48":
			StartCoroutine ("scDoorEventAction");
			GC_GameManager.goAllNotActive.SetActive (true);
			break;

		case "17":	//ゲーム起動した瞬間
			// Talk 17 starts the countdown through setCountDownNonFrame, talk 26 turns on yuurei
			// encounter mode, and talk 51 starts the encounter countdown.
			setCountDownNonFrame ();
			break;

		case "26":
			bYuureiEnCountMode = true;
			break;

		case "51":	//携帯を手に入れて四角をタップした瞬間
			setEnCountDown ();
			break;

		case "40":

			// Talk 40 closes after item19 unlocks syosai, and the view moves to 15.
			moveView (new string[]{ "15" });
			break;

		case "30":
			StartCoroutine ("scHoutyouEvent");
			break;

		case "34":
			// Talk 34 comes from the senmenjyo tap; a running encounter countdown is unpaused and
			// restarted before the move to view 8.
			Destroy (goBg);
			goBg = null;

			if (bStartEnCountDown) {
				bYuureiEnCountPause = false;
				startYuureiEnCount ();
			}

			moveView (new string[]{ "8" });
			break;

		case "54":
			// Talk 54, 46 and 41 bring back the zoom close button hidden while they showed; talk
			// 41 also re-enables the tukue zoom collider.
			goZmBg.transform.FindChild ("batu_daiyaru").gameObject.SetActive (true);
			break;
		case "46":
			goZmBg.transform.FindChild ("batu_daiyaru").gameObject.SetActive (true);
			break;
		case "41":
			goZmBg.transform.FindChild ("batu_daiyaru").gameObject.SetActive (true);
			goZmBg.GetComponent<BoxCollider> ().enabled = true;
			break;
		case "42":
			// Talk 42 starts the knock cycle; scUseItem10 also shows talk 42, so it starts the
			// cycle too.
			GC_GameManager.goAllNotActive.SetActive (true);
			StartCoroutine ("scDoorEventActionFirst");
			break;

		case "38":
			StartCoroutine ("scGoToResult");
			break;

		default:
			break;
		}

		setFixCursor ();
	}

	/// <summary>
	/// Fades to black, waits one second, destroys both the Osiire view and goBg, swaps stage_BGM3
	/// for stage_BGM1 and moves to view 5.
	/// </summary>
	private IEnumerator scMoveBg5(){

		setBottomObj ("Common/BlackFadeInOut");

		yield return new WaitForSeconds (1.0f);

		Destroy (goBgOsiire);
		goBgOsiire = null;
		Destroy (goBg);
		goBg = null;
		AudioManager.instance._Stop ("stage_BGM3");
		AudioManager.instance._Play ("stage_BGM1");
		moveView (new string[]{ "5" });
	}

	/// <summary>
	/// Blocks input, waits 0.5 seconds, fades, waits one second, then records progress and loads
	/// the Result scene.
	/// </summary>
	private IEnumerator scGoToResult(){
		GC_GameManager.goAllNotActive.SetActive (true);
		yield return new WaitForSeconds (0.5f);
		GC_GameManager.goFade.SetActive (true);
		yield return new WaitForSeconds (1.0f);
		// ClearStgNum only goes up: with 4 stored and stage 5 challenged it becomes 5, while
		// replaying stage 3 leaves 4.
		if (PPManager.instance.iClearStgNum < AppManager.instance.iChallengeStgNum) {
			PPManager.instance.setPP ("ClearStgNum", AppManager.instance.iChallengeStgNum);
		}

		upDateStringPrefs ("StageCreared", 4 ,6);

		AppManager.instance.strLoadScene = "Result";
		AppManager.instance.setMoveScene ("Load");
	}

	/// <summary>
	/// Blocks all input for fTime seconds, then shows talk 8.
	/// </summary>
	protected IEnumerator yuureiTalkStart(float fTime){
		GC_GameManager.goAllNotActive.SetActive (true);
		yield return new WaitForSeconds (fTime);
		GC_GameManager.goAllNotActive.SetActive (false);
		chkCursor ();
		ctrlTalk (8, true);
	}

	/// <summary>
	/// Blocks normal input and shows the phone notice; nothing follows the wait.
	/// </summary>
	protected IEnumerator scStartSNS(float fTime){
		GC_GameManager.goNormalNotActive.SetActive (true);
		setPhoneNoticeEffect ();
		yield return new WaitForSeconds (fTime);

	}

	//携帯を開くときの処理
	protected override void openPhoneOpt() {

		//スマホのアイコン上に通知レンズフレアーを発生

		startPhoneEffect ();
	}

	//SNS画面を閉じるときの処理
	protected override void closeSNSOpt(int iSNSFinishNum){
		// The first close of SNS 10 plays talk 5, which moves the player out of the Osiire view;
		// the first close of SNS 11 plays talk 27; every other close only hides goHeaderOff.
		switch (iSNSFinishNum) {
		case 10:
			
			if(!bFirstSNSFinished){
				ctrlTalk (5, true);
				bFirstSNSFinished = true;
			}else{
				GC_GameManager.goHeaderOff.SetActive (false);
			}


			break;
		case 11:
			if (!bSecondSNSFinished) {
				ctrlTalk (27, true);
				bSecondSNSFinished = true;
			} else {
				GC_GameManager.goHeaderOff.SetActive (false);
			}
			break;
	
		default:
			GC_GameManager.goHeaderOff.SetActive (false);
			break;
		}
	}

	/// <summary>
	/// Fires once, from Bg08 while holding item31: talk 30 plays, bHoutyouEvent is set and true is
	/// returned; closing talk 30 starts scHoutyouEvent.
	/// </summary>
	protected override bool setMoveSpecialProcess(){
		if (iNowBg == (int)EnumBgNumber.Bg08 && listItem.Contains ("item31") && !bHoutyouEvent) {
			ctrlTalk (30, true);
			bHoutyouEvent = true;
			return true;
		}else{
			return false;
		}

	}

	/// <summary>
	/// Pauses a running encounter countdown, starts the houtyou tween, blocks input for 0.5
	/// seconds, then opens the bgzoom_houtyou zoom with the kitchen_knife sound. closeHoutyouEvent
	/// hides houtyou and shows talk 31.
	/// </summary>
	private IEnumerator scHoutyouEvent(){

		GC_GameManager.goHeaderOff.SetActive (true);
		if (bStartEnCountDown) {
			bYuureiEnCountPause = true;
		}
		goBg.transform.FindChild ("houtyou").gameObject.GetComponent<TweenPosition> ().enabled = true;
		GC_GameManager.goAllNotActive.SetActive (true);
		yield return new WaitForSeconds (0.5f);
		GC_GameManager.goAllNotActive.SetActive (false);
		GC_GameManager.goGrayScreen.SetActive(true);
		setBottomObj ("Game/ZmBg/bgzoom_houtyou", ref goZmBg);
		AudioManager.instance._Play ("kitchen_knife");
		yield return new WaitForSeconds (0.5f);
		// The zoom's own TweenPosition is stopped half a second after it appears.
		goZmBg.GetComponent<TweenPosition> ().enabled = false;

	}

	/// <summary>
	/// Waits one second, shows talk 9 and sets bTVStatus.
	/// </summary>
	protected IEnumerator scTVOFFTalk(){
		yield return new WaitForSeconds (1.0f);
		ctrlTalk (9, true);
		bTVStatus = true;
	}

	private void TVsuna(){
		GameObject.Find ("TVOn").GetComponent<UISprite>().spriteName = "";
	}

	protected override void setPlace(){

	}
	/// <summary>
	/// Shows onnnanoko for 0.4 seconds with all input blocked.
	/// </summary>
	private IEnumerator scChildShow(){
		GC_GameManager.goAllNotActive.SetActive(true);
		goBg.transform.FindChild ("onnnanoko").gameObject.GetComponent<UISprite> ().enabled = true;
		yield return new WaitForSeconds (0.4f);
		goBg.transform.FindChild ("onnnanoko").gameObject.GetComponent<UISprite> ().enabled = false;
		GC_GameManager.goAllNotActive.SetActive(false);
	}

	//tapの処理
	protected override void setPlayCameraTap(string[] strArrArgs){
		// Handles taps routed from the camera view, keyed by the first argument.
		switch (strArrArgs [0].ToString ()) {
		case "kitchen":
			ctrlTalk (27, true);
			GC_GameManager.C_FooterBtn.goParrent.SetActive(true);
			GC_GameManager.C_FooterBtn.goLeft.SetActive (true);
			GC_GameManager.C_FooterBtn.goRight.SetActive (true);
			GC_GameManager.goBgTitle.SetActive (true);
			break;
		case "Out":
			// The music after leaving depends on bPinchFlg: stage_BGM2 when set, stage_BGM1
			// otherwise.
			if (bPinchFlg) {
				AudioManager.instance._Stop ("stage_BGM3");
				AudioManager.instance._Play ("stage_BGM2");
			} else {
				AudioManager.instance._Stop ("stage_BGM3");
				AudioManager.instance._Play ("stage_BGM1");

			}

			if (GC_GameManager.goHeaderOff.activeSelf) {
				GC_GameManager.goHeaderOff.SetActive (false);
			}

			// Leaving with the countdown released while iPhoneTalkState is 10 shows the phone
			// notice again.
			if (bCountDownKaijyo && iPhoneTalkState == 10) {
				setPhoneNoticeEffect ();
			}
			Destroy (goBg);
			goBg = null;
			// Rebuilds Bg01 through both setup hooks, then fades the Osiire view out and binds the
			// footer for the current iNowBg.
			setObjBaseBg1 ();
			setObjOpteBg1 ();
			goBg.transform.FindChild ("ToOsiire").gameObject.GetComponent<UISprite>().enabled = true;
			goBg.transform.FindChild ("ToOsiire").gameObject.GetComponent<BoxCollider>().enabled = true;
			goBgOsiire.GetComponent<TweenAlpha> ().enabled = true;
			GC_GameManager.C_FooterBtn.goParrent.SetActive(true);
			GC_GameManager.C_FooterBtn.goLeft.SetActive (true);
			GC_GameManager.C_FooterBtn.goRight.SetActive (true);
			GC_GameManager.goBgTitle.SetActive (true);
			GC_GameManager.goBgTitle.GetComponent<UISprite>().spriteName = "stage1";
			setFooterBtnParamOpt ();
			bOsiireIn = false;
			break;
		case "OutBg13":
			// OutBg13, OutBg14 and OutBg16 repeat the Out steps for the other Osiire views;
			// OutBg16 skips the goHeaderOff and phone notice checks.
			AudioManager.instance._Stop ("stage_BGM3");
			AudioManager.instance._Play ("stage_BGM1");

			if (GC_GameManager.goHeaderOff.activeSelf) {
				GC_GameManager.goHeaderOff.SetActive (false);
			}

			if (bCountDownKaijyo && iPhoneTalkState == 10) {
				setPhoneNoticeEffect ();
			}
			Destroy (goBg);
			goBg = null;
			// setObjOpteBg13 leaves only the right arrow, which setFooterBtnParamOpt binds to view
			// 12.
			setObjBaseBg13 ();
			setObjOpteBg13 ();
			goBg.transform.FindChild ("ToOsiire").gameObject.GetComponent<UISprite>().enabled = true;
			goBg.transform.FindChild ("ToOsiire").gameObject.GetComponent<BoxCollider>().enabled = true;
			goBgOsiire.GetComponent<TweenAlpha> ().enabled = true;
			GC_GameManager.goBgTitle.SetActive (true);
			setFooterBtnParamOpt ();
			bOsiireIn = false;
			break;

		case "OutBg14":
			AudioManager.instance._Stop ("stage_BGM3");
			AudioManager.instance._Play ("stage_BGM1");

			if (GC_GameManager.goHeaderOff.activeSelf) {
				GC_GameManager.goHeaderOff.SetActive (false);
			}

			if (bCountDownKaijyo && iPhoneTalkState == 10) {
				setPhoneNoticeEffect ();
			}
			Destroy (goBg);
			goBg = null;
			// setObjOpteBg14 hides the whole footer, and nothing here shows it again.
			setObjBaseBg14 ();
			setObjOpteBg14 ();
			goBg.transform.FindChild ("ToOsiire").gameObject.GetComponent<UISprite>().enabled = true;
			goBg.transform.FindChild ("ToOsiire").gameObject.GetComponent<BoxCollider>().enabled = true;
			goBgOsiire.GetComponent<TweenAlpha> ().enabled = true;
			GC_GameManager.goBgTitle.SetActive (true);
			setFooterBtnParamOpt ();
			bOsiireIn = false;
			break;
		case "OutBg16":
			AudioManager.instance._Stop ("stage_BGM3");
			AudioManager.instance._Play ("stage_BGM1");

			Destroy (goBg);
			goBg = null;
			setObjBaseBg16 ();
			setObjOpteBg16 ();
			goBg.transform.FindChild ("ToOsiire").gameObject.GetComponent<UISprite>().enabled = true;
			goBg.transform.FindChild ("ToOsiire").gameObject.GetComponent<BoxCollider>().enabled = true;
			goBgOsiire.GetComponent<TweenAlpha> ().enabled = true;
			GC_GameManager.goBgTitle.SetActive (true);
			setFooterBtnParamOpt ();
			bOsiireIn = false;
			break;

		case "ribingu":
			// iNowBg is set first so setFooterBtnParamOpt binds the Bg01 targets.
			iNowBg = (int)EnumBgNumber.Bg01;
			// The room is rebuilt before the nozokiana first action or while the countdown runs;
			// after that action with no countdown, the vibe event plays instead.
			if (!bScNozokianaFirstAction || bStartCountDown == true) {
				Destroy (goBg);
				goBg = null;
				setBottomObj ("Game/Bg/Bg01",ref goBg);
				goBg.transform.FindChild ("ToOsiire").gameObject.GetComponent<UISprite>().enabled = true;
				goBg.transform.FindChild ("ToOsiire").gameObject.GetComponent<BoxCollider>().enabled = true;
				GC_GameManager.C_FooterBtn.goParrent.SetActive(true);
				GC_GameManager.C_FooterBtn.goLeft.SetActive (true);
				GC_GameManager.C_FooterBtn.goRight.SetActive (true);
				GC_GameManager.goBgTitle.SetActive (true);
				GC_GameManager.goBgTitle.GetComponent<UISprite>().spriteName = "stage1";
				setFooterBtnParamOpt ();
			}
			else if (bScNozokianaFirstAction == true && bStartCountDown == false) {
				//バイブ音発生
				chkCursor();
				// Talk 16 and startVibe run, and still_catcLegs and still_hand show on the goBg
				// that is already there.
				ctrlTalk (16, true);
				startVibe ();
				goBg.transform.FindChild ("still_catcLegs").gameObject.SetActive (true);
				goBg.transform.FindChild ("still_hand").gameObject.SetActive (true);

			}
			break;

		case "dtGroup":

			break;

		case "senmenjyo":
			// Talk 34 closes into the move to view 8 in setEndTalkOption.
			ctrlTalk (34, true);
			break;

		case "nikairouka":
			ctrlTalk (36, true);
			break;
		case "nikairouka_syosaimae":
			Destroy(goBg);
			goBg = null;
			moveView (new string[]{ "11" });
			break;
		default:
			break;
		}
	}

	/// <summary>
	/// Three taps: the first sets bg03_2, the second bg03_3, the third starts the scale and
	/// position tweens and resets the count to 0.
	/// </summary>
	private void tapYuurei(){
		if (iYuureiTapCounter == 0) {
			goYuurei.transform.FindChild ("yuureibody").gameObject.GetComponent<UISprite>().spriteName = "bg03_2";
			iYuureiTapCounter++;
		} else if(iYuureiTapCounter == 1){
			goYuurei.transform.FindChild ("yuureibody").gameObject.GetComponent<UISprite>().spriteName = "bg03_3";
			iYuureiTapCounter++;
		}else if(iYuureiTapCounter == 2){
			goYuurei.GetComponent<TweenScale> ().enabled = true;
			goYuurei.GetComponent<TweenPosition> ().enabled = true;
			iYuureiTapCounter = 0;
		}
	}
		
	//アイテム5を使う処理
	protected override void setItem5UsePopUp(){
		// A tap while any item is selected only clears the selection; otherwise the item5 question
		// opens.
		if (GC_GameManager.bItemSelect) {
			chkOffSelectItemHide ();
			GC_GameManager.bItemSelect = false;
			return;
		}

		setBottomObj ("Game/PopUp/Item5UseQuestion",ref goItemUseQuestion);

	}

	//アイテム10を使う
	protected void setItem10UsePopUp(){
		// The selection is always cleared, and the question opens only in Bg06.
		chkOffSelectItemHide ();
		GC_GameManager.bItemSelect = false;

		if (iNowBg == (int)EnumBgNumber.Bg06) {
			setBottomObj ("Game/PopUp/Item10UseQuestion", ref goItemUseQuestion);
		} 
	}

	/// <summary>
	/// Like setItem5UsePopUp, but the question opens only in Bg12.
	/// </summary>
	protected void setItem11UsePopUp(){
		if (GC_GameManager.bItemSelect) {
			chkOffSelectItemHide ();
			GC_GameManager.bItemSelect = false;
			return;
		}
		if (iNowBg == (int)EnumBgNumber.Bg12) {
			setBottomObj ("Game/PopUp/Item11UseQuestion", ref goItemUseQuestion);
		} 
	}

	/// <summary>
	/// Consumes item5 from both the icon and the list, then scUseItem5 places the penlight and
	/// shows talk 37.
	/// </summary>
	public void setItem5UseAction(){
		Destroy (goItemUseQuestion);
		goItemUseQuestion = null;
		destroyZmItem ();
		Destroy (GameObject.Find ("item5icon(Clone)"));
		StartCoroutine ("scUseItem5");
		listItem.Remove ("item5");

	}

	/// <summary>
	/// Closes the question and starts scUseItem10, which shows talk 42 and consumes item10.
	/// </summary>
	public void setItem10UseAction(){
	
		Destroy (goItemUseQuestion);
		goItemUseQuestion = null;

		StartCoroutine ("scUseItem10");

	}

	//袖机の上部にある鍵をとる（アイテム12）

	public void setItem11UseAction(){

		// Swaps item11 for item12: the list entry, the icon and objects tagged Item are removed,
		// item12 is given and the item box is refreshed.
		Destroy (goItemUseQuestion);
		goItemUseQuestion = null;

		destroyZmItem ();

		listItem.Remove ("item11");
		MyMethod.setDestroyTag ("Item");
		Destroy (GameObject.Find ("item11icon(Clone)"));
		ctrlGetItem (new string[]{"item12"});
		setFirstItemBox ();
	}
		
	/// <summary>
	/// Clearing strItemNameForUse drops the pending use, so the next tap is not treated as using
	/// that item.
	/// </summary>
	public void closeItem2UsePopUp(){
		AudioManager.instance._Play ("cancel");

		Destroy (goItemUseQuestion);
		goItemUseQuestion = null;
		strItemNameForUse = null;
	}
		
	/// <summary>
	/// Closes the nozokiana question and shows the footer, its left arrow and the stage title
	/// again.
	/// </summary>
	public void closeNozokianaPopUp(){
		Destroy (goItemUseQuestion);
		goItemUseQuestion = null;
		GC_GameManager.C_FooterBtn.goParrent.SetActive(true);
		GC_GameManager.C_FooterBtn.goLeft.SetActive (true);
		GC_GameManager.goStgTitle.SetActive (true);
	}

	/// <summary>
	/// One second later destroys the yuurei, restores the footer and shows talk 17, whose close
	/// starts the countdown.
	/// </summary>
	private IEnumerator scGoodBayYuurei(){
		yield return new WaitForSeconds (1.0f);
		Destroy (goYuurei);
		goYuurei = null;
		GC_GameManager.C_FooterBtn.goParrent.SetActive(true);
		GC_GameManager.C_FooterBtn.goLeft.SetActive (true);
		GC_GameManager.C_FooterBtn.goRight.SetActive (true);
		ctrlTalk (17, true);
	}

	/// <summary>
	/// Entering the Osiire view restarts the music with stage_BGM3, shows goHeaderOff during either
	/// countdown and places Bg02 behind the Osiire view.
	/// </summary>
	public void setGoToOsiire(){
		AudioManager.instance._ALLSoundStop ();
		AudioManager.instance._Play ("stage_BGM3");
		if (bStartEnCountDown || bStartCountDown) {
			GC_GameManager.goHeaderOff.SetActive (true);
		}
		bOsiireIn = true;
		ctrlFooterBtnShow (false);
		GC_GameManager.goBgTitle.SetActive (false);
		Destroy (goBg);
		goBg = null;
		setBottomObj ("Game/Bg/Bg02",ref goBg);
		setObjBaseBgOsiire ();

		// Hiding releases at most one countdown per entry, the plain countdown first; with both
		// running, only bStartCountDown is released this time.
		if (bStartCountDown && !bCountDownKaijyo) {
			GC_GameManager.goMask.SetActive (true);
			setCountDownKaijyo ();
		} else if (bStartEnCountDown && !bYuureiEnCountKiajyo) {
			GC_GameManager.goMask.SetActive (true);
			setEnCountDownKaijyo ();
		}

		// The TV goes off when it was never switched on or the countdown is released; otherwise it
		// comes back on with onnnanoko once bOnePeaceTvIn is set.
		if (!bTVStatus || bCountDownKaijyo) {
			GameObject.Find ("TVOn").GetComponent<TVSuna> ().bTvSuna = false;
			GameObject.Find ("TVOn").GetComponent<TVSuna> ().enabled = false;
			GameObject.Find ("TVOn").GetComponent<UISprite> ().enabled = false;
		}else{
			//以下のif文は本当はいらないがtvOpenの処理をこの中に記載
			if (bOnePeaceTvIn) {
				setTvOnOff (true);
				GameObject.Find ("onnnanoko").GetComponent<UISprite>().enabled = true;
			}
		}

		// A released countdown always leaves the TV off, even if the branch above turned it on.
		if (bCountDownKaijyo) {
			GameObject.Find ("TVOn").GetComponent<TVSuna> ().bTvSuna = false;
			GameObject.Find ("TVOn").GetComponent<TVSuna> ().enabled = false;
			GameObject.Find ("TVOn").GetComponent<UISprite> ().enabled = false;
		}
	}

	/// <summary>
	/// Same entry steps as setGoToOsiire, with Bg12 behind BgOsiire2 and backjisitu hidden, and no
	/// TV handling.
	/// </summary>
	public void setGoToOsiire13(){
		AudioManager.instance._ALLSoundStop ();
		AudioManager.instance._Play ("stage_BGM3");
		if (bStartEnCountDown || bStartCountDown) {
			GC_GameManager.goHeaderOff.SetActive (true);
		}
			bOsiireIn = true;
			ctrlFooterBtnShow (false);
			GC_GameManager.goBgTitle.SetActive(false);
			Destroy (goBg);
			goBg = null;
			setBottomObj ("Game/Bg/Bg12",ref goBg);
			setObjBaseBgOsiire13 ();
			goBg.transform.FindChild ("backjisitu").gameObject.SetActive (false);
		if (bStartCountDown && !bCountDownKaijyo) {
			GC_GameManager.goMask.SetActive (true);
			setCountDownKaijyo ();
		} else if (bStartEnCountDown && !bYuureiEnCountKiajyo) {
			GC_GameManager.goMask.SetActive (true);
			setEnCountDownKaijyo ();
		}
	}

	/// <summary>
	/// Same entry steps with Bg14 behind BgOsiire3 and backryousin hidden.
	/// </summary>
	public void setGoToOsiire14(){
		AudioManager.instance._ALLSoundStop ();
		AudioManager.instance._Play ("stage_BGM3");
		if (bStartEnCountDown || bStartCountDown) {
			GC_GameManager.goHeaderOff.SetActive (true);
		}
		bOsiireIn = true;
		ctrlFooterBtnShow (false);
		GC_GameManager.goBgTitle.SetActive(false);
		Destroy (goBg);
		goBg = null;
		setBottomObj ("Game/Bg/Bg14",ref goBg);
		setObjBaseBgOsiire14 ();
		goBg.transform.FindChild ("backryousin").gameObject.SetActive (false);
		if (bStartCountDown && !bCountDownKaijyo) {
			GC_GameManager.goMask.SetActive (true);
			setCountDownKaijyo ();
		} else if (bStartEnCountDown && !bYuureiEnCountKiajyo) {
			GC_GameManager.goMask.SetActive (true);
			setEnCountDownKaijyo ();
		}
	}

	/// <summary>
	/// Same entry steps with the Bg15 prefab behind BgOsiire4 and ToNikairouka hidden.
	/// </summary>
	public void setGoToOsiire16(){
		AudioManager.instance._ALLSoundStop ();
		AudioManager.instance._Play ("stage_BGM3");

		if (bStartEnCountDown || bStartCountDown) {
			GC_GameManager.goHeaderOff.SetActive (true);
		}
		bOsiireIn = true;
		ctrlFooterBtnShow (false);
		GC_GameManager.goBgTitle.SetActive(false);
		Destroy (goBg);
		goBg = null;
		setBottomObj ("Game/Bg/Bg15",ref goBg);
		setObjBaseBgOsiire16 ();
		goBg.transform.FindChild ("ToNikairouka").gameObject.SetActive (false);

		if (bStartCountDown && !bCountDownKaijyo) {
			GC_GameManager.goMask.SetActive (true);
			setCountDownKaijyo ();
		} else if (bStartEnCountDown && !bYuureiEnCountKiajyo) {
			GC_GameManager.goMask.SetActive (true);
			setEnCountDownKaijyo ();
		}
	}

	//シーン遷移時、画面が切り替わった時に実行する処理
	protected override void moveViewEndOption(int iBgNo) {
		// A half-tapped yuurei starts again from the first tap after any view change.
		iYuureiTapCounter = 0;
	}

	/// <summary>
	/// Waits fTime seconds, then shows talk 1.
	/// </summary>
	private IEnumerator scStgStart(float fTime){

		yield return new WaitForSeconds (fTime);
		ctrlTalk (1, true);

	}


	/// <summary>
	/// Blocks input, places the penlight after one second, waits one more second, then unblocks and
	/// shows talk 37.
	/// </summary>
	private IEnumerator scUseItem5(){
		setAllNotActive (true);
		chkCursor ();
		yield return new WaitForSeconds (1.0f);
		setBottomObj ("Game/Bg/penlight", ref goPenlight);
		yield return new WaitForSeconds (1.0f);
		setAllNotActive (false);
		ctrlTalk (37, true);
	}

	private IEnumerator scUseItem10(){
		yield return new WaitForSeconds (0.1f);
		ctrlTalk (42, true);
		// Talk 42 shows before item10 is removed, and closing it starts the knock cycle.
		listItem.Remove ("item10");
		Destroy (GameObject.Find ("item10icon(Clone)"));
		MyMethod.setDestroyTag ("Item");
		setFirstItemBox ();
	}

	/// <summary>
	/// The first time opens the nozokiana question; after bScNozokianaFirstAction is set, the
	/// coroutine named scJyuuketuEnd starts instead.
	/// </summary>
	public void setNozokiana(){
		if (!bScNozokianaFirstAction) {
			ctrlFooterBtnShow (false);
			setBottomObj ("Game/PopUp/nozokianaQuestion",ref goItemUseQuestion);
		} else {
			StartCoroutine ("scJyuuketuEnd");
		}
	}

	/// <summary>
	/// Blocks input, shows the zoom and its frame, closes the question and starts
	/// scNozokianaAction.
	/// </summary>
	public void setNozokianaZoom(){
		setAllNotActive (true);
		goBg.transform.FindChild ("nozokianaZoom").gameObject.SetActive (true);
		goBg.transform.FindChild ("nozokianaZoomFrame").gameObject.SetActive (true);
		Destroy (goItemUseQuestion);
		goItemUseQuestion = null;

		StartCoroutine ("scNozokianaAction");

	}

	/// <summary>
	/// Turns off the blood collider so it cannot be tapped again, then fades it out.
	/// </summary>
	public void setBloodClean(){
		Destroy (goItemUseQuestion);
		goItemUseQuestion = null;
		goBg.transform.FindChild ("blood").gameObject.GetComponent<BoxCollider> ().enabled = false;
		goBg.transform.FindChild ("blood").gameObject.GetComponent<TweenAlpha> ().enabled = true;
	}

	/// <summary>
	/// Releases the countdown: shows goHeaderOff, stops both encounter sounds, sets the released
	/// flag, clears the running flag and shows talk 18 after two seconds.
	/// </summary>
	public void setCountDownKaijyo(){
		GC_GameManager.goHeaderOff.SetActive (true);
		AudioManager.instance._Stop ("encount_1");
		AudioManager.instance._Stop ("encount_2");
		bCountDownKaijyo = true;
		bStartCountDown = false;
		StartCoroutine ("scKaijyoTalk");

	}

	/// <summary>
	/// Releases the encounter countdown the same way, then scEnKaijyoTalk plays the yuurei scene at
	/// the Osiire view.
	/// </summary>
	public void setEnCountDownKaijyo(){
		GC_GameManager.goHeaderOff.SetActive (true);
		AudioManager.instance._Stop ("encount_1");
		AudioManager.instance._Stop ("encount_2");
		bYuureiEnCountKiajyo = true;
		bStartEnCountDown = false;
		StartCoroutine ("scEnKaijyoTalk");
	}

	private IEnumerator scKaijyoTalk(){
		yield return new WaitForSeconds (2.0f);
		ctrlTalk (18, true);

	}

	private IEnumerator scEnKaijyoTalk(){
		// twpTmp is taken from goBgOsiire before the first wait; the later lines use whatever
		// twpTmp holds at that time.
		twpTmp = goBgOsiire.GetComponent<TweenPosition> ();

		// Waits two seconds, shakes the Osiire view with door_rattle for two seconds, then stops
		// it, plays white_shadow, places yuureiEnCount and starts its tween.
		yield return new WaitForSeconds (2.0f);
		twpTmp.enabled = true;
		AudioManager.instance._Play ("door_rattle");
		yield return new WaitForSeconds (2.0f);
		AudioManager.instance._Play ("white_shadow");
		twpTmp.enabled = false;
		setBottomObj ("Game/Bg/yuureiEnCount", ref goYuurei);
		goYuurei.GetComponent<TweenPosition> ().enabled = true;
		yield return new WaitForSeconds (2.0f);
		ctrlTalk (52, true);
		tmpNull ();
	}

	//ズームビューのときに一定条件下で隠しアイテムが出てくる
	protected override void destroyZmItemOpt(){
		// The hidden item panel shows once, when bKakusiItem24 is set and bkakusiItemShow is still
		// false.
		if (bKakusiItem24 && !bkakusiItemShow) {
			setTopObj ("Common/kakusiItemPanel", ref goKakusiItemPanel);
			goKakusiItemPanel.GetComponent<TweenAlpha> ().enabled = true;
			goKakusiItemPanel.transform.FindChild ("kakusiItemName").GetComponent<UISprite> ().spriteName = "kakushi_line_text5";
			bkakusiItemShow = true;
		}
	}

	//アイテムを手に入れるズームビューが閉じたとき
	private void setSnapGet(){
		// Closing the item zoom gives item13.
		destroyZmItem ();
		ctrlGetItem (new string[]{"item13"});
	}

	public void setTakeTellPhonePopUp(){
		setBottomObj ("Game/PopUp/CallTellPhoneQuestion", ref goItemUseQuestion);
	}

	/// <summary>
	/// Closes the phone question, shows talk 58 and places BgTakeTellPhoneStill as the zoom over
	/// the gray screen.
	/// </summary>
	public void setTakeTellPhone(){
		Destroy (goItemUseQuestion);
		goItemUseQuestion = null;
		ctrlTalk (58, true);
		setBottomObj ("Game/Bg/BgTakeTellPhoneStill", ref goZmBg);
		GC_GameManager.goGrayScreen.SetActive (true);

	}

	public void setTalkTellPhoneNo(){
		Destroy (goItemUseQuestion);
		goItemUseQuestion = null;
		ctrlTalk (48, true);
	}

	/// <summary>
	/// Every call plays cipher_tap and turns one dial by one step, 9 wrapping to 0; for example a
	/// third dial at 3 shows the number3 sprite. An unknown key changes no dial but still reaches
	/// the code check.
	/// </summary>
	public void setDaiyaru(string[] strArrArgs){
		AudioManager.instance._Play ("cipher_tap");
		switch (strArrArgs [0].ToString()) {
		case "4":

			iDaiyaruCounterFour ++;
			if(iDaiyaruCounterFour == 10){
				iDaiyaruCounterFour = 0;
			}
			goZmBg.transform.FindChild ("four").GetComponent<UISprite> ().spriteName = "number" + iDaiyaruCounterFour.ToString();
			bDaiyaruFour = true;
			break;

		case "3":

			iDaiyaruCounterThree ++;
			if(iDaiyaruCounterThree == 10){
				iDaiyaruCounterThree = 0;
			}
			goZmBg.transform.FindChild ("three").GetComponent<UISprite> ().spriteName = "number" + iDaiyaruCounterThree.ToString();
			bDaiyaruThree = true;
			break;

		case "2":

			iDaiyaruCounterTwo ++;
			if(iDaiyaruCounterTwo == 10){
				iDaiyaruCounterTwo = 0;
			}
			goZmBg.transform.FindChild ("two").GetComponent<UISprite> ().spriteName = "number" + iDaiyaruCounterTwo.ToString();
			bDaiyaruTwo = true;
			break;

		case "1":

			iDaiyaruCounterOne ++;
			if(iDaiyaruCounterOne == 10){
				iDaiyaruCounterOne = 0;
			}
			goZmBg.transform.FindChild ("one").GetComponent<UISprite> ().spriteName = "number" + iDaiyaruCounterOne.ToString();
			bDaiyaruOne = true;
			break;

		default:
			
			break;

		}

		// Nothing is checked until each dial has been touched at least once.
		if (!bDaiyaruFour || !bDaiyaruThree || !bDaiyaruTwo || !bDaiyaruOne) {
			return;
		} else {
			// The lock opens only when dial one reads 5, two reads 1, three reads 3 and four reads
			// 2; five taps on dial one from 0 give its 5.
			if (iDaiyaruCounterOne == 5 && iDaiyaruCounterTwo == 1 && iDaiyaruCounterThree == 3
				&& iDaiyaruCounterFour == 2) {
				//ダイヤルの鍵があくイベントを実行する
				AudioManager.instance._Play ("woodbox_open");

				// Opening closes the zoom and gray screen, swaps item17 for item18, clears the
				// selection and sets bDaiyaruLockOpen.
				Destroy (goZmBg);
				goZmBg = null;
				listItem.Remove("item17");
				Destroy (GameObject.Find ("item17icon(Clone)"));
				GC_GameManager.bItemSelect = false;
				ctrlGetItem (new string[]{ "item18" });
				GC_GameManager.goGrayScreen.SetActive (false);
				bDaiyaruLockOpen = true;
			} 
		}
	}

	/// <summary>
	/// Every digit goes back to 0, so a reopened zoom counts from 0 again.
	/// </summary>
	public void closeDaiyaru(){
		//ダイヤルを開放
		iDaiyaruCounterFour = 0;
		iDaiyaruCounterThree = 0;
		iDaiyaruCounterTwo = 0;
		iDaiyaruCounterOne = 0;

		Destroy (goZmBg);
		goZmBg = null;
		GC_GameManager.goGrayScreen.SetActive(false);

	}

	/// <summary>
	/// Closes the houtyou zoom, hides houtyou in the room and shows talk 31.
	/// </summary>
	public void closeHoutyouEvent(){
		Destroy (goZmBg);
		goZmBg = null;
		GC_GameManager.goGrayScreen.SetActive(false);
		goBg.transform.FindChild ("houtyou").gameObject.SetActive (false);
		ctrlTalk (31, true);
	}

	/// <summary>
	/// After one second resets the dials, shows the open bgzoom_daiyaruOpen zoom with talk 3, sets
	/// bDaiyaruLockOpen and unblocks input.
	/// </summary>
	private IEnumerator scDaiyaruLockOpen(){
		yield return new WaitForSeconds (1.0f);
		iDaiyaruCounterFour = 0;
		iDaiyaruCounterThree = 0;
		iDaiyaruCounterTwo = 0;
		iDaiyaruCounterOne = 0;
		Destroy (goZmBg);
		goZmBg = null;
		//タンスが開いてるというバックグラウンドにする
		setBottomObj ("Game/ZmBg/bgzoom_daiyaruOpen",ref goZmBg);
		ctrlTalk (3, true);
		bDaiyaruLockOpen = true;
		GC_GameManager.goAllNotActive.SetActive(false);
	}

	public void setKarendaAction(){
		//１日目 戻る
		AudioManager.instance._Play ("calendar");
		// Each tap shows the next page: counter 2, 3 and 4 give bgzoom_14_1_2 to bgzoom_14_1_4;
		// the fourth tap takes it to 5, which resets to 1 and closes the zoom.
		iKarendaCounter++;
		if (iKarendaCounter == 5) {
			iKarendaCounter = 1;
			Destroy (goZmBg);
			goZmBg = null;
			GC_GameManager.goGrayScreen.SetActive (false);
			return;
		}
		goZmBg.GetComponent<UISprite> ().spriteName = "bgzoom_14_1_" + iKarendaCounter.ToString ();

	}

	/// <summary>
	/// Blocks input for two seconds, places yuurei3 into goYuurei with its tween, then after two
	/// more seconds unblocks and shows talk 8.
	/// </summary>
	private IEnumerator scYuureiMove(){
		GC_GameManager.goAllNotActive.SetActive (true);
		yield return new WaitForSeconds (2.0f);
		setBottomObj ("Game/Bg/yuurei3", ref goYuurei);
		goYuurei.GetComponent<TweenPosition> ().enabled = true;
		yield return new WaitForSeconds (2.0f);
		GC_GameManager.goAllNotActive.SetActive (false);
		ctrlTalk (8, true);
	}

	/// <summary>
	/// Plays stair_1, waits 1.8 seconds for the fade, destroys goBg and moves to view 9.
	/// </summary>
	private IEnumerator scKaidanTo9(){
		AudioManager.instance._Play ("stair_1");
		yield return new WaitForSeconds (1.8f);
		Destroy (goBg);
		goBg = null;
		moveView (new string[]{ "9" });
	}

	/// <summary>
	/// Same as scKaidanTo9, but with stair_2 and view 10.
	/// </summary>
	private IEnumerator scKaidanTo10(){
		AudioManager.instance._Play ("stair_2");
		yield return new WaitForSeconds (1.8f);
		Destroy (goBg);
		goBg = null;
		moveView (new string[]{ "10" });
	}

	/// <summary>
	/// Closes the rousoku zoom and hides the gray screen.
	/// </summary>
	public void closeRousoku(){
		
		Destroy (goZmBg);
		goZmBg = null;
		GC_GameManager.goGrayScreen.SetActive(false);

	}
}
