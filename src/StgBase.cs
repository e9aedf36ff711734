/*
 * Base for the stage components Stg1 to Stg7. GameManager adds one of them, and it runs a stage
 * from a few reusable mechanisms plus many empty virtual hooks. Talks are CSV rows: ctrlTalk feeds
 * a row's text to TypingText and, by the row's Next/End column, rewires the talk tap button
 * through setBm to setNextTalk or setEndTalk. Rooms are rebuilt by moveView through per-room Base
 * and Opte hooks. listItem is kept in step with the icons in the item box, while hidden items are
 * written to the ItemGeted PlayerPrefs string instead. Countdowns are name-started coroutines that
 * end in setGameOver unless a flag stops them.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;
using MyLib;

/// <summary>
/// Stage base: talk (stage CSV + TypingText), rooms, the item box and zoomed items, the phone, the
/// countdowns, game over and the hidden items. Stg1..Stg7 fill the virtual hooks.
/// </summary>
public class StgBase : MonoBehaviour {

	/// <summary>
	/// 部屋番号
	/// </summary>
	public enum EnumBgNumber {
		/// <summary>
		/// Starts at 1, so an enum value equals the room number that moveView parses.
		/// </summary>
		Bg01 = 1, Bg02, Bg03, Bg04, Bg05, Bg06, Bg07, Bg08,
		Bg09, Bg10, Bg11, Bg12, Bg13, Bg14, Bg15, Bg16,
	}

	protected GameManager GC_GameManager;
	protected ItemManager GC_ItemManager;
	protected TypingText ttTypingText;

	// 背景、ズーム背景、隠しアイテムパネル、シーンフェード
	protected GameObject goBg;
	protected GameObject goZmBg;
	protected GameObject goKakusiItemPanel;
	protected GameObject goSceneFadeOut;
	protected TweenPosition twpTmp;

	// いまの部屋、電話(SNS)の進み
	protected int iNowBg;
	/// <summary>
	/// Chooses the SNS prefab "Game/SNS/SNS" + n, and openPhone advances it by one for each pending
	/// notice.
	/// </summary>
	protected int iPhoneTalkState;

	// 持っているアイテム、使うアイテム、合成の１つ目
	protected List<string> listItem = new List<string>();
	protected string strItemNameForUse;
	protected string strItemNameForGousei;

	// 押入れの中にいる、押入れの中段を触った
	protected bool bOsiireIn;
	protected bool bOsiireMiddleTap;

	// 部屋を一度でも見せた (部屋のOptionの後で立つ)
	protected bool bFirstShowPlaceBg01, bFirstShowPlaceBg02, bFirstShowPlaceBg03, bFirstShowPlaceBg04;
	protected bool bFirstShowPlaceBg05, bFirstShowPlaceBg06, bFirstShowPlaceBg07, bFirstShowPlaceBg08;
	protected bool bFirstShowPlaceBg09, bFirstShowPlaceBg10, bFirstShowPlaceBg11, bFirstShowPlaceBg12;
	protected bool bFirstShowPlaceBg13, bFirstShowPlaceBg14, bFirstShowPlaceBg15, bFirstShowPlaceBg16;

	protected bool bGameOver;
	protected bool bTrueEnd;

	// カウントダウン
	protected bool bStartCountDown, bFirstCountDown, bCountDownKaijyo, bPinchFlg;
	// 幽霊エンカウントのカウント
	protected bool bStartEnCountDown, bYuureiEnCountMode, bYuureiEnCountPause, bYuureiEnCountKiajyo;

	// 隠しアイテム (item20～item25)
	protected bool bKakusiItem20, bKakusiItem21, bKakusiItem22, bKakusiItem23, bKakusiItem24, bKakusiItem25;
	protected bool bkakusiItemShow;
	protected bool bKakusiItemAllComp, bKakusiItemAllCompTalk;
	protected bool bItem14Get;
	protected string BeforeGetKakusiStr, AfterMakeKakusiStr;

	// のぞき穴を一度のぞいた (scNozokianaAction の後で立つ)
	protected bool bScNozokianaFirstAction;

	#region 内部
	private TextAsset taStgCsvFile = null;     // CSVファイル
	/// <summary>
	/// Indexed as [row, column]. The row is the talk number, column 0 holds the text and column 4
	/// holds "Next" or "End".
	/// </summary>
	private string[,] strStgLoadText = null;   // csv文格納用 [行=会話番号, 0:文 4:Next/End]

	// いまの会話の行、タップで送る会話か(false:アイテムのコメント)
	private int iNowTalkNo;
	/// <summary>
	/// True for tap talks, which hide the footer and show the mask. False for item comments, which
	/// destroyZmItem can close.
	/// </summary>
	private bool bTalkTap;
	// 会話で開いた会話ウィンドウ (Stg7 の回想はウィンドウを先に自分で出す)
	private bool bTalkOpen;

	// 会話の前のフッターと部屋名
	private bool bFooterParrent, bFooterLeft, bFooterRight, bBgTitle;

	// SNSのお知らせあり、SNS画面
	private bool bPhoneNotice;
	private GameObject goSNS;

	// カウントダウンの秒数、ピンチの秒数
	private const float COUNT_DOWN_TIME = 60f;
	private const float PINCH_TIME = 20f;
	/// <summary>
	/// Remaining encounter seconds. It lives in a field, unlike the countdown's local timer, so a
	/// restart through startYuureiEnCount keeps counting from where it stopped.
	/// </summary>
	private float fYuureiEnCount;

	// のぞき穴の向こうの幽霊
	private GameObject goYuureiZm;

	// アイテム欄の１つ分の幅
	private const float ITEM_BOX_WIDTH = 90f;

	// パワーゲージを減らす量
	private const float DOWN_POWER = 0.3f;
	#endregion

	#region lifecycle
	/// <summary>
	/// References are fetched before AwakeStg, so stage overrides can already use them.
	/// </summary>
	void Awake() {
		GC_GameManager = GetComponent<GameManager>();
		GC_ItemManager = GetComponent<ItemManager>();
		ttTypingText = GetComponent<TypingText>();
		AwakeStg();
	}

	void Start() {
		StartStg();
	}

	protected virtual void AwakeStg() {}
	protected virtual void StartStg() {}
	#endregion

	#region Talk
	protected void setCsvData() {
		// Stage 3 loads "CSV/Stg3". This must run before any ctrlTalk, because ctrlTalk reads
		// strStgLoadText.
		taStgCsvFile = Resources.Load("CSV/Stg" + AppManager.instance.iChallengeStgNum) as TextAsset;
		strStgLoadText = MyCSV.CSVLoad(ref taStgCsvFile);
	}

	/// <summary>
	/// 会話: bTap=true はタップで送る会話 (マスクあり)、false はズームアイテムのコメント
	/// 文字送り中なら最速にするだけ
	/// </summary>
	protected void ctrlTalk(int iTalkNo, bool bTap = false) {
		// A tap during typing only switches to the fast speed, and the same row stays on screen.
		if (ttTypingText.bAnimeStatus) {
			//最速リターン
			ttTypingText.fIntervalQ = ttTypingText.fFastSpeedText;
			return;
		}

		// 会話ウィンドウを開く時: フッターと部屋名を覚えて消す
		if (bTap && (!bTalkOpen || !bTalkTap)) {
			bFooterParrent = GC_GameManager.C_FooterBtn.goParrent.activeSelf;
			bFooterLeft = GC_GameManager.C_FooterBtn.goLeft.activeSelf;
			bFooterRight = GC_GameManager.C_FooterBtn.goRight.activeSelf;
			bBgTitle = GC_GameManager.goBgTitle.activeSelf;
			ctrlFooterBtnShow(false);
			GC_GameManager.goBgTitle.SetActive(false);
			GC_GameManager.C_TalkObj.goTap.SetActive(true);
			GC_GameManager.goMask.SetActive(true);
			GC_GameManager.goAllNotActive.SetActive(false);
		}
		// Set after the check above, because the check compares against the previous talk's mode.
		bTalkTap = bTap;
		iNowTalkNo = iTalkNo;
		GC_GameManager.C_TalkObj.goParrent.SetActive(true);
		bTalkOpen = true;

		//それぞれのデータ入れ替え
		ttTypingText.CancelInvoke("textshow");
		GC_GameManager.uilFullLabel.text = string.Empty;
		ttTypingText.strViewText = string.Empty;
		ttTypingText.strMessageText = strStgLoadText[iTalkNo, 0];

		//NextandEnd
		if (strStgLoadText[iTalkNo, 4] == "Next") {
			MyMethod.setBm(ref GC_GameManager.C_TalkObj.goTap, "setNextTalk", MyDT.EnumBtnTarget.SceneManager, new string[] { (iTalkNo + 1).ToString() });
		} else if (strStgLoadText[iTalkNo, 4] == "End") {
			MyMethod.setBm(ref GC_GameManager.C_TalkObj.goTap, "setEndTalk", MyDT.EnumBtnTarget.SceneManager, new string[] { iTalkNo.ToString(), "0" });
		}
		ttTypingText.fIntervalQ = ttTypingText.fNormalSpeedText;
		ttTypingText.textshow();
	}

	/// <summary>
	/// 会話タップ: 次の行へ (strArrArg[0] = 次の行)
	/// </summary>
	public void setNextTalk(string[] strArrArg) {
		// The sound plays only when the tap really advances. setNextTalkOpt runs either way, and
		// during typing ctrlTalk then only speeds up the current row.
		if (!ttTypingText.bAnimeStatus) { AudioManager.instance._Play("button"); }
		setNextTalkOpt(strArrArg);
		ctrlTalk(int.Parse(strArrArg[0]), bTalkTap);
	}

	/// <summary>
	/// 会話タップ: 最後の行 (strArrArg[0] = End の行)
	/// </summary>
	public void setEndTalk(string[] strArrArg) {
		//最速処理
		if (ttTypingText.bAnimeStatus) {
			ttTypingText.fIntervalQ = ttTypingText.fFastSpeedText;
			return;
		}
		AudioManager.instance._Play("button");
		// The window closes before setEndTalkOption, so the hook can open a new talk or popup on a
		// closed window.
		setCloseTalk();
		setEndTalkOption(strArrArg);
	}

	// 会話ウィンドウを閉じ、会話の前のフッターに戻す
	private void setCloseTalk() {
		GC_GameManager.C_TalkObj.goParrent.SetActive(false);
		bTalkOpen = false;
		GC_GameManager.uilFullLabel.text = string.Empty;
		// Footer, mask and header are touched only for tap talks, because item comments never hid
		// them.
		if (bTalkTap) {
			GC_GameManager.goMask.SetActive(false);
			GC_GameManager.goHeaderOff.SetActive(false);
			GC_GameManager.C_FooterBtn.goParrent.SetActive(bFooterParrent);
			GC_GameManager.C_FooterBtn.goLeft.SetActive(bFooterLeft);
			GC_GameManager.C_FooterBtn.goRight.SetActive(bFooterRight);
			GC_GameManager.goBgTitle.SetActive(bBgTitle);
		}
	}

	protected virtual void setNextTalkOpt(string[] strArrArgs) {}
	protected virtual void setEndTalkOption(string[] strArrArg) {}
	#endregion

	#region moveView
	/// <summary>
	/// 部屋移動 (strArrArgs[0] = 部屋番号)。特別処理が true なら前の部屋のまま
	/// </summary>
	public void moveView(string[] strArrArgs) {
		// iNowBg is updated before setMoveSpecialProcess runs, so the hook sees the destination
		// room.
		iNowBg = int.Parse(strArrArgs[0]);
		if (setMoveSpecialProcess()) {
			return;
		}
		// The hooks run in a fixed order: the room is built first, then footer arrows, then place,
		// then the end hook with the room number.
		setObjBg();
		setFooterBtnParamOpt();
		setPlace();
		moveViewEndOption(iNowBg);
	}

	/// <summary>
	/// いまの部屋 (iNowBg) を作り直す
	/// </summary>
	protected void setObjBg() {
		// The previous room is destroyed before the new one is created. A number outside 1 to 16
		// leaves goBg null.
		Destroy(goBg);
		goBg = null;
		switch (iNowBg) {
		// Opte runs before the first-show flag is set, so on the first visit to a room the Opte
		// hook still sees that flag as false.
		case (int)EnumBgNumber.Bg01: setObjBaseBg1(); setObjOpteBg1(); bFirstShowPlaceBg01 = true; break;
		case (int)EnumBgNumber.Bg02: setObjBaseBg2(); setObjOpteBg2(); bFirstShowPlaceBg02 = true; break;
		case (int)EnumBgNumber.Bg03: setObjBaseBg3(); setObjOpteBg3(); bFirstShowPlaceBg03 = true; break;
		case (int)EnumBgNumber.Bg04: setObjBaseBg4(); setObjOpteBg4(); bFirstShowPlaceBg04 = true; break;
		case (int)EnumBgNumber.Bg05: setObjBaseBg5(); setObjOpteBg5(); bFirstShowPlaceBg05 = true; break;
		case (int)EnumBgNumber.Bg06: setObjBaseBg6(); setObjOpteBg6(); bFirstShowPlaceBg06 = true; break;
		case (int)EnumBgNumber.Bg07: setObjBaseBg7(); setObjOpteBg7(); bFirstShowPlaceBg07 = true; break;
		case (int)EnumBgNumber.Bg08: setObjBaseBg8(); setObjOpteBg8(); bFirstShowPlaceBg08 = true; break;
		case (int)EnumBgNumber.Bg09: setObjBaseBg9(); setObjOpteBg9(); bFirstShowPlaceBg09 = true; break;
		case (int)EnumBgNumber.Bg10: setObjBaseBg10(); setObjOpteBg10(); bFirstShowPlaceBg10 = true; break;
		case (int)EnumBgNumber.Bg11: setObjBaseBg11(); setObjOpteBg11(); bFirstShowPlaceBg11 = true; break;
		case (int)EnumBgNumber.Bg12: setObjBaseBg12(); setObjOpteBg12(); bFirstShowPlaceBg12 = true; break;
		case (int)EnumBgNumber.Bg13: setObjBaseBg13(); setObjOpteBg13(); bFirstShowPlaceBg13 = true; break;
		case (int)EnumBgNumber.Bg14: setObjBaseBg14(); setObjOpteBg14(); bFirstShowPlaceBg14 = true; break;
		case (int)EnumBgNumber.Bg15: setObjBaseBg15(); setObjOpteBg15(); bFirstShowPlaceBg15 = true; break;
		case (int)EnumBgNumber.Bg16: setObjBaseBg16(); setObjOpteBg16(); bFirstShowPlaceBg16 = true; break;
		}
	}

	protected virtual bool setMoveSpecialProcess() { return false; }
	protected virtual void setFooterBtnParamOpt() {}
	protected virtual void setPlace() {}
	protected virtual void moveViewEndOption(int iBgNo) {}

	// 部屋を置く(Base)、部屋の状態を付ける(Opte)
	protected virtual void setObjBaseBg1() {}
	protected virtual void setObjBaseBg2() {}
	protected virtual void setObjBaseBg3() {}
	protected virtual void setObjBaseBg4() {}
	protected virtual void setObjBaseBg5() {}
	protected virtual void setObjBaseBg6() {}
	protected virtual void setObjBaseBg7() {}
	protected virtual void setObjBaseBg8() {}
	protected virtual void setObjBaseBg9() {}
	protected virtual void setObjBaseBg10() {}
	protected virtual void setObjBaseBg11() {}
	protected virtual void setObjBaseBg12() {}
	protected virtual void setObjBaseBg13() {}
	protected virtual void setObjBaseBg14() {}
	protected virtual void setObjBaseBg15() {}
	protected virtual void setObjBaseBg16() {}
	protected virtual void setObjOpteBg1() {}
	protected virtual void setObjOpteBg2() {}
	protected virtual void setObjOpteBg3() {}
	protected virtual void setObjOpteBg4() {}
	protected virtual void setObjOpteBg5() {}
	protected virtual void setObjOpteBg6() {}
	protected virtual void setObjOpteBg7() {}
	protected virtual void setObjOpteBg8() {}
	protected virtual void setObjOpteBg9() {}
	protected virtual void setObjOpteBg10() {}
	protected virtual void setObjOpteBg11() {}
	protected virtual void setObjOpteBg12() {}
	protected virtual void setObjOpteBg13() {}
	protected virtual void setObjOpteBg14() {}
	protected virtual void setObjOpteBg15() {}
	protected virtual void setObjOpteBg16() {}

	// 背景の物のタップ、カメラが動いた後のタップ (strArrArgs[0] = 物の名前)
	protected virtual void setBgCollider(string[] strArrArg) {}
	protected virtual void setPlayCameraTap(string[] strArrArgs) {}
	#endregion

	#region layer
	/// <summary>
	/// Resources のプレハブを背景の層に置く (ref の物は先に消す)
	/// </summary>
	protected void setBottomObj(string strPath) {
		// Uses a throwaway reference, so the created object is not tracked and nothing is
		// destroyed beforehand.
		GameObject goTmp = null;
		setBottomObj(strPath, ref goTmp);
	}

	protected void setBottomObj(string strPath, ref GameObject go) {
		setObj(strPath, ref go, ref GC_GameManager.goBottomObj);
	}

	/// <summary>
	/// Resources のプレハブを最前面の層に置く
	/// </summary>
	protected void setTopObj(string strPath, ref GameObject go) {
		setObj(strPath, ref go, ref GC_GameManager.goTopObj);
	}

	private void setObj(string strPath, ref GameObject go, ref GameObject goParrent) {
		// The object that ref go pointed to is destroyed, and go is reassigned to the new
		// instance, so each tracked slot holds one object at a time.
		Destroy(go);
		go = MyMethod.setInstantiate(strPath);
		MyMethod.setParrent(ref go, ref goParrent);
		// The position is reset to zero and the scale to one under the parent layer.
		MyMethod.setLocalPosition(ref go, Vector3.zero);
		MyMethod.setLocalScale(ref go, Vector3.one);
	}

	protected void ctrlFooterBtnShow(bool bShow) {
		GC_GameManager.C_FooterBtn.goParrent.SetActive(bShow);
		GC_GameManager.C_FooterBtn.goLeft.SetActive(bShow);
		GC_GameManager.C_FooterBtn.goRight.SetActive(bShow);
	}

	// 全部タップできなくする
	protected void setAllNotActive(bool bNotActive) {
		GC_GameManager.goAllNotActive.SetActive(bNotActive);
	}

	/// <summary>
	/// テレビ (TVOn) の砂嵐を点ける・消す
	/// </summary>
	protected void setTvOnOff(bool bOn) {
		// Needs an active object named TVOn that carries TVSuna and UISprite.
		GameObject goTv = GameObject.Find("TVOn");
		TVSuna tvSuna = goTv.GetComponent<TVSuna>();
		tvSuna.bTvSuna = bOn;
		tvSuna.enabled = bOn;
		goTv.GetComponent<UISprite>().enabled = bOn;
		// 止まった砂嵐を動かし直す
		if (bOn && !tvSuna.IsInvoking("TVsunaarasi")) {
			tvSuna.TVsunaarasi();
		}
	}

	/// <summary>
	/// ヘルプの閉じるボタン
	/// </summary>
	public void closeHelpPopUp() {
		AudioManager.instance._Play("cancel");
		// Finds the help popup by its clone name, so it has to be the instantiated prefab named
		// help.
		Destroy(GameObject.Find("help(Clone)"));
		closePopUpOpt();
	}

	protected virtual void closePopUpOpt() {}
	#endregion

	#region item
	/// <summary>
	/// アイテム欄を listItem から作り直す
	/// </summary>
	protected void setFirstItemBox() {
		// The find runs before the new icons are instantiated, so the icons created below are not
		// destroyed.
		MyMethod.setDestroyTag("Item");
		for (int i = 0; i < listItem.Count; i++) {
			setItem(listItem[i], i);
		}
	}

	/// <summary>
	/// アイテム欄の iSlot 番目にアイコンを置く ("itemNNicon(Clone)"、タグ Item)
	/// </summary>
	protected void setItem(string strItemName, int iSlot) {
		// "item07" loads "Game/Item/item07icon".
		GameObject goItem = MyMethod.setInstantiate("Game/Item/" + strItemName + "icon");
		MyMethod.setParrent(ref goItem, ref GC_GameManager.goItemBox);
		MyMethod.setLocalPosition(ref goItem, new Vector3(iSlot * ITEM_BOX_WIDTH, 0, 0));
	}

	/// <summary>
	/// アイテムを拾う (strArrArgs[0] = "itemNN"、[1] = 背景から消す物の名前)
	/// item20～item25 は隠しアイテム: アイテム欄には入れず、ItemGeted に記録する
	/// </summary>
	public void ctrlGetItem(string[] strArrArgs) {
		string strItemName = strArrArgs[0];
		AudioManager.instance._Play("item");
		// An optional second argument hides that child of the current room, such as the picked-up
		// object.
		if (strArrArgs.Length > 1) {
			goBg.transform.FindChild(strArrArgs[1]).gameObject.SetActive(false);
		}

		bool bKakusi = true;
		switch (strItemName) {
		case "item20": bKakusiItem20 = true; break;
		case "item21": bKakusiItem21 = true; break;
		case "item22": bKakusiItem22 = true; break;
		case "item23": bKakusiItem23 = true; break;
		case "item24": bKakusiItem24 = true; break;
		case "item25": bKakusiItem25 = true; break;
		default: bKakusi = false; break;
		}
		if (bKakusi) {
			// For "item23", removing "item" and subtracting 20 gives index 3, so ItemGeted becomes
			// "000100".
			upDateStringPrefs("ItemGeted", int.Parse(strItemName.Replace("item", string.Empty)) - 20, 6);
			// Hidden items only open the zoom with its close button. They do not enter listItem
			// and do not trigger setItemTalkCommon.
			GC_ItemManager.setZmItem(strItemName);
			GC_GameManager.goZmItemBgBatu.SetActive(true);
			return;
		}

		// 血の下の鍵
		if (strItemName == "item14") {
			bItem14Get = true;
		}
		// The new item takes the last slot, at index Count - 1.
		listItem.Add(strItemName);
		setItem(strItemName, listItem.Count - 1);
		GC_ItemManager.setZmItem(strItemName);
		setItemTalkCommon(strItemName);
	}

	/// <summary>
	/// アイテム欄のタップ (strArrArgs[0] = アイテム番号)
	/// １つ目は選んでズームで見せる、２つ目は合成 (同じ物ならキャンセル)
	/// </summary>
	public void setItemSelect(string[] strArrArgs) {
		// もう持っていないアイテム (調べて分かれた等) の選択は外れている
		if (GC_GameManager.bItemSelect && !listItem.Contains(strItemNameForUse)) {
			GC_GameManager.bItemSelect = false;
		}
		// The state is read before setItemGousei runs. On a first tap the hook sees
		// strItemNameForGousei as null, and on a second tap it sees the first item's name.
		bool bSelected = GC_GameManager.bItemSelect;
		AudioManager.instance._Play("button");
		if (!bSelected) {
			strItemNameForGousei = null;
		}
		setItemGousei(strArrArgs);

		// ２つ目: 合成かキャンセルは済んだ
		if (bSelected) {
			GC_GameManager.bItemSelect = false;
			strItemNameForGousei = null;
			return;
		}

		// １つ目: 選ぶ
		GC_GameManager.bItemSelect = true;
		// Argument "07" selects "item07" and lights the object named "select07".
		strItemNameForUse = "item" + strArrArgs[0];
		strItemNameForGousei = strItemNameForUse;
		GameObject.Find("select" + strArrArgs[0]).GetComponent<UISprite>().enabled = true;
		GC_GameManager.goHeaderOff.SetActive(true);

		// アイテム欄から見る (コメントなし)
		GC_GameManager.bZmItemSelect = true;
		// bZmItemSelect is set before the zoom opens, so the item's comment talk is not shown.
		GC_ItemManager.setZmItem(strItemNameForUse);
		GC_GameManager.goZmItemBgBatu.SetActive(true);
	}

	/// <summary>
	/// 選んだアイテムの枠を消す (bItemSelect は呼ぶ側で落とす)
	/// </summary>
	protected void chkOffSelectItemHide() {
		// Turns the frame off only if the select object still exists.
		if (strItemNameForUse != null) {
			GameObject goSelect = GameObject.Find("select" + strItemNameForUse.Replace("item", string.Empty));
			if (goSelect != null) {
				goSelect.GetComponent<UISprite>().enabled = false;
			}
		}
		strItemNameForGousei = null;
		GC_GameManager.goHeaderOff.SetActive(false);
	}

	/// <summary>
	/// ズームアイテムを閉じる (コメントも閉じ、その End を通す)
	/// </summary>
	public void destroyZmItem() {
		Destroy(GC_ItemManager.goZmItem);
		GC_ItemManager.goZmItem = null;
		GC_GameManager.goZmItemBg.SetActive(false);
		GC_GameManager.goZmItemBgBatu.SetActive(false);
		GC_GameManager.bZmItemSelect = false;

		// Only an open item-comment talk is closed here. Tap talks stay open.
		if (!bTalkTap && GC_GameManager.C_TalkObj.goParrent.activeSelf) {
			// 文字送り中ならここで終わらせる (表示した所までを全文にして、次の textshow で締める)
			if (ttTypingText.bAnimeStatus) {
				// If "abcdef" has shown "abc", the full text becomes "abc". With no delay, the
				// next textshow completes the row and stops typing.
				ttTypingText.strMessageText = ttTypingText.strMessageText.Substring(0, ttTypingText.strViewText.Length);
				ttTypingText.fIntervalQ = 0f;
				ttTypingText.CancelInvoke("textshow");
				ttTypingText.textshow();
			}
			setCloseTalk();
			// Closing an End row's comment fires its end hook with the same arguments the tap
			// button would send.
			if (strStgLoadText[iNowTalkNo, 4] == "End") {
				setEndTalkOption(new string[] { iNowTalkNo.ToString(), "0" });
			}
		}
		destroyZmItemOpt();
	}

	protected virtual void destroyZmItemOpt() {}
	protected virtual void setItemTalkCommon(string strItemName) {}
	protected virtual void setItemGousei(string[] strArrArgs) {}
	// ズームアイテムの「調べる」(strArrArgs[0] = アイテム番号)
	protected virtual void setItemFind(string[] strArrArgs) {}
	// ズームアイテムの「使う」
	protected virtual void setItem2UsePopUp() {}
	protected virtual void setItem5UsePopUp() {}
	protected virtual void setItem6UsePopUp() {}

	/// <summary>
	/// ろうそくを正しい順に灯した: ズームをフェードして bgzoom_rousoku2 に替え、ライター (item32) を使い切る (自分で持たないステージの分)
	/// </summary>
	private IEnumerator scRousokuFireClear() {
		GC_GameManager.goAllNotActive.SetActive(true);
		goZmBg.GetComponent<TweenAlpha>().enabled = true;
		// The wait lets the zoom background's TweenAlpha fade play before the background is
		// swapped.
		yield return new WaitForSeconds(1.5f);
		setBottomObj("Game/ZmBg/bgzoom_rousoku2", ref goZmBg);
		goZmBg.transform.FindChild("batu_daiyaru").gameObject.SetActive(false);
		// item32 is removed from listItem and its icon is destroyed. Rebuilding the box then moves
		// the remaining icons left to close the gap.
		listItem.Remove("item32");
		Destroy(GameObject.Find("item32icon(Clone)"));
		GC_GameManager.goAllNotActive.SetActive(false);
		MyMethod.setDestroyTag("Item");
		setFirstItemBox();
	}
	#endregion

	#region phone
	/// <summary>
	/// SNSのお知らせ: 電話アイコンを光らせ、開くと次のSNSになる
	/// </summary>
	protected void setPhoneNoticeEffect() {
		// The notice stays pending until openPhone consumes it.
		bPhoneNotice = true;
		GC_GameManager.goPhoneNotice.SetActive(true);
		startVibe();
	}

	/// <summary>
	/// 電話を開く演出: いまのSNSを出す
	/// </summary>
	protected void startPhoneEffect() {
		// When iPhoneTalkState is 2, this loads "Game/SNS/SNS2" on the top layer and replaces any
		// SNS screen already open.
		setTopObj("Game/SNS/SNS" + iPhoneTalkState, ref goSNS);
	}

	/// <summary>
	/// ヘッダーの電話ボタン: お知らせがあれば次のSNS、なければいまのSNSを見る
	/// </summary>
	public void openPhone() {
		// A stage can block the phone, and then nothing happens at all, not even the sound.
		if (!openSNSFirstChk()) {
			return;
		}
		AudioManager.instance._Play("button");
		// Each notice advances iPhoneTalkState once. Opening the phone with no notice shows the
		// same SNS again.
		if (bPhoneNotice) {
			bPhoneNotice = false;
			GC_GameManager.goPhoneNotice.SetActive(false);
			iPhoneTalkState++;
		}
		GC_GameManager.goHeaderOff.SetActive(true);
		openPhoneOpt();
	}

	/// <summary>
	/// SNSの閉じるボタン
	/// </summary>
	public void closeSNS() {
		AudioManager.instance._Play("cancel");
		Destroy(goSNS);
		goSNS = null;
		GC_GameManager.goNormalNotActive.SetActive(false);
		// The stage hook receives the number of the SNS just closed.
		closeSNSOpt(iPhoneTalkState);
	}

	// 電話の吹き出しを閉じる
	public void closePTalk() {
		GC_GameManager.goPTalk.SetActive(false);
	}

	protected virtual bool openSNSFirstChk() { return true; }
	protected virtual void openPhoneOpt() {}
	protected virtual void closeSNSOpt(int iSNSFinishNum) {}
	#endregion

	#region countDown
	/// <summary>
	/// カウントダウン (表示あり): 解除されずに切れたらゲームオーバー
	/// </summary>
	protected void setCountDown() {
		GC_GameManager.goCountDown.SetActive(true);
		setCountDownNonFrame();
	}

	/// <summary>
	/// カウントダウン (表示なし)
	/// </summary>
	protected void setCountDownNonFrame() {
		bStartCountDown = true;
		bFirstCountDown = true;
		AudioManager.instance._Play("encount_1");
		// The coroutine is stopped and started by name, so only one runs and each call restarts it
		// from 60 seconds. bPinchFlg is not cleared, so the pinch sound does not play again once
		// it has played.
		StopCoroutine("scCountDown");
		StartCoroutine("scCountDown");
	}

	private IEnumerator scCountDown() {
		float fTime = COUNT_DOWN_TIME;
		while (fTime > 0f) {
			// 解除 (押入れに隠れた)、エンディング、ゲームオーバーで止まる
			if (bCountDownKaijyo || !bStartCountDown || bTrueEnd || bGameOver) {
				GC_GameManager.goCountDown.SetActive(false);
				yield break;
			}
			// The label shows whole seconds: 59.7 shows as "59".
			GC_GameManager.uilCountDown.text = ((int)fTime).ToString();
			// ピンチ
			if (fTime <= PINCH_TIME && !bPinchFlg) {
				bPinchFlg = true;
				AudioManager.instance._Play("encount_2");
			}
			yield return null;
			fTime -= Time.deltaTime;
		}
		// The time ran out without any stop flag, so the countdown ends in a game over.
		GC_GameManager.goCountDown.SetActive(false);
		setGameOver();
	}

	/// <summary>
	/// 幽霊エンカウントのカウント: 切れたら幽霊に捕まる
	/// </summary>
	protected void setEnCountDown() {
		bStartEnCountDown = true;
		bYuureiEnCountKiajyo = false;
		// The count is reset to 60 seconds, and it runs only if bYuureiEnCountMode is on.
		fYuureiEnCount = COUNT_DOWN_TIME;
		startYuureiEnCount();
	}

	/// <summary>
	/// エンカウントのカウントを (再び) 動かす (bYuureiEnCountMode の時だけ)。止めている間 (bYuureiEnCountPause) は進まない
	/// </summary>
	protected void startYuureiEnCount() {
		// With the mode off, the flags above are set, but the count does not start.
		if (!bYuureiEnCountMode) {
			return;
		}
		AudioManager.instance._Play("encount_1");
		StopCoroutine("scYuureiEnCount");
		StartCoroutine("scYuureiEnCount");
	}

	private IEnumerator scYuureiEnCount() {
		while (fYuureiEnCount > 0f) {
			if (bYuureiEnCountKiajyo || !bStartEnCountDown || bTrueEnd || bGameOver) {
				yield break;
			}
			yield return null;
			// While paused, the count stays the same, but stop flags are still checked every
			// frame.
			if (!bYuureiEnCountPause) {
				fYuureiEnCount -= Time.deltaTime;
			}
		}
		setGameOver();
	}

	/// <summary>
	/// カウントダウン解除ボタン (countDownKaijyoBtn、ステージ共通): ステージの解除を呼ぶ
	/// 塩水で解除するステージ (setSiomizuKaijyo を持つ) はそれ、ほかは setCountDownKaijyo
	/// </summary>
	public void setCountDownKaijyoBtn() {
		// GetType() is the concrete stage class, and GetMethod finds only public methods.
		// SendMessage then calls the chosen method on this object's components.
		SendMessage(GetType().GetMethod("setSiomizuKaijyo") != null ? "setSiomizuKaijyo" : "setCountDownKaijyo");
	}

	protected void tmpNull() {
		twpTmp = null;
	}
	#endregion

	#region のぞき穴 (自分で持たないステージ用。持つステージは自分のものが先に呼ばれる)
	/// <summary>
	/// のぞき穴のズーム: 幽霊が見え、会話35
	/// </summary>
	protected IEnumerator scNozokianaAction() {
		// The wait comes before the ghost zoom appears. After another second, the peephole zoom
		// objects are hidden and talk 35 opens.
		yield return new WaitForSeconds(1f);
		setBottomObj("Game/Bg/yuureiZm", ref goYuureiZm);
		yield return new WaitForSeconds(1f);
		goBg.transform.FindChild("nozokianaZoom").gameObject.SetActive(false);
		goBg.transform.FindChild("nozokianaZoomFrame").gameObject.SetActive(false);
		ctrlTalk(35, true);
		setAllNotActive(false);
		// The flag is set only at the very end, so stage code can tell a finished first look from
		// one still in progress.
		bScNozokianaFirstAction = true;
	}

	/// <summary>
	/// 二度目ののぞき穴: 呪いの目を見せ、３秒後ゲームオーバー
	/// </summary>
	protected IEnumerator scJyuuketuEnd() {
		goBg.transform.FindChild("jyuuketueye").gameObject.SetActive(true);
		yield return new WaitForSeconds(3f);
		// Game over comes 3 seconds after the eye appears.
		setGameOver();
	}
	#endregion

	#region gameOver
	/// <summary>
	/// ゲームオーバー (演出つき): 幽霊の影のあと GameOver へ
	/// </summary>
	protected void setGameOver() {
		// bGameOver also stops both countdown coroutines on their next frame.
		bGameOver = true;
		GC_GameManager.goAllNotActive.SetActive(true);
		AudioManager.instance._Play("white_shadow");
		startVibe();
		GameObject goGameOverFade = null;
		// The fade object is not kept in a field, so later calls here create another one.
		setTopObj("Common/GameOverFade", ref goGameOverFade);
	}

	/// <summary>
	/// ゲームオーバー (すぐ GameOver へ)
	/// </summary>
	protected void setGameOverNonTalk() {
		bGameOver = true;
		GC_GameManager.goAllNotActive.SetActive(true);
		// strLoadScene is set before moving to Load, so AppManager goes on to GameOver.
		AppManager.instance.strLoadScene = "GameOver";
		AppManager.instance.setMoveScene("Load");
	}
	#endregion

	#region その他
	/// <summary>
	/// "0"/"1" の並び (StageCreared, ItemGeted) の iIndex 番目を "1" にして保存
	/// </summary>
	protected void upDateStringPrefs(string strKey, int iIndex, int iLength) {
		// A missing key reads as an empty string and is padded to the full length. For index 3 and
		// length 6, "000000" becomes "000" + "1" + "00" = "000100". Characters beyond iLength are
		// dropped, and an index of iLength or more is out of the string's range.
		string strPrefs = PlayerPrefs.GetString(strKey).PadRight(iLength, '0');
		strPrefs = strPrefs.Substring(0, iIndex) + "1" + strPrefs.Substring(iIndex + 1, iLength - iIndex - 1);
		PlayerPrefs.SetString(strKey, strPrefs);
		PlayerPrefs.Save();
	}

	// カーソルセット、カーソル固定 (ガイドのカーソルはない)
	protected void chkCursor() {}
	protected void setFixCursor() {}

	/// <summary>
	/// パワーゲージを減らす (動画広告で戻る)
	/// </summary>
	protected void setDownPower() {
		// Needs an object tagged PowerExp with a UISprite. Each call takes 0.3 off its fill.
		GameObject.FindWithTag("PowerExp").GetComponent<UISprite>().fillAmount -= DOWN_POWER;
	}

	// バイブ
	protected void startVibe() {
		Handheld.Vibrate();
	}
	#endregion
}
