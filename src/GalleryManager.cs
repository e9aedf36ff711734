/*
 * Sets up the gallery screen from saved progress and handles its buttons. Awake reads the clear
 * and review flags, plus two six-character strings in which '1' marks an opened item or a cleared
 * stage for each slot. setItemBtnInit then sets each slot's sprite, hint, click target and whether
 * it can be pressed. Pressing a slot opens one popup at a time, guarded by bItemSelect until
 * closePopUpObj. A locked slot leads to a reward video through AdsManager, or straight to
 * AppManager.finishedMovieAD when no video can be shown. Scene changes go through the Load scene.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using MyLib;

public class GalleryManager : MonoBehaviour {
	
	public GameObject goSetParrent;

	//ポップアップ用の変数
	private GameObject goPopUpObj;
	
	//隠しアイテムパーツ
	[SerializeField]
	private GameObject[] goHints;
	

	//隠しアイテムのボタン
	[SerializeField]
	private GameObject[] goItemBtns;
	
	//アフターストーリーのボタン
	[SerializeField]
	private GameObject goAfterStoryBtn;
	
	//プロフィールのボタン
	[SerializeField]
	private GameObject goProfileBtn;
	


	//スプライト格納変数
	private UISprite[] uisItemBtns = new UISprite[6];
	

	//アイテムスロットが押されたかどうかのフラグ
	private bool bItemSelect = false;
	private bool bGameClear = false;
	private bool bReviewed = false;

	//char型プレイヤープリファレンス取得用
	private char[] cStageClearAry = new char[6];
	private char[] cItemOpenAry = new char[6];


	//-------------------------;
	//フェードイン用オブジェクト
	[SerializeField]
	private GameObject goFadeIn;

	// Use this for initialization
	void Awake () {

		//ゲームクリアしたかどうかを判断
		if(PPManager.instance.iClearFlg == 1) {
			bGameClear = true;
		}
		//プロフィールを見ているかどうかを判断
		if(PPManager.instance.iReviewFlg == 1) {
			bReviewed = true;
		}

		//初期セットアップ
		//隠しアイテムボタンが開放されているかの状況取得
		if(PlayerPrefs.HasKey("ItemGeted")) {
			// The stored string needs at least six characters, one per slot, since setItemBtnInit
			// reads indexes 0 to 5.
			cItemOpenAry = PlayerPrefs.GetString("ItemGeted").ToCharArray();
		} else {
			cItemOpenAry = new char[6]{'0', '0', '0', '0', '0', '0'};
		}
		
		//ステージクリア、取得状況
		if(PlayerPrefs.HasKey("StageCreared") ) {
			cStageClearAry = PlayerPrefs.GetString("StageCreared").ToCharArray();
		} else {
			cStageClearAry = new char[6] {'0', '0', '0', '0', '0', '0'};
		}

		for(int i = 0; i < 6; i++) {
			uisItemBtns[i] = goItemBtns[i].GetComponent<UISprite>();
		}
	}
	
	void Start () {

		AudioManager.instance._Destroy(enumSoundType.BGM, true);
		AudioManager.instance._SetData("button", enumSoundType.SE, false, 0.5f, false);
		AudioManager.instance._SetData("cancel", enumSoundType.SE, false, 0.7f, false);

		//隠しアイテムボタンの初期セットアップ
		setItemBtnInit();
	}
	
	//隠しアイテムボタンの初期セットアップ
	private void setItemBtnInit() {
		for(int i = 0; i < 6; i++) {
			//開放状況がtrueだったら、ボタンのスプライトを開放状態に
			if(cItemOpenAry[i] == '1') {
				uisItemBtns[i].spriteName = "Garally_button" + (i + 1).ToString() + "_1";
				goHints[i].SetActive(false);
				goItemBtns[i].GetComponent<BtnMng>().strFuncName = "popUpHiddenItem";
				goItemBtns[i].GetComponent<BoxCollider>().enabled = true;
				uisItemBtns[i].color = new Color32(255,255,255,255);
			} else {
				//開放状況falseだったら、ボタンのスプライトを閉鎖状態に、
				uisItemBtns[i].spriteName = "Garally_button" + (i + 1).ToString() + "_2";

				//規定条件をクリアしていたら
				if(cStageClearAry[i] == '1') {
					goHints[i].SetActive(true);
					goItemBtns[i].GetComponent<BoxCollider>().enabled = true;
					uisItemBtns[i].color = new Color32(255,255,255,255);
				} else {
					goHints[i].SetActive(false);
					goItemBtns[i].GetComponent<BoxCollider>().enabled = false;
					uisItemBtns[i].color = new Color32(100,100,100,255);
				}
				// Locked slots, whether pressable or not, are wired to the video offer rather than
				// the item view.
				goItemBtns[i].GetComponent<BtnMng>().strFuncName = "popUpChooseMovieAD";
			}
		}
		
		// The after-story button is shown only while the game is not cleared.
		if(bGameClear) {
			goAfterStoryBtn.SetActive(false);
		} else {
			goAfterStoryBtn.SetActive(true);
		}
		
		if(bReviewed) {
			goProfileBtn.GetComponent<UISprite>().spriteName = "Garally_button8";
			goProfileBtn.GetComponent<BoxCollider>().enabled = true;
		} else {
			goProfileBtn.GetComponent<UISprite>().spriteName = "Garally_button8_rock";
			goProfileBtn.GetComponent<BoxCollider>().enabled = false;
		}

	}
	
	//-------------------------;
	//隠しアイテムの見れないアイテムのポップアップ
	public void popUpHiddenItem(string[] str) {
		// bItemSelect blocks a second popup until closePopUpObj resets it.
		if(bItemSelect) { return; }

		AudioManager.instance._Play("button");

		int iHintNum = int.Parse(str[0]);

		goPopUpObj = MyMethod.setInstantiate("Game/Gallery/PopUpGalleryItem");
		MyMethod.setParrent(ref goPopUpObj, ref goSetParrent);
		goPopUpObj.transform.FindChild("PopUpItem").gameObject.GetComponent<UISprite>().spriteName = "HiddenItem" + iHintNum.ToString();
		goPopUpObj.transform.FindChild("ItemName").gameObject.GetComponent<UISprite>().spriteName = "Garally_item" + iHintNum.ToString();
		bItemSelect = true;
	}

	public void popUpChooseMovieAD(string[] str) {
		if(bItemSelect) { return; }
		// showMovieAD takes no argument, so the chosen slot is kept in AppManager.iHintItemNo.
		AppManager.instance.iHintItemNo = int.Parse(str[0]);
		goPopUpObj = MyMethod.setInstantiate("Game/Gallery/PopUpChooseMovieAD");
		MyMethod.setParrent(ref goPopUpObj, ref goSetParrent);
		bItemSelect = true;
	}

	public void showMovieAD() {
		
		AudioManager.instance._Play("button");
		// Closing also plays the cancel sound after the button sound, and frees bItemSelect before
		// the video starts.
		closePopUpObj();
		
		// Without an available video, finishedMovieAD runs at once, so the same result follows
		// without a video.
		if(!AdsManager.instance.chkShowVideo()) {
			AppManager.instance.finishedMovieAD();
			return;
		}
		
		AdsManager.instance.ctrlShowVideo(2);

	}

	//ポップアップオブジェクトを
	public void closePopUpObj() {
		
		AudioManager.instance._Play("cancel");

		Destroy(goPopUpObj);
		goPopUpObj = null;
		bItemSelect = false;

		// Frees assets whose last user was the destroyed popup.
		Resources.UnloadUnusedAssets();
	}
	
	//アフターストーリーに移行
	public void goToAfterStory(string[] strNo) {
		
		AudioManager.instance._Play("button");
		AppManager.instance.iAfterStory = int.Parse(strNo[0]);

		// Fades for 2 seconds, then loads AfterStory through the Load scene; goToProfile switches
		// without a fade.
		StartCoroutine("scFadeIn", "AfterStory");
	}
	
	//プロフィールに移行
	public void goToProfile() {
		
		AudioManager.instance._Play("button");
		AppManager.instance.strLoadScene = "Profile";
		AppManager.instance.setMoveScene("Load");
	}


	public void nextScene(string[] strArry) {
		AudioManager.instance._Play("button");
		StartCoroutine("scFadeIn", strArry[0]);
	}

	IEnumerator scFadeIn(string nextSceneName) {
		goFadeIn.SetActive(true);
		yield return new WaitForSeconds(2.0f);
		AppManager.instance.strLoadScene = nextSceneName;
		AppManager.instance.setMoveScene("Load");
	}
}
