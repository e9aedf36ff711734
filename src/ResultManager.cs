/*
 * Drives the result screen after a stage clear. Start stops any leftover BGM and SE, registers and
 * plays the clear sound, switches the ads, and raises the goAllNonActive blocker so touches are
 * ignored until touchAvailable lowers it. nextScene raises the blocker again, advances the
 * challenge stage number and starts scFadeIn. After two seconds, scFadeIn stores the target scene
 * name and routes through the Load scene.
 */
using UnityEngine;
using System.Collections;

public class ResultManager : MonoBehaviour {
	#region SerializeField
	[SerializeField] private GameObject goAllNonActive;
	[SerializeField] private GameObject goWhiteFadeInOut;
	[SerializeField] private GameObject goFadeIn;
	#endregion

	#region 変数
	// 次へボタン取得
	public BtnMng bNextBtnBtm;
	// 次へボタンさわったかどうか
	public bool bNextBtnUsed;
	#endregion

	private void Awake () {}

	#region Start
	// Use this for initialization
	void Start () {
		// BGM、SEを消す
		AudioManager.instance._Destroy(enumSoundType.BGM, true);
		AudioManager.instance._Destroy(enumSoundType.SE, true);

		// ステージクリアSE
		AudioManager.instance._SetData("stage_clear", enumSoundType.SE, false, 0.7f, false);
		AudioManager.instance._SetData("button", enumSoundType.SE, false, 0.5f, false);
		AudioManager.instance._Play("stage_clear");
		AdsManager.instance.ctrlShowInters(true, 9999);
		AdsManager.instance.ctrlShowBanner(1, false);
		AdsManager.instance.ctrlShowBanner(2, true);

		goAllNonActive.SetActive(true);
	}
	#endregion

	#region touchAvailable
	public void touchAvailable(){
		goAllNonActive.SetActive(false);
	}
	#endregion
	
	#region nextScene
	public void nextScene(string[] strArry) {
		// bNextBtnUsed is set at the end and never cleared here, so only the first press leads to
		// a scene change.
		if(bNextBtnUsed){ return;}
		goAllNonActive.SetActive(true);
		AudioManager.instance._Play("button");
		// The increment runs before the fade, so the Load scene sees the next stage as the
		// challenge; for example, stage 1 becomes 2.
		AppManager.instance.iChallengeStgNum++;
		// Only strArry[0] is read; it becomes scFadeIn's nextSceneName argument.
		StartCoroutine("scFadeIn", strArry[0]);
		bNextBtnUsed = true;
	}

	private void whiteFadeInOut(){
		goAllNonActive.SetActive(true);
		goWhiteFadeInOut.GetComponent<TweenAlpha>().ResetToBeginning();
		goWhiteFadeInOut.GetComponent<TweenAlpha>().enabled = true;
		StartCoroutine("scWhiteFadeInOut");
	}
	
	#endregion
	
	#region Corutine
	private IEnumerator scWhiteFadeInOut(){
		goWhiteFadeInOut.SetActive(true);
		yield return new WaitForSeconds(1.5f);
		goAllNonActive.SetActive(false);
	}
	
	private IEnumerator scFadeIn(string nextSceneName){
		goFadeIn.SetActive(true);
		yield return new WaitForSeconds(2);
		AppManager.instance.strLoadScene = nextSceneName;
		AppManager.instance.setMoveScene("Load");
	}
	#endregion
}
