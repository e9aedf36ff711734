/*
 * Runs stage one on top of StgBase's hooks. There are three rooms, Bg01 to Bg03, whose footer
 * arrows form a ring, plus a closet overlay, goBgOsiire, layered over the current room. Private
 * flags record story progress: child shown, TV switched off, item2 used on the ghost, SNS
 * finished. Together with the shared iPhoneTalkState and listItem, these flags decide which
 * colliders, arrows, ghost and talks appear. Taps and finished talks arrive through overridden
 * callbacks (setBgCollider, setEndTalkOption, closeSNSOpt and others), which chain into numbered
 * ctrlTalk calls and timed coroutines. Clearing requires item4 and the child scene before
 * re-entering the closet.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;

public class Stg1 : StgBase {

	// 背景押入遷移用オブジェクト
	private GameObject goBgOsiire;

	// 幽霊オブジェクト
	private GameObject goYuurei;

	// 押入れの扉がタップされた回数
	private int iOsiireTouchCouter;

	// 電話TW
	private TweenPosition twpPhoneTalk;

	// 幽霊がタップされた回数
	private int iYuureiTapCounter;

	// SNSが一度終わったかどうか
	private bool bFirstSNSFinished;

	// アイテム2を幽霊に使うアクション用ポップアップ
	private GameObject goItemUseQuestion;

	// テレビOFFTalk終わってるかどうか
	private bool bScTVOFFTalk;

	// 子供show終わってるかどうか
	private bool bScChildShow;

	// アイテム2がもう幽霊に対して使われてるかどうか
	private bool bUseItem2ToYuurei;

	#region AwakeStg
	// 以下を最優先で実行したい物を記載する
	protected override void AwakeStg(){}
	#endregion
	
	#region StartStg
	// 以下を最優先で実行したい物を記載する、開幕どこに行くかによっては変わるが、部屋の当たり判定は基本的に全部見せておく、見たくない場所があるなら適宜処理する
	protected override void StartStg () {

		// アイテムボックスの１番目のみアイテム１をセットする
		iNowBg = (int)EnumBgNumber.Bg01;
		// The stage starts holding only item1; it is added to listItem before setFirstItemBox
		// runs.
		listItem.Add("item1");
		setFirstItemBox();
		
		// ActiveのGameObject設置
		setBottomObj("Game/Bg/Bg02", ref goBg);
		// The opening view is room 2 with the closet layered on top. The curtain collider is
		// switched off here, and the katen case also returns early while bOsiireIn is true.
		GameObject goTmp = goBg.transform.FindChild("katen").gameObject;
		goTmp.GetComponent<BoxCollider>().enabled = false;

		// ActiveのGameObject設置
		setObjBaseBgOsiire();
		// bOsiireIn stays true until an Out tap leaves the closet.
		bOsiireIn = true;

		// headerOffオブジェクトアクティブ化
		GC_GameManager.goHeaderOff.SetActive(true);

		// 背景にかぶるマスクアクティブ化
		GC_GameManager.goMask.SetActive(true);

		// BGM&SE設定
		AudioManager.instance._SetData("stage_BGM1", enumSoundType.BGM, false, 0.5f, true);
		// All of these sounds are registered under the BGM type; the ones passed false as the last
		// argument are one-shot effects rather than loops.
		AudioManager.instance._SetData("stage_BGM3", enumSoundType.BGM, false, 0.3f, true);
		AudioManager.instance._SetData("shutter", enumSoundType.BGM, false, 0.5f, false);
		AudioManager.instance._SetData("tv_sandstorm", enumSoundType.BGM, false, 0.5f, true);
		AudioManager.instance._SetData("tvoff", enumSoundType.BGM, false, 0.5f, false);
		AudioManager.instance._SetData("strap", enumSoundType.BGM, false, 0.5f, false);

		// BGMは内部でfalseにされてる、BGMを可能にするためtrueにする
		AudioManager.instance._SetData("stage_BGM2", enumSoundType.BGM, false, 0.5f, true);

		// BGMを再生する
		AudioManager.instance._Play("stage_BGM3");

		// csv設定
		setCsvData();
	}
	#endregion

	#region setObjectBackgroundNo1
	/// <summary>
	/// Each setObjBaseBg method loads the room prefab into goBg and sets the header title sprite.
	/// The matching setObjOpteBg method then adjusts the room from the stage flags and needs goBg
	/// to be loaded already.
	/// </summary>
	protected override void setObjBaseBg1(){
		// ActiveのGameObject設置
		setBottomObj("Game/Bg/Bg01", ref goBg);
		GC_GameManager.goBgTitle.SetActive(true);
		GC_GameManager.goBgTitle.GetComponent<UISprite>().spriteName = "stage1";
	}

	protected override void setObjOpteBg1(){
		// The closet entrance is re-enabled every time room 1 is set up, so the player can always
		// return to the closet from here.
		GameObject goTmp = goBg.transform.FindChild("ToOsiire").gameObject;
		goTmp.GetComponent<UISprite>().enabled = true;
		goTmp.GetComponent<BoxCollider>().enabled = true;

		// yuurei.	
		if(goYuurei != null){
			// The ghost exists only while room 3 is shown. Leaving for another room destroys it,
			// and setObjOpteBg3 creates it again.
			Destroy(goYuurei);
			goYuurei = null;
		}

		// ActiveのGameObject設置
		ctrlFooterBtnShow(false);
		// The right arrow (to room 3) appears only once item4 is held. Without it, only the left
		// arrow (to room 2) is available.
		if(listItem.Contains("item4")){
			GC_GameManager.C_FooterBtn.goParrent.SetActive(true);
			GC_GameManager.C_FooterBtn.goRight.SetActive(true);
			GC_GameManager.C_FooterBtn.goLeft.SetActive(true);
		} else {
			GC_GameManager.C_FooterBtn.goParrent.SetActive(true);
			GC_GameManager.C_FooterBtn.goRight.SetActive(false);
			GC_GameManager.C_FooterBtn.goLeft.SetActive(true);
		}
	}

	private void setObjBaseBgOsiire(){
		// ActiveのGameObject設置
		setBottomObj("Game/Bg/BgOsiire", ref goBgOsiire);
	}
	#endregion
	
	#region setObjectBackgroundNo2
	protected override void setObjBaseBg2(){
		// ActiveのGameObject設置
		setBottomObj("Game/Bg/Bg02", ref goBg);
		GC_GameManager.goBgTitle.SetActive(true);
		GC_GameManager.goBgTitle.GetComponent<UISprite>().spriteName = "stage2";
	}
	protected override void setObjOpteBg2(){
		// yuurei.	
		if(goYuurei != null){
			// The ghost is cleared for the same reason as in room 1.
			Destroy(goYuurei);
			goYuurei = null;
		}

		// 子供常駐
		if(listItem.Contains("item4") && !bScChildShow) {
			// scChildShow sets bScChildShow only when it finishes, after two seconds, so later
			// visits with item4 skip the child scene.
			StartCoroutine("scChildShow");
		}

		// Once the TV-off talk has happened, the TV stays dark on every visit and both arrows
		// show. Before that, the static sound plays and only the left arrow, to room 3, is shown.
		if(bScTVOFFTalk){
			GameObject.Find("TVOn").GetComponent<TVSuna>().bTvSuna = false;
			GameObject.Find("TVOn").GetComponent<TVSuna>().enabled = false;
			GameObject.Find("TVOn").GetComponent<UISprite>().enabled = false;

			// ActiveのGameObject設置
			ctrlFooterBtnShow(false);
			GC_GameManager.C_FooterBtn.goParrent.SetActive(true);
			GC_GameManager.C_FooterBtn.goLeft.SetActive(true);
			GC_GameManager.C_FooterBtn.goRight.SetActive(true);
		} else {
			AudioManager.instance._Play("tv_sandstorm");

			// ActiveのGameObject設置
			ctrlFooterBtnShow(false);
			GC_GameManager.C_FooterBtn.goParrent.SetActive(true);
			GC_GameManager.C_FooterBtn.goLeft.SetActive(true);
		}
	}	
	#endregion
	
	#region setObjectBackgroundNo3
	protected override void setObjBaseBg3(){
		// ActiveのGameObject設置
		setBottomObj("Game/Bg/Bg03", ref goBg);
		GC_GameManager.goBgTitle.SetActive(true);
		GC_GameManager.goBgTitle.GetComponent<UISprite>().spriteName = "stage3";
	}
	protected override void setObjOpteBg3(){
		// 「kakushiItem20」未取得かつ子供show終わってたらランドセルあり
		if(bScChildShow && !bKakusiItem20){
			// The school bag appears only after the child scene and while bKakusiItem20 is still
			// false.
			GameObject goTmp = goBg.transform.FindChild("randosel").gameObject;
			goTmp.GetComponent<UISprite>().enabled = true;
			goTmp.GetComponent<BoxCollider>().enabled = true;		
		}

		// しおみず
		if(!listItem.Contains("item4")){
			// The salt water stays tappable until item4 is in listItem.
			GameObject goTmp = goBg.transform.FindChild("siomizu").gameObject;		
			goTmp.GetComponent<UISprite>().enabled = true;
			goTmp.GetComponent<BoxCollider>().enabled = true;				
		}

		// itemがあったら全消し
		if(listItem.Contains("item5")){
			// This runs after the randosel check above, so holding item5 hides the bag even when
			// that check enabled it.
			GameObject goTmp = goBg.transform.FindChild("randosel").gameObject;		
			goTmp.GetComponent<UISprite>().enabled = false;
			goTmp.GetComponent<BoxCollider>().enabled = false;		
		}

		// 初めて来た時のみ幽霊非アクティブ、既に幽霊にアイテム２使ったら非アクティブ
		if(bFirstShowPlaceBg03 && !bUseItem2ToYuurei){
		
			// yuurei.
			Destroy(goYuurei);
			// When bFirstShowPlaceBg03 is set and item2 has not been used on the ghost, any old
			// instance is dropped and a fresh yuurei prefab is loaded, leaving one ghost at a
			// time.
			goYuurei = null;
			setBottomObj("Game/Bg/yuurei", ref goYuurei);
		}

		// ActiveのGameObject設置
		ctrlFooterBtnShow(false);
		// Room 3 always offers both arrows.
		GC_GameManager.C_FooterBtn.goParrent.SetActive(true);
		GC_GameManager.C_FooterBtn.goRight.SetActive(true);
		GC_GameManager.C_FooterBtn.goLeft.SetActive(true);
	}
	#endregion
	

	#region 各場所毎のアクションについて記載
	#region setFooterBtnParamOpt
	protected override void setFooterBtnParamOpt(){
		// The arrows form a ring, each pointing at the other two rooms. For example, pressing left
		// from room 1 goes 1→2→3→1, and pressing right goes 1→3→2→1.
		switch(iNowBg){
		case (int)EnumBgNumber.Bg01:
			MyLib.MyMethod.setBm(ref GC_GameManager.C_FooterBtn.goLeft, "moveView", MyLib.MyDT.EnumBtnTarget.SceneManager, new string[]{"2"});
			MyLib.MyMethod.setBm(ref GC_GameManager.C_FooterBtn.goRight, "moveView", MyLib.MyDT.EnumBtnTarget.SceneManager, new string[]{"3"});
			break;
		case (int)EnumBgNumber.Bg02:
			MyLib.MyMethod.setBm(ref GC_GameManager.C_FooterBtn.goLeft, "moveView", MyLib.MyDT.EnumBtnTarget.SceneManager, new string[]{"3"});
			MyLib.MyMethod.setBm(ref GC_GameManager.C_FooterBtn.goRight, "moveView", MyLib.MyDT.EnumBtnTarget.SceneManager, new string[]{"1"});
			break;
		case (int)EnumBgNumber.Bg03:
			MyLib.MyMethod.setBm(ref GC_GameManager.C_FooterBtn.goLeft, "moveView", MyLib.MyDT.EnumBtnTarget.SceneManager, new string[]{"1"});
			MyLib.MyMethod.setBm(ref GC_GameManager.C_FooterBtn.goRight, "moveView", MyLib.MyDT.EnumBtnTarget.SceneManager, new string[]{"2"});
			break;
		}
	}
	#endregion
	
	#region TouchColliderProcess
	// 当たり判定を部屋ごとに処理したい時は以下に記載する
	protected override void setBgCollider(string[] strArrArg){
		// strArrArg[0] is the name of the tapped collider.
		switch(strArrArg[0]){
		case "ToGenkan":

			// 「22」と表示
			ctrlTalk(22, true);

			// ActiveのGameObject設置
			if(listItem.Contains("item4")){
				// The footer here follows the same item4 rule as setObjOpteBg1.
				GC_GameManager.C_FooterBtn.goParrent.SetActive(true);
				GC_GameManager.C_FooterBtn.goRight.SetActive(true);
				GC_GameManager.C_FooterBtn.goLeft.SetActive(true);
			} else {
				GC_GameManager.C_FooterBtn.goParrent.SetActive(true);
				GC_GameManager.C_FooterBtn.goRight.SetActive(false);
				GC_GameManager.C_FooterBtn.goLeft.SetActive(true);
			}

			// 背景タイトルセット
			GC_GameManager.goBgTitle.SetActive(true);
			break;
		case "kitchen":

			// 「15」と表示
			ctrlTalk(15, true);
			GC_GameManager.C_FooterBtn.goParrent.SetActive(true);
			GC_GameManager.C_FooterBtn.goLeft.SetActive(true);
			GC_GameManager.C_FooterBtn.goRight.SetActive(true);

			// 背景タイトルセット
			GC_GameManager.goBgTitle.SetActive(true);

			break;
		case "Out":
			// Out leaves the closet. goBg is rebuilt as room 1, while goBgOsiire is kept and faded
			// by its TweenAlpha rather than destroyed.
			bOsiireIn = false;

			// 新しい背景設置
			Destroy(goBg);
			goBg = null;
			setBottomObj("Game/Bg/Bg01", ref goBg);
			GameObject goTmp = goBg.transform.FindChild("ToOsiire").gameObject;
			goTmp.GetComponent<UISprite>().enabled = true;
			goTmp.GetComponent<BoxCollider>().enabled = true;

			// 前回背景の押入の戸を閉じる
			goBgOsiire.GetComponent<TweenAlpha>().enabled = true;

			// ActiveのGameObject設置
			GC_GameManager.C_FooterBtn.goParrent.SetActive(true);
			GC_GameManager.C_FooterBtn.goLeft.SetActive(true);

			// 背景タイトルセット
			GC_GameManager.goBgTitle.SetActive(true);
			GC_GameManager.goBgTitle.GetComponent<UISprite>().spriteName = "stage1";

			// The arrows are rewired from iNowBg, which StartStg set to Bg01, so they point to
			// rooms 2 and 3.
			setFooterBtnParamOpt();
			break;
		case "katen":
			// The curtain is ignored while inside the closet. Outside, each tap plays the sound
			// and swaps between the two sprites.
			if(bOsiireIn){return;}
			AudioManager.instance._Play("curtain");
			UISprite uisTmp = goBg.transform.FindChild("katen").GetComponent<UISprite>();
			if(uisTmp.spriteName == "bg02_1") {
				uisTmp.spriteName = "bg02_2";
			} else {
				uisTmp.spriteName = "bg02_1";
			}
			break;
		}
	}

	#region openClose
	/// <summary>
	/// Toggles the closet doors and counts each toggle. This counter drives the game-over trap and
	/// the exit unlock below.
	/// </summary>
	private void setOsiireOpen(){

		// 開く閉じるを切り替える
		iOsiireTouchCouter++;
		// The enabled state of the OsiireClose sprite is the door state. The root collider is
		// active only while the door is closed.
		if(goBgOsiire.transform.Find("OsiireClose").GetComponent<UISprite>().enabled) {
            AudioManager.instance._Play("closet_open");
			goBgOsiire.transform.Find("OsiireClose").GetComponent<UISprite>().enabled = false;
			goBgOsiire.GetComponent<BoxCollider>().enabled = false;
			goBgOsiire.transform.Find("OsiireOpen").GetComponent<UISprite>().enabled = true;
		} else {
            AudioManager.instance._Play("closet_close");
			goBgOsiire.transform.Find("OsiireClose").GetComponent<UISprite>().enabled = true;
			goBgOsiire.GetComponent<BoxCollider>().enabled = true;
			goBgOsiire.transform.Find("OsiireOpen").GetComponent<UISprite>().enabled = false;
		}

		// Counterが既定値になった時かつphoneさやってない時、screenの押し込みに至る
		if(iOsiireTouchCouter == 5 && iPhoneTalkState == 0){

			// The trap fires only on exactly the fifth toggle and only while iPhoneTalkState is
			// still 0. The ghost is placed at x −207 with its second eye sprite, and the game ends
			// one second later.
			setBottomObj("Game/Bg/yuurei", ref goYuurei);
			goYuurei.transform.localPosition = new Vector3(-207, 0, 0);
			goYuurei.transform.FindChild("yuureieye").gameObject.GetComponent<UISprite>().enabled = true;
			goYuurei.transform.FindChild("yuureieye").gameObject.GetComponent<UISprite>().spriteName = "bg_yuurei2_eye2";
			
			// ゲームオーバーに誘導する
			StartCoroutine("scGameOver", 1.0f);
		}

		// phoneがさやられてたら常にアクティブになる
		if(iPhoneTalkState >= 2){
			// From iPhoneTalkState 2 on, any toggle shows the ToOut exit and disables all three
			// closet colliders. This stops further toggling and leaves the exit as the way
			// forward.
			GameObject goTmp = goBgOsiire.transform.FindChild("ToOut").gameObject;
			goTmp.SetActive(true);
			goBgOsiire.transform.Find("OsiireClose").GetComponent<BoxCollider>().enabled = false;
			goBgOsiire.transform.Find("OsiireOpen").GetComponent<BoxCollider>().enabled = false;
			goBgOsiire.GetComponent<BoxCollider>().enabled = false;
		}
	}
	#endregion

	#region scene
	private IEnumerator scGameOver(float fTime){
		// The blocker stays up during the wait, so nothing can be tapped before the game-over
		// screen.
		GC_GameManager.goAllNotActive.SetActive(true);
		yield return new WaitForSeconds(fTime);
		setGameOverNonTalk();
	}
	#endregion

	#endregion

	#region 履歴から背景変えたい時用
	protected override void closePopUpOpt(){
		// 「histori_1.txt」読み込み
		ctrlTalk(1, true);
	}
	#endregion
	#endregion

	#region setItem
	#region Talk
	protected override void setItemTalkCommon(string strItemName){

		// Item descriptions are skipped while a zoomed item is selected. Otherwise the tap prompt
		// is hidden and the close button is shown. item5 reuses talk 26, the same talk the
		// item1+item4 combination shows.
		if(GC_GameManager.bZmItemSelect){return;}
		GC_GameManager.C_TalkObj.goTap.SetActive(false);
		GC_GameManager.goZmItemBgBatu.SetActive(true);

		switch(strItemName){
		case "item1":
			ctrlTalk(40, false);
			break;
		case "item2":
			ctrlTalk(42, false);
			break;
		case "item3":
			ctrlTalk(43, false);
			break;
		case "item4":
			ctrlTalk(44, false);
			break;
		case "item5":
			ctrlTalk(26, false);
			break;
		}
	}
	#endregion
	
	#region gousei
	protected override void setItemGousei(string[] strArrArgs){

		// A null strItemNameForGousei means no first item was chosen; in that case the selection
		// highlight, found by number (item4 → select4), is left as it is.
		if(strItemNameForGousei == null){ return;}

		// アイテムリセット
		GameObject.Find("select" + strItemNameForGousei.Replace("item", string.Empty)).GetComponent<UISprite>().enabled = false;

		// Combining an item with itself only closes the header.
		if(strItemNameForGousei.Replace("item", string.Empty) == strArrArgs[0].ToString()){

			GC_GameManager.goHeaderOff.SetActive(false);
			return;

		} else {

			GC_GameManager.goHeaderOff.SetActive(false);

			switch("item" + strArrArgs[0].ToString()){
			case "item1":
				// The only recipe is item4 applied to item1. It removes item1's icon and zoom view
				// and puts item3 in slot 0.
				if(strItemNameForGousei == "item4"){
					ctrlTalk(26, true);
					Destroy(GameObject.Find("item1icon(Clone)"));
					Destroy(GameObject.Find("ZmItem_item1(Clone)"));
					listItem.Add("item3");
					setItem("item3", 0);
					GC_GameManager.bZmItemSelect = false;
					GC_ItemManager.setZmItem("item3");
				}
				break;
			}
		}
	}
	#endregion
	
	#region find
	protected override void setItemFind(string[] strArrArgs){

		// Examining item1 (argument "1") turns it into item3 and item2. item3 goes to slot 0 and
		// item2 to slot 1, and the zoom view is replaced with item2's.
		if(strArrArgs[0].ToString() == "1") {
			AudioManager.instance._Play("strap");
			Destroy(GC_ItemManager.goZmItem);
			GC_ItemManager.goZmItem = MyLib.MyMethod.setInstantiate("Game/ZmItem/ZmItem_item2");
			MyLib.MyMethod.setParrent(ref GC_ItemManager.goZmItem, ref GC_GameManager.goBottomObj);
			Destroy(GameObject.Find("item1icon(Clone)"));
			setItem("item3", 0);
			setItem("item2", 1);
			listItem.Add("item3");
			listItem.Add("item2");
			listItem.Remove("item1");
			ctrlTalk(41, false);
		}
	}
	#endregion
	#endregion

	#region setObject
	// オブジェクト単体のアクションプロセスについて記載する
	#region osiire
	private void setOsiireMiddleTap(){
	
		// Runs once. bOsiireMiddleTap blocks repeats, and openSNSFirstChk also reads it.
		if(!bOsiireMiddleTap){
			// SE
			AudioManager.instance._Play("shutter");

			// アイテム選択中に処理実行の場合、アイテム非表示にする
			if(GC_GameManager.bItemSelect){
				chkOffSelectItemHide();
				GC_GameManager.bItemSelect = false;
			}

			// 演出開始
			setBottomObj("Common/Flash1");
			// When talk 14 finishes, setEndTalkOption starts scStartSNS; iPhoneTalkState 1 below
			// marks the SNS as the next step.
			ctrlTalk(14, true);

			// osiireさわりフラグtrue
			bOsiireMiddleTap = true;

			// phoneTalkState「1」即ち、SNSやることフラグ着火
			iPhoneTalkState = 1;
		}
	}
	#endregion
	#endregion

	#region その他各シーン毎の共通
	#region TalkEndOption
	protected override void setEndTalkOption(string[] strArrArg){
		// Dispatches on the ID of the talk that just finished.
		switch(strArrArg[0].ToString()){

		// （表示）「14」→BGM切り替えてからカメラを奥方向に回転させる
		case "14":
			StartCoroutine("scStartSNS", 2.0f);
			break;

		// （表示）「10」→yuureiに会いに行くことを促す為、フラグを立ててポップアップを戻す
		case "10":

			// アクティブなbgを全て非表示に
			setObjBg();
 
			// footerボタン処理
			setFooterBtnParamOpt();
 
			// yuudeiに近づく演出を起こして、yuureiTalk開始
			GC_GameManager.goAllNotActive.SetActive(true);
			// The blocker is raised here and lowered by yuureiTalkStart after half a second, just
			// before talk 12 opens.
			StartCoroutine("yuureiTalkStart", 0.5f);

			break;

		// （表示）閉じた後「12」→備え付けのlet's call to手で取れ
		case "12":
			// When talk 12 ends, room 3 is re-applied and the phone notice starts.
			setObjOpteBg3();
			setPhoneNoticeEffect();
			break;

		// （閉じた後）「16」→子供呼んだら放って次どこ行くか聞いてくる
		case "16":
			GC_GameManager.C_FooterBtn.goParrent.SetActive(true);
			GC_GameManager.C_FooterBtn.goLeft.SetActive(true);
			GC_GameManager.C_FooterBtn.goRight.SetActive(true);
			break;

		// （表示）「17」→幽霊に何かされポップアップずーむ
		case "17":
			GC_GameManager.C_FooterBtn.goParrent.SetActive(true);
			GC_GameManager.C_FooterBtn.goLeft.SetActive(true);
			GC_GameManager.C_FooterBtn.goRight.SetActive(true);
			break;
		}
	}

	// Scene
	protected IEnumerator yuureiTalkStart(float fTime){
		yield return new WaitForSeconds(fTime);
		GC_GameManager.goAllNotActive.SetActive(false);
		ctrlTalk(12, true);
	}
	// Scene
	protected IEnumerator scStartSNS(float fTime){
		// 2.演出(お知らせは一緒に始めたいので、１の演出を待つ)
		GC_GameManager.goNormalNotActive.SetActive(true);
		// The notice starts immediately. The wait that follows ends the coroutine and leaves
		// goNormalNotActive active.
		setPhoneNoticeEffect();
		yield return new WaitForSeconds(fTime);
	}
	#endregion

	#region open Phone
	protected override void openPhoneOpt(){
		startPhoneEffect();
	}
	#endregion

	#region SNS finished
	protected override void closeSNSOpt(int iSNSFinishNum){

		// もう一通出て、メール終わった直後、タイマーでpopUp擬態、ここはスルー
		if(iPhoneTalkState == 2 && bFirstSNSFinished){
			// After the first SNS is done, further SNS closes only hide the header while
			// iPhoneTalkState is 2.
			GC_GameManager.goHeaderOff.SetActive(false);
			return;
		}

		switch(iSNSFinishNum){

		// 2.SNS終了後の会話
		case 2:
			// Closing SNS number 2 leads to talk 6 and marks the first SNS as finished; any other
			// number just closes the header.
			ctrlTalk(6, true);
			bFirstSNSFinished = true;
			break;

		default:
			GC_GameManager.goHeaderOff.SetActive(false);
			break;
		}
	}
	#endregion

	#region moveView
	/// <summary>
	/// Returns true only when it runs the TV-off sequence; that happens when bFirstShowPlaceBg02 is
	/// set and the TV-off talk has not happened yet.
	/// </summary>
	protected override bool setMoveSpecialProcess(){
		if(bFirstShowPlaceBg02 && !bScTVOFFTalk) {
		
			// ヘッダー閉じる
			GC_GameManager.goHeaderOff.SetActive(true);

			// TVノイズSE終了
			AudioManager.instance._Stop(new string[]{"tv_sandstorm"});

			// TVタバの演出SE再生
			AudioManager.instance._Play("tvoff");

			// TVタバの演出
			GameObject.Find("TVOn").GetComponent<TVSuna>().bTvSuna = false;
			GameObject.Find("TVOn").GetComponent<TVSuna>().enabled = false;
			GameObject.Find("TVOn").GetComponent<UISprite>().enabled = false;
			// scTVOFFTalk sets bScTVOFFTalk after one second. From then on this branch no longer
			// matches, and room 2 setups keep the TV dark.
			StartCoroutine("scTVOFFTalk");

			return true;
		}
		return false;
	}

	protected IEnumerator scTVOFFTalk(){
		yield return new WaitForSeconds(1.0f);
		ctrlTalk(9, true);

		// Bg2のみ電源外れる特殊SEの為
		bScTVOFFTalk = true;
	}
	#endregion

	#region allView
	private void TVsuna(){
		GameObject.Find("TVOn").GetComponent<UISprite>().spriteName = string.Empty;
	}
	#endregion

	#region Place
	// 場所に着いたら行うアクションをここに記載
	protected override void setPlace(){
		// No room has arrival actions yet; each case is empty.
		switch(iNowBg){
		case (int)EnumBgNumber.Bg01:
			break;
		case (int)EnumBgNumber.Bg02:
			break;
		case (int)EnumBgNumber.Bg03:
			break;
		}
	}
	#endregion

	#region childShow
	/// <summary>
	/// The blocker stays up while the child sprite is shown for one second and then faded for one
	/// more, two seconds in total; bScChildShow is set at the end.
	/// </summary>
	private IEnumerator scChildShow(){

		// 暗くする
		GC_GameManager.goAllNotActive.SetActive(true);
		goBg.transform.FindChild("onnnanoko").gameObject.GetComponent<UISprite>().enabled = true;
		yield return new WaitForSeconds(1.0f);
		goBg.transform.FindChild("onnnanoko").gameObject.GetComponent<TweenAlpha>().enabled = true;
		yield return new WaitForSeconds(1.0f);

		// 元に戻す
		GC_GameManager.goAllNotActive.SetActive(false);
		bScChildShow = true;
	}
	#endregion

	#region カメラが動いたら、動いた時用(ドンデン返しシーン用)
	/// <summary>
	/// Handles the same kitchen and Out taps as setBgCollider. On Out it also swaps the music from
	/// stage_BGM3 to stage_BGM1.
	/// </summary>
	protected override void setPlayCameraTap(string[] strArrArgs){
		switch(strArrArgs[0].ToString()){
		case "kitchen":

			// 「15」と表示
			ctrlTalk(15, true);
			GC_GameManager.C_FooterBtn.goParrent.SetActive(true);
			GC_GameManager.C_FooterBtn.goLeft.SetActive(true);
			GC_GameManager.C_FooterBtn.goRight.SetActive(true);

			// 背景タイトルセット
			GC_GameManager.goBgTitle.SetActive(true);

			break;
		case "Out":

			// 背景BGM切替
			AudioManager.instance._Stop(new string[]{"stage_BGM3"});
			AudioManager.instance._Play("stage_BGM1");

			bOsiireIn = false;

			// 新しい背景設置
			Destroy(goBg);
			goBg = null;
			setBottomObj("Game/Bg/Bg01", ref goBg);
			GameObject goTmp = goBg.transform.FindChild("ToOsiire").gameObject;
			goTmp.GetComponent<UISprite>().enabled = true;
			goTmp.GetComponent<BoxCollider>().enabled = true;

			// 前回背景の押入の戸を開ける
			goBgOsiire.GetComponent<TweenAlpha>().enabled = true;

			// ActiveのGameObject設置
			GC_GameManager.C_FooterBtn.goParrent.SetActive(true);
			GC_GameManager.C_FooterBtn.goLeft.SetActive(true);

			// 背景タイトルセット
			GC_GameManager.goBgTitle.SetActive(true);
			GC_GameManager.goBgTitle.GetComponent<UISprite>().spriteName = "stage1";

			setFooterBtnParamOpt();
			break;
		}
	}
	#endregion

	#region 幽霊にアイテム２使える時用以下
	private void tapYuurei(){
		// With item2 selected, a ghost tap asks whether to use it. Otherwise each tap advances a
		// three-step cycle: 0 shows the eye, 1 swaps the eye sprite, 2 plays the scale and
		// position tweens and resets to 0. moveViewEndOption also resets the cycle on each view
		// change.
		if(GC_GameManager.bItemSelect && strItemNameForUse == "item2"){
			setItem2UsePopUp();
		} else {
			if(iYuureiTapCounter == 0){
				goYuurei.transform.FindChild("yuureieye").gameObject.GetComponent<UISprite>().enabled = true;
				iYuureiTapCounter++;
			} else if(iYuureiTapCounter == 1) {
				goYuurei.transform.FindChild("yuureieye").gameObject.GetComponent<UISprite>().spriteName = "bg_yuurei2_eye2";
				iYuureiTapCounter++;
			} else if(iYuureiTapCounter == 2) {
				goYuurei.GetComponent<TweenScale>().enabled = true;
				goYuurei.GetComponent<TweenPosition>().enabled = true;
				iYuureiTapCounter = 0;
			}
		}
	}

	/// <summary>
	/// The popup opens only in room 3, with the ghost active, at iPhoneTalkState 3.
	/// </summary>
	protected override void setItem2UsePopUp(){

		// phoneが鳴りきった後側からのみ有効
		if(iNowBg == (int)EnumBgNumber.Bg03 && goYuurei.activeSelf && iPhoneTalkState == 3){
			setBottomObj("Game/PopUp/Item2UseQuestion", ref goItemUseQuestion);
		}
	}

	/// <summary>
	/// Called from the popup's confirm action. It removes the ghost and item2, and
	/// bUseItem2ToYuurei stops setObjOpteBg3 from creating the ghost again. The item box is then
	/// rebuilt, and talk 17 restores the footer when it ends.
	/// </summary>
	public void setItem2UseAction(){

		// アイテム２の使用をする
		closeItem2UsePopUp();

		// yuurei.
		Destroy(goYuurei);
		Destroy(GameObject.Find("item2icon(Clone)"));
		listItem.Remove("item2");
		MyLib.MyMethod.setDestroyTag("Item");
		goYuurei = null;

		GC_GameManager.C_FooterBtn.goParrent.SetActive(true);
		GC_GameManager.C_FooterBtn.goLeft.SetActive(true);
		GC_GameManager.C_FooterBtn.goRight.SetActive(true);

		// アイテム使えるフラグをfalseに
		chkOffSelectItemHide();
		bUseItem2ToYuurei = true;
		GC_GameManager.bItemSelect = false;
		setFirstItemBox();

		// 幽霊が逃げるの演出
		ctrlTalk(17, true);
	}

	/// <summary>
	/// Dropping the reference lets the popup be opened again.
	/// </summary>
	public void closeItem2UsePopUp(){

		// ポップアップ閉じる
		Destroy(goItemUseQuestion);
		goItemUseQuestion = null;
	}

	private IEnumerator scGoodBayYuurei(){
		yield return new WaitForSeconds(1.0f);
		Destroy(goYuurei);
		goYuurei = null;
		GC_GameManager.C_FooterBtn.goParrent.SetActive(true);
		GC_GameManager.C_FooterBtn.goLeft.SetActive(true);
		GC_GameManager.C_FooterBtn.goRight.SetActive(true);
		ctrlTalk(17, true);
	}
	#endregion

	#region gotodeguchi
	public void setGoToOsiire(){

		// 背景BGM切替
		AudioManager.instance._Stop(new string[]{"stage_BGM1"});
		// Re-entering the closet switches the music back to stage_BGM3.
		AudioManager.instance._Play("stage_BGM3");

		// 押入れに入った時、kakushiItem20持ってたらクリアする
		if(listItem.Contains("item4") && bScChildShow){
			// The clear check runs before the rebuild below; scGoToResult then finishes over the
			// rebuilt closet view.
			StartCoroutine("scGoToResult");
		}

		// footer消去
		ctrlFooterBtnShow(false);

		// 背景タイトル消去
		GC_GameManager.goBgTitle.SetActive(false);

		// 新しい背景設置
		Destroy(goBg);
		goBg = null;
		// The closet view is rebuilt as at stage start: room 2 with the closet overlay, and
		// bOsiireIn set again.
		setBottomObj("Game/Bg/Bg02", ref goBg);

		// ActiveのGameObject設置
		setObjBaseBgOsiire();
		bOsiireIn = true;

		// 追加演出
		if(bScTVOFFTalk){
			// Keeps the TV dark in the rebuilt room once the TV-off talk has happened.
			GameObject.Find("TVOn").GetComponent<TVSuna>().bTvSuna = false;
			GameObject.Find("TVOn").GetComponent<TVSuna>().enabled = false;
			GameObject.Find("TVOn").GetComponent<UISprite>().enabled = false;
		}
	}

	// クリア処理
	private IEnumerator scGoToResult(){
		// Input is blocked for 0.5 s, then the fade runs for 1 s. The best cleared stage is stored
		// only if it rises: with 3 cleared, a challenge of 1 changes nothing, while a challenge of
		// 4 stores 4.
		GC_GameManager.goAllNotActive.SetActive(true);
		yield return new WaitForSeconds(0.5f);
		GC_GameManager.goFade.SetActive(true);
		yield return new WaitForSeconds(1.0f);
		if(PPManager.instance.iClearStgNum < AppManager.instance.iChallengeStgNum) {
			PPManager.instance.setPP("ClearStgNum", AppManager.instance.iChallengeStgNum);
		}
		upDateStringPrefs("StageCreared", 0, 6);
		// The preferences are saved before the scene change.
		PlayerPrefs.Save();
		AppManager.instance.strLoadScene = "Result";
		AppManager.instance.setMoveScene("Load");
	}
	#endregion

	// 移動できるようになった時点での処理を記載する
	protected override void moveViewEndOption(int iBgNo){

		// yureiタップカウンター初期化
		iYuureiTapCounter = 0;
	}

	#region destroyZmItemでKakushiItem20実行
	protected override void destroyZmItemOpt(){
		// The hidden-item panel appears once, after the zoom closes, and only when bKakusiItem20
		// is set.
		if(bKakusiItem20 && !bkakusiItemShow){
			setTopObj("Common/kakusiItemPanel", ref goKakusiItemPanel);
			goKakusiItemPanel.GetComponent<TweenAlpha>().enabled = true;
			goKakusiItemPanel.transform.FindChild("kakusiItemName").GetComponent<UISprite>().spriteName = "kakushi_line_text1";
			bkakusiItemShow = true;
		}
	}
		#endregion

	#region openSNS
	// SNS起動前処理
	protected override bool openSNSFirstChk(){
		
		// 演出途中で履歴を開いて起こるバグの修正
		if(!bOsiireMiddleTap){
			
			// ヘッダー閉じる
			GC_GameManager.goHeaderOff.SetActive(true);

			// pTalk表示
			GC_GameManager.goPTalk.SetActive(true);
			// Before the closet middle has been tapped, the SNS stays closed; the header closes
			// and the pTalk view is shown instead.
			return false;
		}
		return true;
	}
	#endregion
	#endregion
}
