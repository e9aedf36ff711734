/*
 * Plays one after-story scene as a sequence of CSV rows. Start loads the CSV chosen by
 * AppManager.iAfterStory, shows row 0 and starts its typing animation. Each tap on goTap calls
 * setNextTalk or setEndTalk with a row index. ctrlTalk then either speeds up text still being
 * typed, or shows that row, sets character, image and music from its columns, and rebinds goTap
 * for the next tap. A row whose control is End leads to setEndTalk, which fades out and loads the
 * gallery through the Load scene.
 */
using UnityEngine;
using System.Collections;
using MyLib;
using System.Collections.Generic;

public class AfterStoryManager : MonoBehaviour {

	[SerializeField]
	private GameObject goAllNonActive;
	public UILabel uilAfterStoryFullLabel;
	private TextAsset taStgCsvFile;
	//ストーリーリソース用
	private string[,] strStgLoadText;
	//----------------------------------------;
	[SerializeField]
	private TypingTextSimple ttsTypingText;
	//-----------------------------;
	//タップでストーリー進展ボタン
	[SerializeField]
	private GameObject goTap;
	//-----------------------------;
	//クリック防止オブジェクト
	[SerializeField]
	private GameObject goMask;
	//----------------------------------------;
	//キャラクター関連
	//名前
	[SerializeField]
	private GameObject goCharName;
	//顔
	[SerializeField]
	private GameObject goCharFace;
	//体
	[SerializeField]
	private GameObject goCharBody;
	//キャラクター名前のアトラス
	[SerializeField]
	private UIAtlas uiaChar1;
	[SerializeField]
	private UIAtlas uiaChar2;
	[SerializeField]
	private UIAtlas uiaChar3;
	[SerializeField]
	private UIAtlas uiaChar4;
	//体制のスプライト
	private UISprite uisCharName;
	private UISprite uisCharFace;
	private UISprite uisCharBody;
	//----------------------------------------;
	//ストーリー中に表示するスチル
	[SerializeField]
	private UISprite uisMainImg;
	//----------------------------------------;
	//ストーリー送りのページテキスト
	[SerializeField]
	private UISprite uisTitle;
	//----------------------------------------;
	//白フェードでオブジェクトをinout
	[SerializeField]
	private GameObject goWhiteFadeInOut;
	//----------------------------------------;
	//Load画面用の画像を
	[SerializeField]
	private GameObject goFadeIn;

	/// <summary>
	/// Caches the three sprites before Start, since setChara and the other setters write to them
	/// from the first row on.
	/// </summary>
	void Awake() {

		//キャラクター関連
		uisCharName = goCharName.GetComponent<UISprite>();
		uisCharFace = goCharFace.GetComponent<UISprite>();
		uisCharBody = goCharBody.GetComponent<UISprite>();

	}


	// Use this for initialization
	void Start () {

		// Clears previous BGM and registers both story tracks and the tap sound before any row can
		// ask to play them.
		AudioManager.instance._Destroy(enumSoundType.BGM, true);
		AudioManager.instance._SetData("laterdate_bgm", enumSoundType.BGM, false, 0.30f, true);
		AudioManager.instance._SetData("laterdate_bgm2", enumSoundType.BGM, false, 0.30f, true);
		AudioManager.instance._SetData("button", enumSoundType.SE, false, 0.30f, false);

		AudioManager.instance._Play("laterdate_bgm");
	
		//CSVのデータを取得
		setCsvData();

		// Row 0 is shown directly here; later rows come through ctrlTalk.
		ttsTypingText.strMessageText = strStgLoadText[0,0].ToString();
		// setChara runs before setBody and setFace because it swaps the atlas in which the body
		// and face sprite names are looked up.
		setChara(strStgLoadText[0,1]);
		setBody(strStgLoadText[0,3]);
		setFace(strStgLoadText[0,2], strStgLoadText[0,1]);
		ttsTypingText.textshow();

		// Example: iAfterStory 1 shows sprite Garally_title3.
		uisTitle.spriteName = "Garally_title" + (AppManager.instance.iAfterStory + 2).ToString("0");

		// goAllNonActive stays on until startAfterStory turns it off; whiteFadeInOut also toggles
		// it.
		goAllNonActive.SetActive(true);
	}
	
	public void startAfterStory() {
		goAllNonActive.SetActive(false);
	}

	//------------------------------;
	//ゲットするストーリーのCSV取得
	protected void setCsvData() {

		// Stories 1 to 3 have their own CSV; any other value falls back to story 1.
		switch (AppManager.instance.iAfterStory) {
		case 1:
			taStgCsvFile = Resources.Load("CSV/AfterStory1") as TextAsset;
			break;
		case 2:
			taStgCsvFile = Resources.Load("CSV/AfterStory2") as TextAsset;
			break;
		case 3:
			taStgCsvFile = Resources.Load("CSV/AfterStory3") as TextAsset;
			break;
		default:
			taStgCsvFile = Resources.Load("CSV/AfterStory1") as TextAsset;
			break;
		}
		strStgLoadText = MyCSV.CSVLoad(ref taStgCsvFile);
	}

	//------------------------------------------;
	//CSVからテキストデータを当てはていくよー
	protected void ctrlTalk(int iTalkNo) {

		Debug.Log("iTalkNo: " + iTalkNo);

		//クリック防止
		if(!goMask.activeSelf) {
			goMask.SetActive(true);
		}

		//CSVのテキスト取得部分
		if(!ttsTypingText.bAnimeStatus) {
			//text再生中をリセット
			uilAfterStoryFullLabel.text = string.Empty ;
			// Columns per row: 0 text, 1 character number, 2 face, 3 body, 4 control (Next or
			// End), 5 still image or Fade, 6 music command.
			ttsTypingText.strMessageText = strStgLoadText[iTalkNo,0].ToString();
			setChara(strStgLoadText[iTalkNo,1]);
			setBody(strStgLoadText[iTalkNo,3]);
			setFace(strStgLoadText[iTalkNo,2], strStgLoadText[iTalkNo,1]);

			// Column 5 names a still for uisMainImg, or Fade for the white fade; any other value
			// leaves the current image.
			if(strStgLoadText[iTalkNo,5] == "Special1") {
				uisMainImg.spriteName = "Special1";
			} else if(strStgLoadText[iTalkNo,5] == "Special2") {
				uisMainImg.spriteName = "Special2";
			} else if(strStgLoadText[iTalkNo,5] == "Special3") {
				uisMainImg.spriteName = "Special3";
			} else if (strStgLoadText[iTalkNo,5] == "Fade") {
				whiteFadeInOut();
			}

			// Column 6 either switches tracks after stopping all sound or stops one track; other
			// values leave the music as it is.
			if(strStgLoadText[iTalkNo,6] == "laterdate_bgm") {
				AudioManager.instance._ALLSoundStop();
				AudioManager.instance._Play("laterdate_bgm");
			} else if (strStgLoadText[iTalkNo,6] == "laterdate_bgm2") {
				AudioManager.instance._ALLSoundStop();
				AudioManager.instance._Play("laterdate_bgm2");
			} else if (strStgLoadText[iTalkNo,6] == "no") {
				AudioManager.instance._StopEffect("laterdate_bgm2", 1.0f);
			} else if (strStgLoadText[iTalkNo,6] == "laterdate_bgm_fadeOut") {
				AudioManager.instance._StopEffect("laterdate_bgm", 1.0f);
			}

		} else {
			// While text is still typing, a tap only switches to the fast speed and the row is not
			// advanced. Example: with row 4 showing, goTap calls setNextTalk("5"); a tap during
			// typing lands here, and the next tap after typing ends shows row 5.
			ttsTypingText.fIntervalQ = ttsTypingText.fFastSpeedText;
			return;
		}

		//CSVのCtrlが"Next"かつ文章がアニメーション用変数がfalseなら
		if(strStgLoadText[iTalkNo,4] == "Next" && !ttsTypingText.bAnimeStatus) {
			// Rebinds the tap to the next row index, and the typing speed returns to normal for
			// the new text.
			MyMethod.setBm(ref goTap, "setNextTalk", MyDT.EnumBtnTarget.SceneManager, new string[]{(iTalkNo + 1).ToString()}, false);

			ttsTypingText.fIntervalQ = ttsTypingText.fNormalSpeedText;
			ttsTypingText.textshow();
		} else if(strStgLoadText[iTalkNo,4] == "End" && !ttsTypingText.bAnimeStatus) {

			// End rows bind the tap to setEndTalk instead of another row.
			MyMethod.setBm(ref goTap, "setEndTalk", MyDT.EnumBtnTarget.SceneManager, new string[]{iTalkNo.ToString(), "0"}, false);

			ttsTypingText.fIntervalQ = ttsTypingText.fNormalSpeedText;
			ttsTypingText.textshow();
		}

	}

	//セリフを次のやつに進めますよー
	protected void setNextTalk(string[] strArrArg) {

		// No tap sound while text is typing, since that tap only speeds the text up.
		if(!ttsTypingText.bAnimeStatus) {
			AudioManager.instance._Play("button");
		}

		int iNextPage = int.Parse(strArrArg[0]);

		ctrlTalk(iNextPage);
	}

	protected void setEndTalk(string[] strArrArg) {

		// A tap during typing on the last row speeds the text up instead of ending the story.
		if(ttsTypingText.bAnimeStatus) {
			ttsTypingText.fIntervalQ = ttsTypingText.fFastSpeedText;
			return;
		}

		AudioManager.instance._Play("button");

		// Releases the click mask that ctrlTalk turned on.
		setInitTalk();

		StartCoroutine("scFadeIn", "Gallary");
	}


	//------------------------------;
	//初期化
	protected void setInitTalk() {
		goMask.SetActive(false);
	}

	//------------------------------------;
	//キャラクター関連
	//ストーリー中キャラ設定
	private void setChara(string strCharaNum) {
		// An empty column keeps the previous character.
		if(strCharaNum == string.Empty || strCharaNum == null) { return; }

		onOffCharObj(true);

		switch(strCharaNum) {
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
		// Unknown numbers clear both atlases and hide the character, but the name sprite below is
		// still set.
		default:
			uisCharFace.atlas = null;
			uisCharBody.atlas = null;
			onOffCharObj(false);
			break;
		}

		uisCharName.spriteName = "serifu" + strCharaNum;
	}
	
	//表情
	private void setFace(string strFaceNum, string strCharaNum) {
		if(strFaceNum == string.Empty || strFaceNum == null) { return; }
		// Example: character "2" and face "3" give Chara2_3; an empty face column keeps the last
		// face.
		uisCharFace.spriteName = "Chara" + strCharaNum + "_" + strFaceNum;
	}
	
	//体
	private void setBody(string strBodyNum) {
		if(strBodyNum == string.Empty || strBodyNum == null) { return; }
		uisCharBody.spriteName = "Chara" + strBodyNum;
	}
	
	//名前画像、キャラ画像OnOff
	private void onOffCharObj(bool bFlag = true) {
		goCharName.SetActive(bFlag);
		goCharFace.SetActive(bFlag);
		goCharBody.SetActive(bFlag);
	}

	//ストーリー中のフェードinout
	private void whiteFadeInOut() {
		// goAllNonActive is turned on for the fade and turned off again after 3 seconds by
		// scWhiteFadeInOut.
		goAllNonActive.SetActive(true);

		StartCoroutine("scWhiteFadeInOut");
	}
	
	IEnumerator scWhiteFadeInOut() {
		goWhiteFadeInOut.SetActive(true);
		yield return new WaitForSeconds(3.0f);
		goAllNonActive.SetActive(false);
	}


	//---------------;
	//ギャラリーに戻る　フェードS
	IEnumerator scFadeIn(string nextSceneName) {
		// The fade object plays for 3 seconds before AppManager switches to the Load scene, with
		// nextSceneName as the scene to load next.
		goFadeIn.SetActive(true);
		yield return new WaitForSeconds(3.0f);
		AppManager.instance.strLoadScene = nextSceneName;
		AppManager.instance.setMoveScene("Load");
	}
	//ギャラリーに戻る　フェードE
	//---------------;


}
