using UnityEngine;
using System.Collections;
using static MyLib.MyDT;
using System.Collections.Generic;

public class Stg2 : StgBase
{
	//BgOsiire
	private GameObject					goBgOsiire;
	//Yuurei
	private GameObject					goYuurei;
	//お入れBgタップカウンター
	private int							iOsiireTouchCouter = 0;
	//幽霊タップカウンター
	private int							iYuureiTapCounter = 0;
	//初回のSNS終了フラグ
	private bool						bFirstSNSFinished = false;
	//アイテム使用確認ポップアップ
	private GameObject					goItemUseQuestion;
	/// <summary>
	/// Set when the penlight is spent, so Bg02 stops showing the penright pickup even though item5
	/// has also left listItem.
	/// </summary>
	private bool						bUseItem5				= false;
	/// <summary>
	/// Same role for the remocon pickup once item6 is used.
	/// </summary>
	private bool						bUseItem6				= false;
	private bool						bScTVOFFTalk			= false;
	/// <summary>
	/// Set true when the TV is turned on by setItem6UseAction (or scTVOFFTalk); together with
	/// bCountDownKaijyo false it makes Bg02 views call setTvOnOff(true).
	/// </summary>
	private bool						bTVStatus				= false;
	private bool						bScChildShow			= false;
	private bool						bUseItem2ToYuurei		= false;
	/// <summary>
	/// Created by scUseItem5 and destroyed when talk 37 ends in setEndTalkOption.
	/// </summary>
	private GameObject					goPenlight;
	/// <summary>
	/// Set when item7 is combined into item6. After that, setItemGousei opens the item6 popup
	/// instead of combining, item6's talk becomes 33, and the denchi pickup stays hidden.
	/// </summary>
	private bool						bItem6Gousei			= false;
	/// <summary>
	/// Set the first time OsiireClose is opened while goYuurei exists. It lets ToGenkan move to
	/// view 5 and stops Bg03 from creating yuurei2.
	/// </summary>
	private bool						bOnePeaceTvIn			= false;
	/// <summary>
	/// Set at the end of scNozokianaAction. After that, setNozokianaZoom runs scJyuuketuEnd and the
	/// ribingu taps play the still_hand scene instead of going back to Bg01.
	/// </summary>
	private bool						bScNozokianaFirstAction = false;
	/// <summary>
	/// Guards setSiomizuKaijyo against repeats. Once true, setGoToOsiire starts the result sequence
	/// and the ribingu tap in setBgCollider rebuilds Bg01 again.
	/// </summary>
	private						bool		bSiomizuUse				= false;


	//  属性リスト
	private static Dictionary<string, int> dicAttribute = new Dictionary <string, int>
	{
		{ "seed"					,	  -1 },
		{ "bud1a"					,	   1 },
		{ "bud2a"					,	  -1 },
		{ "bud3a"					,	  -1 },
		{ "bud1b"					,	   1 },
		{ "bud2b"					,	  -1 },
		{ "bud3b"					,	  -1 },
		{ "bud1c"					,	   1 },
		{ "bud2c"					,	   1 },
		{ "bud3c"					,	   1 },
		{ "bud1d"					,	  -1 },
		{ "bud2d"					,	   2 },
		{ "bud3d"					,	-200 },
		{ "bud1e"					,	  -1 },
		{ "bud2e"					,	-200 },
		{ "bud3e"					,	 201 },
	};

	//  発芽数リスト
	private static Dictionary<string, int> dicBudCount = new Dictionary <string, int>
	{
		{ "seed"					,	   0 },
		{ "bud1a"					,	   1 },
		{ "bud2a"					,	   0 },
		{ "bud3a"					,	   0 },
		{ "bud1b"					,	   1 },
		{ "bud2b"					,	   0 },
		{ "bud3b"					,	   0 },
		{ "bud1c"					,	   1 },
		{ "bud2c"					,	   1 },
		{ "bud3c"					,	   1 },
		{ "bud1d"					,	   1 },
		{ "bud2d"					,	   2 },
		{ "bud3d"					,	 200 },
		{ "bud1e"					,	   1 },
		{ "bud2e"					,	 200 },
		{ "bud3e"					,	 201 },
	};

	//  広がり数リスト
	private static Dictionary<string, int> dicSpreadCount = new Dictionary <string, int>
	{
		{ "seed"					,	   0 },
		{ "bud1a"					,	   1 },
		{ "bud2a"					,	   0 },
		{ "bud3a"					,	   0 },
		{ "bud1b"					,	   0 },
		{ "bud2b"					,	   0 },
		{ "bud3b"					,	   0 },
		{ "bud1c"					,	   1 },
		{ "bud2c"					,	   2 },
		{ "bud3c"					,	   3 },
		{ "bud1d"					,	   0 },
		{ "bud2d"					,	   0 },
		{ "bud3d"					,	   0 },
		{ "bud1e"					,	   0 },
		{ "bud2e"					,	   0 },
		{ "bud3e"					,	   0 },
	};

	//  対象発芽数リスト
	private static Dictionary<string, int> dicTargetBudCount = new Dictionary <string, int>
	{
		{ "seed"					,	   0 },
		{ "bud1a"					,	   0 },
		{ "bud2a"					,	   0 },
		{ "bud3a"					,	   0 },
		{ "bud1b"					,	   1 },
		{ "bud2b"					,	   0 },
		{ "bud3b"					,	   0 },
		{ "bud1c"					,	   0 },
		{ "bud2c"					,	   0 },
		{ "bud3c"					,	   0 },
		{ "bud1d"					,	   1 },
		{ "bud2d"					,	   2 },
		{ "bud3d"					,	   3 },
		{ "bud1e"					,	   1 },
		{ "bud2e"					,	   2 },
		{ "bud3e"					,	   3 },
	};

	//  初期セルリスト
	private static Dictionary<string, int> dicInitialCell = new Dictionary <string, int>
	{
		{ "seed1"					,	   0 },
		{ "bud1a"					,	   1 },
		{ "bud2a"					,	   0 },
		{ "bud3a"					,	   0 },
		{ "bud1b"					,	   1 },
		{ "bud2b"					,	   0 },
		{ "bud3b"					,	   0 },
		{ "bud1c"					,	   1 },
		{ "bud2c"					,	   1 },
		{ "bud3c"					,	   1 },
		{ "bud1d"					,	   1 },
		{ "bud2d"					,	   2 },
		{ "bud3d"					,	   3 },
		{ "bud1e"					,	   1 },
		{ "bud2e"					,	   2 },
		{ "bud3e"					,	   3 },
	};


	/// <summary>
	/// Nothing to prepare at awake time for this stage.
	/// </summary>
	protected override void AwakeStg() {
	}

	/// <summary>
	/// iNowBg starts at Bg01 even though the view built is Bg02 with BgOsiire and bOsiireIn set, so
	/// the Out and ribingu taps rebuild Bg01 to match iNowBg. While iPhoneTalkState stays 3,
	/// setOsiireOpen answers only with talk 26.
	/// </summary>
	protected override void StartStg() {
		iNowBg = (int)EnumBgNumber.Bg01;
		iPhoneTalkState = 3;

		setFirstItemBox();

		setBottomObj("Game/Bg/Bg02", ref this.goBg);

		// TVOn begins with its TVSuna effect and sprite switched off; setItem6UseAction turns all
		// three on again.
		GameObject.Find("TVOn").GetComponent<TVSuna>().bTvSuna		= false;
		GameObject.Find("TVOn").GetComponent<TVSuna>().enabled		= false;
		GameObject.Find("TVOn").GetComponent<UISprite>().enabled	= false;

		// The BgOsiire layer is added after goBg, and bOsiireIn is set next so katen taps are
		// ignored until Out clears it.
		setObjBaseBgOsiire();

		bOsiireIn = true;

		GC_GameManager.goStgTitle.GetComponent<UISprite>().spriteName = "stage_title2";
		GC_GameManager.goHeaderOff.SetActive(true);
		GC_GameManager.goMask.SetActive(true);

		setCsvData();
		// Started by name, so the string must match the method; the 5f is the delay before talk 1.
		StartCoroutine("scStg2Start", 5f);

		// Registers every clip used later. stage_BGM3 plays first because the stage opens on the
		// BgOsiire view; setGoToOsiire and the camera Out tap swap it with stage_BGM1.
		AudioManager.instance._SetData("stage_BGM1",		enumSoundType.BGM ,false, 0.5f	,true);
		AudioManager.instance._SetData("stage_BGM3",		enumSoundType.BGM ,false, 0.3f	,true);
		AudioManager.instance._SetData("remocon_battery",	enumSoundType.SE , false, 0.3f, false);
		AudioManager.instance._SetData("remocon_on",		enumSoundType.SE , false, 0.3f, false);
		AudioManager.instance._SetData("penlight_on",		enumSoundType.SE , false, 0.3f, false);

		AudioManager.instance._SetData("stage_BGM2",		enumSoundType.BGM ,false, 0.5f	,true);
		AudioManager.instance._Play("stage_BGM3");
	}

	protected override void setObjBaseBg1() {
		setBottomObj("Game/Bg/Bg01", ref this.goBg);
		GC_GameManager.goBgTitle.SetActive(true);
		GC_GameManager.goBgTitle.GetComponent<UISprite>().spriteName = "stage1";
	}

	/// <summary>
	/// Removes any ghost left from Bg02 or Bg03 and turns the ToOsiire sprite and collider back on
	/// before the footer arrows are shown.
	/// </summary>
	protected override void setObjOpteBg1() {
		if (this.goYuurei != null) {
			Destroy(this.goYuurei);
			this.goYuurei = null;
		}
		goBg.transform.FindChild("ToOsiire").gameObject.GetComponent<UISprite>().enabled		= true;
		goBg.transform.FindChild("ToOsiire").gameObject.GetComponent<BoxCollider>().enabled		= true;
		ctrlFooterBtnShow(false);
		GC_GameManager.C_FooterBtn.goParrent.SetActive(true);
		GC_GameManager.C_FooterBtn.goRight.SetActive(true);
		GC_GameManager.C_FooterBtn.goLeft.SetActive(true);
	}

	private void setObjBaseBgOsiire() {
		setBottomObj("Game/Bg/BgOsiire", ref this.goBgOsiire);
	}

	protected override void setObjBaseBg2() {
		setBottomObj("Game/Bg/Bg02", ref this.goBg);
		GC_GameManager.goBgTitle.SetActive(true);
		GC_GameManager.goBgTitle.GetComponent<UISprite>().spriteName = "stage2";
	}

	/// <summary>
	/// Pickups appear only once Bg03 has been seen, and each only while its item is neither held
	/// nor spent: penright for item5, remocon for item6, and denchi for item7 until it has been
	/// combined (bItem6Gousei).
	/// </summary>
	protected override void setObjOpteBg2() {
		if (this.goYuurei != null) {
			Destroy(this.goYuurei);
			this.goYuurei = null;
		}

		if (bFirstShowPlaceBg03) {
			if (!listItem.Contains("item5") && !bUseItem5) {
				this.goBg.transform.FindChild("penright").gameObject.SetActive(true);
			}
			if (!listItem.Contains("item6") && !bUseItem6) {
				this.goBg.transform.FindChild("remocon").gameObject.SetActive(true);

			}
			if (!listItem.Contains("item7") && !bItem6Gousei) {
				this.goBg.transform.FindChild("denchi").gameObject.SetActive(true);
			}
		}

		// The TV is shown on only while bTVStatus is true and the countdown has not been cleared;
		// in that case yuurei2 is created again.
		if (!bTVStatus || bCountDownKaijyo) {
			setTvOnOff(false);
		} else {
			setTvOnOff(true);
			setBottomObj("Game/Bg/yuurei2", ref this.goYuurei);
		}

		GC_GameManager.C_FooterBtn.goParrent.SetActive(true);
		GC_GameManager.C_FooterBtn.goLeft.SetActive(true);
		GC_GameManager.C_FooterBtn.goRight.SetActive(true);
	}

	protected override void setObjBaseBg3() {
		setBottomObj("Game/Bg/Bg03", ref this.goBg);
		GC_GameManager.goBgTitle.SetActive(true);
		GC_GameManager.goBgTitle.GetComponent<UISprite>().spriteName = "stage3";
	}

	/// <summary>
	/// Three outcomes for goYuurei. If Bg03 was already seen, the TV is off and bOnePeaceTvIn is
	/// false, yuurei2 is created. If bOnePeaceTvIn or the TV is on, any ghost is removed.
	/// Otherwise, as on the first visit, the old one is destroyed and a fresh yuurei2 made.
	/// </summary>
	protected override void setObjOpteBg3() {
		if (bFirstShowPlaceBg03 && bOnePeaceTvIn == false && !bTVStatus) {
			setBottomObj("Game/Bg/yuurei2", ref this.goYuurei);
		} else if (bOnePeaceTvIn || bTVStatus) {
			Destroy(this.goYuurei);
			this.goYuurei = null;
		} else {
			//幽霊消す
			Destroy(this.goYuurei);
			this.goYuurei = null;
			setBottomObj("Game/Bg/yuurei2", ref this.goYuurei);
		}

		// siomizu is hidden and given no collider every time this view is built.
		GameObject.Find("siomizu").GetComponent<UISprite>().enabled		= false;
		GameObject.Find("siomizu").GetComponent<BoxCollider>().enabled	= false;

		ctrlFooterBtnShow(false);
		GC_GameManager.C_FooterBtn.goParrent.SetActive(true);
		GC_GameManager.C_FooterBtn.goRight.SetActive(true);
		GC_GameManager.C_FooterBtn.goLeft.SetActive(true);
	}

	protected override void setObjBaseBg5() {
		setBottomObj("Game/Bg/Bg05", ref this.goBg);
		GC_GameManager.goBgTitle.SetActive(true);
		GC_GameManager.goBgTitle.GetComponent<UISprite>().spriteName = "stage5";
	}

	/// <summary>
	/// Bg05 is the end of the line, so only the left arrow is shown; setFooterBtnParamOpt binds
	/// only goLeft for it.
	/// </summary>
	protected override void setObjOpteBg5() {
		GC_GameManager.C_FooterBtn.goParrent.SetActive(true);
		GC_GameManager.C_FooterBtn.goRight.SetActive(false);
		GC_GameManager.C_FooterBtn.goLeft.SetActive(true);
	}

	protected override void setObjBaseBg6() {
		setBottomObj("Game/Bg/Bg06", ref this.goBg);
		GC_GameManager.goBgTitle.SetActive(true);
		GC_GameManager.goBgTitle.GetComponent<UISprite>().spriteName = "stage6";
	}

	protected override void setObjOpteBg6() {
		// kakusiasagao appears only after the countdown is cleared and while bKakusiItem21 is
		// still false.
		if (bCountDownKaijyo && !bKakusiItem21) {
			goBg.transform.FindChild("kakusiasagao").gameObject.SetActive(true);
		}

		GC_GameManager.C_FooterBtn.goParrent.SetActive(true);
		GC_GameManager.C_FooterBtn.goRight.SetActive(true);
		GC_GameManager.C_FooterBtn.goLeft.SetActive(true);
	}

	protected override void setObjBaseBg9() {
		setBottomObj("Game/Bg/Bg09", ref this.goBg);
		GC_GameManager.goBgTitle.SetActive(true);
		GC_GameManager.goBgTitle.GetComponent<UISprite>().spriteName = "stage9";
	}

	protected override void setObjOpteBg9() {
	}

	/// <summary>
	/// Binds the footer arrows to moveView with the target view number as a string. Bg01, Bg02 and
	/// Bg03 form a ring (Bg01 left 2, right 3; Bg02 left 3, right 1; Bg03 left 1, right 2), and
	/// Bg09, Bg06 and Bg05 form a line with one-sided ends. Any other iNowBg changes no binding
	/// here.
	/// </summary>
	protected override void setFooterBtnParamOpt() {
		switch (iNowBg) {
			case (int)EnumBgNumber.Bg01:
				MyLib.MyMethod.setBm(ref GC_GameManager.C_FooterBtn.goLeft,		"moveView",	EnumBtnTarget.SceneManager,	new string[] {"2"},	false);
				MyLib.MyMethod.setBm(ref GC_GameManager.C_FooterBtn.goRight,	"moveView",	EnumBtnTarget.SceneManager,	new string[] {"3"},	false);
				break;
			case (int)EnumBgNumber.Bg02:
				MyLib.MyMethod.setBm(ref GC_GameManager.C_FooterBtn.goLeft,		"moveView",	EnumBtnTarget.SceneManager,	new string[] {"3"},	false);
				MyLib.MyMethod.setBm(ref GC_GameManager.C_FooterBtn.goRight,	"moveView",	EnumBtnTarget.SceneManager,	new string[] {"1"},	false);
				break;
			case (int)EnumBgNumber.Bg03:
				MyLib.MyMethod.setBm(ref GC_GameManager.C_FooterBtn.goLeft,		"moveView",	EnumBtnTarget.SceneManager,	new string[] {"1"},	false);
				MyLib.MyMethod.setBm(ref GC_GameManager.C_FooterBtn.goRight,	"moveView",	EnumBtnTarget.SceneManager,	new string[] {"2"},	false);
				break;
			case (int)EnumBgNumber.Bg05:
				MyLib.MyMethod.setBm(ref GC_GameManager.C_FooterBtn.goLeft,		"moveView",	EnumBtnTarget.SceneManager,	new string[] {"6"},	false);
				break;
			case (int)EnumBgNumber.Bg06:
				MyLib.MyMethod.setBm(ref GC_GameManager.C_FooterBtn.goLeft,		"moveView",	EnumBtnTarget.SceneManager,	new string[] {"9"},	false);
				MyLib.MyMethod.setBm(ref GC_GameManager.C_FooterBtn.goRight,	"moveView",	EnumBtnTarget.SceneManager,	new string[] {"5"},	false);
				break;
			case (int)EnumBgNumber.Bg09:
				MyLib.MyMethod.setBm(ref GC_GameManager.C_FooterBtn.goRight,	"moveView",	EnumBtnTarget.SceneManager,	new string[] {"6"},	false);
				break;
		}
	}

	protected override void setBgCollider(string[] strArrArg) {
		// Dispatches on the tapped object's name in strArrArg[0]; names with no case do nothing.
		switch (strArrArg[0]) {
		case "katen":
			// Ignored while inside BgOsiire. Otherwise it toggles between bg02_1 and bg02_2, so
			// any other sprite name becomes bg02_1.
			if (bOsiireIn) {
				return ;
			}
			AudioManager.instance._Play("curtain");
			if (this.goBg.transform.FindChild("katen").GetComponent<UISprite>().spriteName == "bg02_1") {
				this.goBg.transform.FindChild("katen").GetComponent<UISprite>().spriteName = "bg02_2";
			} else {
				this.goBg.transform.FindChild("katen").GetComponent<UISprite>().spriteName = "bg02_1";
			}
			break;

		case "ToGenkan":
			// Without bOnePeaceTvIn the tap only plays talk 22 and restores the footer. With it,
			// both branches move to view 5, and talk 12 is added only while Bg05 has not been
			// shown yet.
			if (bOnePeaceTvIn) {
				if (bFirstShowPlaceBg05) {
					moveView(new string[]{"5"});
				} else {
					moveView(new string[]{"5"});
					ctrlTalk(12, true);
				}
			} else {
				ctrlTalk(22, true);
				GC_GameManager.C_FooterBtn.goParrent.SetActive(true);
				GC_GameManager.C_FooterBtn.goLeft.SetActive(true);
				GC_GameManager.C_FooterBtn.goRight.SetActive(true);
				GC_GameManager.goBgTitle.SetActive(true);
			}
			break;

		case "kitchen":
			ctrlTalk(27, true);
			GC_GameManager.C_FooterBtn.goParrent.SetActive(true);
			GC_GameManager.C_FooterBtn.goLeft.SetActive(true);
			GC_GameManager.C_FooterBtn.goRight.SetActive(true);
			GC_GameManager.goBgTitle.SetActive(true);
			break;

		case "Out":
			// Leaves BgOsiire. goBg must be rebuilt as Bg01 before FindChild runs on it. Unlike
			// the Out case in setPlayCameraTap, this path leaves the music and goYuurei as they
			// are.
			Destroy(this.goBg);
			this.goBg = null;
			setBottomObj("Game/Bg/Bg01", ref this.goBg);
			goBg.transform.FindChild("ToOsiire").gameObject.GetComponent<UISprite>().enabled		= true;
			goBg.transform.FindChild("ToOsiire").gameObject.GetComponent<BoxCollider>().enabled		= true;

			goBgOsiire.GetComponent<TweenAlpha>().enabled	= true;

			GC_GameManager.C_FooterBtn.goParrent.SetActive(true);
			GC_GameManager.C_FooterBtn.goLeft.SetActive(true);
			GC_GameManager.C_FooterBtn.goRight.SetActive(true);
			GC_GameManager.goBgTitle.SetActive(true);
			GC_GameManager.goBgTitle.GetComponent<UISprite>().spriteName = "stage1";
			// Rebinds the arrows for the current iNowBg, then clears bOsiireIn so katen taps count
			// again.
			setFooterBtnParamOpt();
			bOsiireIn = false;
			break;

		case "ribingu":
			// iNowBg becomes Bg01 in both branches. Before the nozokiana sequence, or once siomizu
			// is used, goBg is rebuilt as Bg01. In between, the tap plays talk 16 with vibration
			// and reveals still_catcLegs and still_hand on the current goBg, the children that
			// setCountDownKaijyo later fades.
			iNowBg = (int)EnumBgNumber.Bg01;
			if (!bScNozokianaFirstAction || bSiomizuUse) {
				Destroy(this.goBg);
				this.goBg = null;
				setBottomObj("Game/Bg/Bg01", ref this.goBg);
				goBg.transform.FindChild("ToOsiire").gameObject.GetComponent<UISprite>().enabled		= true;
				goBg.transform.FindChild("ToOsiire").gameObject.GetComponent<BoxCollider>().enabled		= true;

				GC_GameManager.C_FooterBtn.goParrent.SetActive(true);
				GC_GameManager.C_FooterBtn.goLeft.SetActive(true);
				GC_GameManager.C_FooterBtn.goRight.SetActive(true);
				GC_GameManager.goBgTitle.SetActive(true);
				GC_GameManager.goBgTitle.GetComponent<UISprite>().spriteName = "stage1";
				setFooterBtnParamOpt();
			} else if (bScNozokianaFirstAction && !bSiomizuUse) {
				chkCursor();
				
				ctrlTalk(16, true);
				startVibe();
				GC_GameManager.goGrayScreen.SetActive(true);
				this.goBg.transform.FindChild("still_catcLegs").gameObject.SetActive(true);
				this.goBg.transform.FindChild("still_hand").gameObject.SetActive(true);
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

	private void setOsiireOpen() {
		// While iPhoneTalkState is still 3 the tap only plays talk 26. Otherwise it toggles the
		// layer based on whether the OsiireClose sprite is enabled, with a matching sound; the
		// root BoxCollider is on only in the closed state.
		if (iPhoneTalkState == 3) {
			ctrlTalk(26, true);
			return;
		}

		if (this.goBgOsiire.transform.Find("OsiireClose").GetComponent<UISprite>().enabled) {
			AudioManager.instance._Play("closet_open");
			this.goBgOsiire.transform.Find("OsiireClose").GetComponent<UISprite>().enabled = false;
			this.goBgOsiire.GetComponent<BoxCollider>().enabled = false;
			this.goBgOsiire.transform.Find("OsiireOpen").GetComponent<UISprite>().enabled = true;
			// The first opening while a ghost exists plays talk 11 and sets bOnePeaceTvIn, which
			// ToGenkan and the Bg03 builders read.
			if (goYuurei != null && !bOnePeaceTvIn) {
				ctrlTalk(11, true);
				bOnePeaceTvIn = true;
			}
		} else {
			AudioManager.instance._Play("closet_close");
			this.goBgOsiire.transform.Find("OsiireClose").GetComponent<UISprite>().enabled = true;
			this.goBgOsiire.GetComponent<BoxCollider>().enabled = true;
			this.goBgOsiire.transform.Find("OsiireOpen").GetComponent<UISprite>().enabled = false;
		}

		// Once iPhoneTalkState is past 3, ToOut is shown and all three colliders of the layer are
		// switched off after the toggle above. setItem6UseAction reads ToOut's active state to
		// tell whether the player is still inside.
		if (iPhoneTalkState > 3) {
			goBgOsiire.transform.FindChild("ToOut").gameObject.SetActive(true);
			goBgOsiire.transform.Find("OsiireClose").GetComponent<BoxCollider>().enabled = false;
			goBgOsiire.transform.Find("OsiireOpen").GetComponent<BoxCollider>().enabled = false;
			goBgOsiire.GetComponent<BoxCollider>().enabled = false;
		}
	}

	protected override void closePopUpOpt() {
		// Closing a popup in this stage replays talk 1.
		ctrlTalk(1, true);
	}


	protected override void setItemTalkCommon(string strItemName) {
		// Does nothing while bZmItemSelect is set. Otherwise it hides goTap, shows goZmItemBgBatu
		// and plays the item's description talk; unknown names get only those two UI changes.
		if (GC_GameManager.bZmItemSelect) {
			return;
		}

		GC_GameManager.C_TalkObj.goTap.SetActive(false);
		GC_GameManager.goZmItemBgBatu.SetActive(true);

		switch (strItemName) {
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
			ctrlTalk(28, false);
			break;

		case "item6":
			// item6 plays talk 29 before the battery is combined and talk 33 after.
			if (!bItem6Gousei) {
				ctrlTalk(29, false);
				return ;
			} else {
				ctrlTalk(33, false);
			}
			break;

		case "item7":
			ctrlTalk(30, false);
			break;
		}
	}

	protected override void setItemGousei(string[] strArrArgs) {
		// strItemNameForGousei is the item chosen first and strArrArgs[0] the number of the item
		// tapped second. Once item6 is combined, the tap opens its use popup instead.
		if (bItem6Gousei) {
			setItem6UsePopUp();
			return ;
		}

		if (!GC_GameManager.bItemSelect) {
			return ;
		}

		// A selection with no first item just clears the selection flag.
		if (strItemNameForGousei == null) {
			GC_GameManager.bItemSelect = false;
			return ;
		}

		// The highlight object is found by number, so item7 maps to select7 and the scene must
		// name it that way.
		GameObject.Find("select" + strItemNameForGousei.Replace("item", "")).GetComponent<UISprite>().enabled = false;
		GC_GameManager.bItemSelect = false;

		// Tapping the selected item again only deselects and hides goHeaderOff.
		if (strItemNameForGousei.Replace("item", "") == strArrArgs[0].ToString()) {
			GC_GameManager.goHeaderOff.SetActive(false);
			return ;
		}
		GC_GameManager.goHeaderOff.SetActive(false);

		// remocon_battery plays for any item dropped on item6, but only item7 combines. That plays
		// talk 32, removes item7's icon and list entry, sets bItem6Gousei, clears objects tagged
		// Item and rebuilds the item box.
		switch ("item" + strArrArgs[0].ToString()) {
		case "item6":
			AudioManager.instance._Play("remocon_battery");
			if (strItemNameForGousei == "item7" && bItem6Gousei == false) {
				ctrlTalk(32, true);
				Destroy(GameObject.Find("item7icon(Clone)"));
				GC_GameManager.bZmItemSelect	= false;
				bItem6Gousei = true;
				listItem.Remove("item7");
				MyLib.MyMethod.setDestroyTag("Item");
				setFirstItemBox();
			}
			break;
		}


		strItemNameForGousei = null;
	}


	protected override void setItemFind(string[] strArrArgs) {
		// Only argument "1" is handled. The zoomed item1 view is replaced by ZmItem_item2 under
		// goBottomObj, item1's icon is removed, item3 and item2 are added with 0 and 1, and talk
		// 41 plays.
		if (strArrArgs[0].ToString() == "1") {
			Destroy(GC_ItemManager.goZmItem);
			GC_ItemManager.goZmItem	= MyLib.MyMethod.setInstantiate("Game/ZmItem/ZmItem_item2");
			MyLib.MyMethod.setParrent(ref GC_ItemManager.goZmItem, ref GC_GameManager.goBottomObj);
			Destroy(GameObject.Find("item1icon(Clone)"));
			setItem("item3", 0);
			setItem("item2", 1);
			ctrlTalk(41, false);
		}
	}

	private void setOsiireMiddleTap() {
	}

	protected override void setEndTalkOption(string[] strArrArg) {
		// Runs after a talk ends, keyed by its number as a string, and continues the talk chains.
		// For example, 35 goes on to talk 14; 18 starts the red fade, phone notice and countdown;
		// 37 calls setDownPower and setFixCursor and drops goPenlight; 44 and 31 call
		// setGameOverNonTalk. Numbers with no case do nothing.
		switch (strArrArg[0].ToString()) {
		case "3":
			setPhoneNoticeEffect();
			break;
		case "10":
			GC_GameManager.C_FooterBtn.goParrent.SetActive(true);
			GC_GameManager.C_FooterBtn.goLeft.SetActive(true);
			GC_GameManager.C_FooterBtn.goRight.SetActive(true);
			break;
		case "44":
			setGameOverNonTalk();
			break;
		case "37":
			setDownPower();
			setFixCursor();
			Destroy(goPenlight);
			goPenlight = null;
			break;
		case "34":
			GC_GameManager.C_FooterBtn.goParrent.SetActive(true);
			GC_GameManager.C_FooterBtn.goLeft.SetActive(true);
			GC_GameManager.C_FooterBtn.goRight.SetActive(true);
			break;
		case "36":
			GC_GameManager.C_FooterBtn.goParrent.SetActive(true);
			GC_GameManager.C_FooterBtn.goRight.SetActive(true);
			break;
		case "13":
			GC_GameManager.C_FooterBtn.goParrent.SetActive(true);
			GC_GameManager.C_FooterBtn.goLeft.SetActive(true);
			break;
		case "14":
			GC_GameManager.C_FooterBtn.goParrent.SetActive(true);
			GC_GameManager.C_FooterBtn.goLeft.SetActive(true);
			break;
		case "35":
			ctrlTalk(14, true);
			break;
		case "18":
			GC_GameManager.goGrayScreen.SetActive(true);
			GC_GameManager.goNormalNotActive.SetActive(true);
			setBottomObj("Common/RedFadeInOutShort", ref this.goSceneFadeOut);
			setPhoneNoticeEffect();
			setCountDown();
			break;
		case "15":
			setFixCursor();
			break;
		case "38":
			goKakusiItemPanel.SetActive(true);
			goKakusiItemPanel.transform.FindChild("kakusiItemName").GetComponent<UISprite>().spriteName = "kakushi_line_text2";
			break;
		case "31":
			setGameOverNonTalk();
			break;
		}
	}

	protected IEnumerator yuureiTalkStart(float fTime) {
		// Keeps goAllNotActive active for fTime seconds, then plays talk 7; setMoveSpecialProcess
		// starts it on the first arrival at Bg03.
		GC_GameManager.goAllNotActive.SetActive(true);
		yield return new WaitForSeconds(fTime);

		GC_GameManager.goAllNotActive.SetActive(false);
		ctrlTalk(7, true);
	}

	protected IEnumerator scStartSNS(float fTime) {
		// Turns on goNormalNotActive and the phone notice, then only waits fTime seconds.
		GC_GameManager.goNormalNotActive.SetActive(true);

		setPhoneNoticeEffect();

		yield return new WaitForSeconds(fTime);
	}

	protected override void openPhoneOpt(){
		startPhoneEffect();
	}

	protected override void closeSNSOpt(int iSNSFinishNum) {
		// Chooses what follows closing the SNS by its number. 4 plays talk 4 only the first time;
		// 5 opens the countDownKaijyoBtn popup until siomizu is used; all other cases, later 4s
		// included, just hide goHeaderOff.
		switch (iSNSFinishNum) {
		case 4:
			if (!bFirstSNSFinished) {
				ctrlTalk(4, true);
				bFirstSNSFinished = true;
			} else {
				GC_GameManager.goHeaderOff.SetActive(false);
			}
			break;

		case 5:
			if (!bSiomizuUse) {
				setBottomObj("Game/PopUp/countDownKaijyoBtn", ref this.goItemUseQuestion);
			}
			GC_GameManager.goHeaderOff.SetActive(false);
			break;

		default:
			GC_GameManager.goHeaderOff.SetActive(false);
			break;
		}
	}

	protected override bool setMoveSpecialProcess() {
		// Returns false on every path. On the first time iNowBg is Bg03 it starts yuureiTalkStart
		// after 0.5s and sets bFirstShowPlaceBg03, which makes Bg02 show pickups and Bg03 show
		// yuurei2 afterwards.
		if (this.iNowBg == (int)EnumBgNumber.Bg03 && bFirstShowPlaceBg03 == false) {
			StartCoroutine("yuureiTalkStart", 0.5f);
			bFirstShowPlaceBg03 = true;
			return false;
		}
		return false;
	}

	protected IEnumerator scTVOFFTalk() {
		// After 1 second, plays talk 9 and marks the TV as on.
		yield return new WaitForSeconds(1f);
		ctrlTalk(9, true);
		bTVStatus = true;
	}

	private void TVsuna() {
		GameObject.Find("TVOn").GetComponent<UISprite>().spriteName = string.Empty;
	}

	/// <summary>
	/// Rebuilds the current view's options from the flags, much like the setObjOpteBg* methods,
	/// with differences. Bg02 enables onnnanoko instead of creating yuurei2, Bg03 ignores
	/// bTVStatus, and Bg06 leaves the footer alone. Bg05 and Bg09 have no case.
	/// </summary>
	protected override void setPlace() {
		switch (iNowBg) {
        case (int)EnumBgNumber.Bg01:
			if (this.goYuurei != null) {
				Destroy(this.goYuurei);
				goYuurei = null;
			}
			goBg.transform.FindChild("ToOsiire").gameObject.GetComponent<UISprite>().enabled		= true;
			goBg.transform.FindChild("ToOsiire").gameObject.GetComponent<BoxCollider>().enabled		= true;
			ctrlFooterBtnShow(false);
			GC_GameManager.C_FooterBtn.goParrent.SetActive(true);
			GC_GameManager.C_FooterBtn.goRight.SetActive(true);
			GC_GameManager.C_FooterBtn.goLeft.SetActive(true);
			break;

		case (int)EnumBgNumber.Bg02:
			if (this.goYuurei != null) {
				Destroy(this.goYuurei);
				goYuurei = null;
			}

			if (bFirstShowPlaceBg03) {
				if (!listItem.Contains("item5") && !bUseItem5) {
					this.goBg.transform.FindChild("penright").gameObject.SetActive(true);
				}
				if (!listItem.Contains("item6") && !bUseItem6) {
					this.goBg.transform.FindChild("remocon").gameObject.SetActive(true);
				}
				if (!listItem.Contains("item7") && !bItem6Gousei) {
					this.goBg.transform.FindChild("denchi").gameObject.SetActive(true);
				}
			}

			if (!bTVStatus  || bCountDownKaijyo) {
				setTvOnOff(false);
			} else {
				setTvOnOff(true);
				GameObject.Find("onnnanoko").GetComponent<UISprite>().enabled = true;
			}

			GC_GameManager.C_FooterBtn.goParrent.SetActive(true);
			GC_GameManager.C_FooterBtn.goLeft.SetActive(true);
			GC_GameManager.C_FooterBtn.goRight.SetActive(true);
			break;

		case (int)EnumBgNumber.Bg03:
			if (bFirstShowPlaceBg03 && bOnePeaceTvIn == false) {
				setBottomObj("Game/Bg/yuurei2", ref this.goYuurei);
			} else if (bOnePeaceTvIn == true) {
				Destroy(this.goYuurei);
				goYuurei = null;
			} else {
				//幽霊消す
				Destroy(this.goYuurei);
				goYuurei = null;
				setBottomObj("Game/Bg/yuurei2", ref this.goYuurei);
			}

			GameObject.Find("siomizu").GetComponent<UISprite>().enabled		= false;
			GameObject.Find("siomizu").GetComponent<BoxCollider>().enabled	= false;

			ctrlFooterBtnShow(false);
			GC_GameManager.C_FooterBtn.goParrent.SetActive(true);
			GC_GameManager.C_FooterBtn.goRight.SetActive(true);
			GC_GameManager.C_FooterBtn.goLeft.SetActive(true);
			break;

		case (int)EnumBgNumber.Bg06:
			if (bCountDownKaijyo && !bKakusiItem21) {
				goBg.transform.FindChild("kakusiasagao").gameObject.SetActive(true);
			}
			break;
		}
	}

	protected override void setPlayCameraTap(string[] strArrArgs) {
		// Handles the same tap names as setBgCollider, except katen and ToGenkan, which have no
		// case here.
		switch (strArrArgs[0].ToString()) {
		case "kitchen":
			ctrlTalk(27, true);
			GC_GameManager.C_FooterBtn.goParrent.SetActive(true);
			GC_GameManager.C_FooterBtn.goLeft.SetActive(true);
			GC_GameManager.C_FooterBtn.goRight.SetActive(true);
			GC_GameManager.goBgTitle.SetActive(true);
			break;

		case "Out":
			// This Out also swaps stage_BGM3 for stage_BGM1 and destroys goYuurei before restoring
			// the Bg01 view.
			AudioManager.instance._Stop("stage_BGM3");
			AudioManager.instance._Play("stage_BGM1");

			Destroy(this.goBg);
			this.goBg = null;
			setBottomObj("Game/Bg/Bg01", ref this.goBg);
			Destroy(this.goYuurei);
			this.goYuurei = null;
			goBg.transform.FindChild("ToOsiire").gameObject.GetComponent<UISprite>().enabled		= true;
			goBg.transform.FindChild("ToOsiire").gameObject.GetComponent<BoxCollider>().enabled		= true;

			goBgOsiire.GetComponent<TweenAlpha>().enabled	= true;

			GC_GameManager.C_FooterBtn.goParrent.SetActive(true);
			GC_GameManager.C_FooterBtn.goLeft.SetActive(true);
			GC_GameManager.C_FooterBtn.goRight.SetActive(true);
			GC_GameManager.goBgTitle.SetActive(true);
			GC_GameManager.goBgTitle.GetComponent<UISprite>().spriteName = "stage1";
			setFooterBtnParamOpt();
			bOsiireIn = false;
			break;

		case "ribingu":
			// Here the still scene is chosen by bStartCountDown rather than bSiomizuUse, so the
			// tap goes back to Bg01 once the countdown has started.
			iNowBg = (int)EnumBgNumber.Bg01;
			if (!bScNozokianaFirstAction || bStartCountDown) {
				Destroy(this.goBg);
				this.goBg = null;
				setBottomObj("Game/Bg/Bg01", ref this.goBg);
				goBg.transform.FindChild("ToOsiire").gameObject.GetComponent<UISprite>().enabled		= true;
				goBg.transform.FindChild("ToOsiire").gameObject.GetComponent<BoxCollider>().enabled		= true;

				GC_GameManager.C_FooterBtn.goParrent.SetActive(true);
				GC_GameManager.C_FooterBtn.goLeft.SetActive(true);
				GC_GameManager.C_FooterBtn.goRight.SetActive(true);
				GC_GameManager.goBgTitle.SetActive(true);
				GC_GameManager.goBgTitle.GetComponent<UISprite>().spriteName = "stage1";
				setFooterBtnParamOpt();
			} else if (bScNozokianaFirstAction && !bStartCountDown) {
				chkCursor();
				
				ctrlTalk(16, true);
				startVibe();
				this.goBg.transform.FindChild("still_catcLegs").gameObject.SetActive(true);
				this.goBg.transform.FindChild("still_hand").gameObject.SetActive(true);
				GC_GameManager.goGrayScreen.SetActive(true);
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

	private void tapYuurei() {
		// The first tap sets yuureibody to bg03_2 and the second to bg03_3. The third starts the
		// TweenScale and TweenPosition on goYuurei and resets the counter, so a fourth tap starts
		// again at bg03_2. goYuurei must exist.
		if (iYuureiTapCounter == 0) {
			goYuurei.transform.FindChild("yuureibody").gameObject.GetComponent<UISprite>().spriteName = "bg03_2";
			iYuureiTapCounter += 1;
		} else if (iYuureiTapCounter == 1) {
			goYuurei.transform.FindChild("yuureibody").gameObject.GetComponent<UISprite>().spriteName = "bg03_3";
			iYuureiTapCounter += 1;
		} else if (iYuureiTapCounter == 2) {
			goYuurei.GetComponent<TweenScale>().enabled = true;
			goYuurei.GetComponent<TweenPosition>().enabled = true;
			iYuureiTapCounter = 0;
		}
	}

	protected override void setItem5UsePopUp() {
		// When an item is selected for combining, the tap only cancels that selection; otherwise
		// it opens the Item5UseQuestion popup.
		if (GC_GameManager.bItemSelect) {
			chkOffSelectItemHide();
			GC_GameManager.bItemSelect			= false;
		} else {
			setBottomObj("Game/PopUp/Item5UseQuestion", ref this.goItemUseQuestion);
		}
	}

	protected override void setItem6UsePopUp() {
		// Same pattern with Item6UseQuestion; setItemGousei also calls this once item6 is
		// combined.
		if (GC_GameManager.bItemSelect) {
			chkOffSelectItemHide();
			GC_GameManager.bItemSelect			= false;
		} else {
			setBottomObj("Game/PopUp/Item6UseQuestion", ref this.goItemUseQuestion);
		}
	}

	// ペンライト
	public void setItem5UseAction() {
		// Spends item5. It closes the popup, removes the zoom view and icon, starts scUseItem5,
		// and both drops item5 from listItem and sets bUseItem5, so Bg02 stops showing penright.
		AudioManager.instance._Play("penlight_on");
		Destroy(this.goItemUseQuestion);
		this.goItemUseQuestion		= null;

		destroyZmItem();
		Destroy(GameObject.Find("item5icon(Clone)"));
		StartCoroutine("scUseItem5");
		listItem.Remove("item5");
		bUseItem5 = true;
	}

	// リモコン
	public void setItem6UseAction() {
		// Spends item6 the same way.
		AudioManager.instance._Play("remocon_on");
		Destroy(this.goItemUseQuestion);
		this.goItemUseQuestion		= null;

		destroyZmItem();
		Destroy(GameObject.Find("item6icon(Clone)"));
		listItem.Remove("item6");
		bUseItem6 = true;

		// Inside BgOsiire with ToOut not yet shown, the TV turns on at once: TVSuna and the TVOn
		// sprite are enabled, yuurei2 is created and bTVStatus is set. Anywhere else only talk 31
		// plays, through scUseItem6.
		if (bOsiireIn && this.goBgOsiire.transform.FindChild("ToOut").gameObject.activeSelf == false) {
			GameObject.Find("TVOn").GetComponent<TVSuna>().bTvSuna		= true;
			GameObject.Find("TVOn").GetComponent<TVSuna>().enabled		= true;
			GameObject.Find("TVOn").GetComponent<UISprite>().enabled	= true;
			setBottomObj("Game/Bg/yuurei2", ref this.goYuurei);
			this.bTVStatus				= true;
		} else {
			StartCoroutine("scUseItem6");
		}
	}


	public void closeItem2UsePopUp() {
		// Plays cancel and destroys whatever popup goItemUseQuestion holds.
		AudioManager.instance._Play("cancel");
		Destroy(this.goItemUseQuestion);
		this.goItemUseQuestion		= null;
	}

	public void closeNozokianaPopUp() {
		// Also brings back the footer parent, the left arrow and goStgTitle after setNozokiana's
		// ctrlFooterBtnShow(false).
		AudioManager.instance._Play("cancel");
		Destroy(this.goItemUseQuestion);
		this.goItemUseQuestion		= null;
		GC_GameManager.C_FooterBtn.goParrent.SetActive(true);
		GC_GameManager.C_FooterBtn.goLeft.SetActive(true);
		GC_GameManager.goStgTitle.SetActive(true);
	}

	private IEnumerator scGoodBayYuurei() {
		// After 1 second, removes the ghost, restores the footer and plays talk 17.
		yield return new WaitForSeconds(1f);
		Destroy(this.goYuurei);
		this.goYuurei					= null;
		GC_GameManager.C_FooterBtn.goParrent.SetActive(true);
		GC_GameManager.C_FooterBtn.goLeft.SetActive(true);
		GC_GameManager.C_FooterBtn.goRight.SetActive(true);
		ctrlTalk(17, true);
	}

	public void setGoToOsiire() {
		// Returns to the Bg02 view with BgOsiire, the layout StartStg builds, and switches the
		// music to stage_BGM3.
		AudioManager.instance._Stop("stage_BGM1");
		AudioManager.instance._Play("stage_BGM3");

		// scGoToResult runs up to its first wait right away, so the view below is still rebuilt
		// before the fade.
		if (bSiomizuUse) {
			StartCoroutine("scGoToResult");
		}

		this.bOsiireIn = true;

		ctrlFooterBtnShow(false);
		GC_GameManager.goBgTitle.SetActive(false);
		Destroy(this.goBg);
		this.goBg = null;
		setBottomObj("Game/Bg/Bg02", ref this.goBg);
		setObjBaseBgOsiire();

		// With the TV off or the countdown cleared, TVOn's effect and sprite are switched off.
		// With the TV on, setTvOnOff(true) and yuurei2 are applied only after bOnePeaceTvIn.
		if (!bTVStatus || bCountDownKaijyo) {
			GameObject.Find("TVOn").GetComponent<TVSuna>().bTvSuna		= false;
			GameObject.Find("TVOn").GetComponent<TVSuna>().enabled		= false;
			GameObject.Find("TVOn").GetComponent<UISprite>().enabled	= false;
		} else {
			if (bOnePeaceTvIn) {
				setTvOnOff(true);
				setBottomObj("Game/Bg/yuurei2", ref this.goYuurei);
			}


			if (bCountDownKaijyo) {
				GameObject.Find("TVOn").GetComponent<TVSuna>().bTvSuna		= false;
				GameObject.Find("TVOn").GetComponent<TVSuna>().enabled		= false;
				GameObject.Find("TVOn").GetComponent<UISprite>().enabled	= false;
			}
		}
	}

	private IEnumerator scGoToResult() {
		// Blocks with goAllNotActive, waits 0.5s, shows goFade and waits 1s more.
		GC_GameManager.goAllNotActive.SetActive(true);
		yield return new WaitForSeconds(0.5f);
		GC_GameManager.goFade.SetActive(true);
		yield return new WaitForSeconds(1f);
		// Raises the saved ClearStgNum only upward. With 1 cleared and stage 2 played, 2 is saved;
		// with 3 cleared and stage 2 replayed, 3 stays.
		if(PPManager.instance.iClearStgNum < AppManager.instance.iChallengeStgNum)
		{
			PPManager.instance.setPP( "ClearStgNum", AppManager.instance.iChallengeStgNum );
		}
		// Saves PlayerPrefs after both updates, then sets Result as strLoadScene and moves to the
		// Load scene.
		upDateStringPrefs("StageCreared", 1, 6);
		PlayerPrefs.Save();

		AppManager.instance.strLoadScene	= "Result";
		AppManager.instance.setMoveScene("Load");
	}

	protected override void moveViewEndOption(int iBgNo) {
		// Every view move resets the ghost tap count. The arrows are then set for the line of
		// views: Bg05 left only, Bg06 both, Bg09 right only, matching setFooterBtnParamOpt.
		this.iYuureiTapCounter		= 0;
		switch (iBgNo) {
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

	private IEnumerator scStg2Start(float fTime) {
		// Waits fTime (5 seconds from StartStg) before talk 1.
		yield return new WaitForSeconds(fTime);
		ctrlTalk(1, true);
	}
	// ペンライト終了
	private IEnumerator scUseItem5() {
		// Keeps setAllNotActive on for the two seconds of the sequence and creates the penlight
		// after the first. Talk 37 at the end leads, in setEndTalkOption, to its removal.
		setAllNotActive(true);
		chkCursor();
		yield return new WaitForSeconds(1f);
		setBottomObj("Game/Bg/penlight", ref this.goPenlight);
		yield return new WaitForSeconds(1f);
		setAllNotActive(false);
		ctrlTalk(37, true);
	}

	// リモコン終了
	private IEnumerator scUseItem6() {
		// The short wait moves talk 31 to a later frame, after setItem6UseAction has finished.
		yield return new WaitForSeconds(0.1f);

		ctrlTalk(31, true);
	}

	// 調査確認
	public void  setNozokiana() {
		// Hides the footer and opens nozokianaQuestion in the shared popup slot.
		ctrlFooterBtnShow(false);
		setBottomObj("Game/PopUp/nozokianaQuestion", ref this.goItemUseQuestion);
	}

	// ヌゾキアナZoom
	public void setNozokianaZoom() {
		// On the first call it shows the zoom children over the gray screen, closes the popup and
		// runs scNozokianaAction, which sets bScNozokianaFirstAction when it ends. Every later
		// call runs scJyuuketuEnd, which ends in setGameOverNonTalk.
		if (!bScNozokianaFirstAction) {
			setAllNotActive(true);
			GC_GameManager.goGrayScreen.SetActive(true);
			goBg.transform.FindChild("nozokianaZoom").gameObject.SetActive(true);
			goBg.transform.FindChild("nozokianaZoomFrame").gameObject.SetActive(true);
			Destroy(goItemUseQuestion);
			goItemUseQuestion			= null;

			StartCoroutine("scNozokianaAction");
		} else {
			StartCoroutine("scJyuuketuEnd");
		}
	}

	private IEnumerator scNozokianaAction() {
		AudioManager.instance._Play("button");
		yield return new WaitForSeconds(1f);
		// goYuurei now holds yuureiZm; after 1 more second the zoom is hidden and talk 35 plays,
		// which setEndTalkOption follows with talk 14.
		setBottomObj("Game/Bg/yuureiZm", ref this.goYuurei);

		yield return new WaitForSeconds(1f);
		goBg.transform.FindChild("nozokianaZoom").gameObject.SetActive(false);
		goBg.transform.FindChild("nozokianaZoomFrame").gameObject.SetActive(false);
		ctrlTalk(35, true);
		setAllNotActive(false);
		bScNozokianaFirstAction					= true;
		GC_GameManager.goGrayScreen.SetActive( false );
	}

	public void setSiomizuKaijyo() {
		// Runs at most once. It stops all sounds, plays button and stage_BGM1, then clears the
		// countdown.
		if (bSiomizuUse) {
			return ;
		}
		bSiomizuUse				= true;
		AudioManager.instance._ALLSoundStop();
		AudioManager.instance._Play("button");
		AudioManager.instance._Play("stage_BGM1");
		setCountDownKaijyo();
	}


	public void setCountDownKaijyo() {
		// HeaderOff等が出現しているので、countDownKaijyoBtnをタップしてもイベントが効かなくなったので、ペンライトを使用や、countDownから復活の時に呼び出すのではなく、countDownKaijyoBtnをタップしたときに発生するように変更
		GC_GameManager.goHeaderOff.SetActive(true);
		Destroy(this.goItemUseQuestion);
		this.goItemUseQuestion = null;
		bCountDownKaijyo				= true;

		goBg.transform.FindChild("still_hand").gameObject.GetComponent<TweenAlpha>().enabled				= true;
		goBg.transform.FindChild("still_catcLegs").gameObject.GetComponent<TweenAlpha>().enabled			= true;

		StartCoroutine("scKaijyoTalk");
	}

	private IEnumerator scJyuuketuEnd() {
		// Shows jyuuketueye through three sprite frames, 3s and 0.1s apart, then calls
		// setGameOverNonTalk 1s later.
		Destroy(this.goItemUseQuestion);
		this.goItemUseQuestion = null;
		GC_GameManager.goGrayScreen.SetActive( true );
		goBg.transform.FindChild("jyuuketueye").gameObject.SetActive(true);
		goBg.transform.FindChild("jyuuketueye").gameObject.GetComponent<UISprite>().spriteName = "bgzoom_05_1_3_2";
		yield return new WaitForSeconds(3f);
		goBg.transform.FindChild("jyuuketueye").gameObject.GetComponent<UISprite>().spriteName = "bgzoom_05_1_3_3";
		yield return new WaitForSeconds(0.1f);
		goBg.transform.FindChild("jyuuketueye").gameObject.GetComponent<UISprite>().spriteName = "bgzoom_05_1_3_4";
		yield return new WaitForSeconds(1f);
		setGameOverNonTalk();
	}

	private IEnumerator scKaijyoTalk() {
		// Clears the gray screen after 2 seconds, then plays talk 15, whose end calls
		// setFixCursor.
		yield return new WaitForSeconds(2f);
		GC_GameManager.goGrayScreen.SetActive( false );

		ctrlTalk(15, true);
	}

	protected override void destroyZmItemOpt() {
		// After a zoom view closes, shows kakusiItemPanel once when bKakusiItem21 is set;
		// bkakusiItemShow stops repeats. The end of talk 38 sets the same panel sprite.
		if (bKakusiItem21 && !bkakusiItemShow) {
			setTopObj("Common/kakusiItemPanel", ref this.goKakusiItemPanel);
			this.goKakusiItemPanel.GetComponent<TweenAlpha>().enabled = true;
			this.goKakusiItemPanel.transform.FindChild("kakusiItemName").GetComponent<UISprite>().spriteName = "kakushi_line_text2";
			bkakusiItemShow = true;
		}
	}

}
