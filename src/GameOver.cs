/*
 * Plays the bad-ending sequence. Start clears all sounds, registers this scene's clips and starts
 * the bad-end music. It hides the scene elements and then starts the scSunaBg coroutine, which
 * reveals the hand, the red flash, the noise background, the DEAD END image and finally the header
 * and next button on a fixed schedule. nextScene plays the button sound and runs a 2-second fade.
 * It then stores the target scene on AppManager and moves to the "Load" scene.
 */
using UnityEngine;
using System.Collections;

//ゲームオーバー処理
public class GameOver : MonoBehaviour {
    //TweenScript
    public GameObject goSunaBg = null;

    //Script
    public GameObject goSunaEnd = null;           //砂嵐の動き
    public GameObject goHand = null;              //手の描画
    public GameObject goDeadEnd = null;           //DEAD END画像の描画
    public GameObject goHeader = null;            //ヘッダーの描画
    public GameObject goRedoverray = null;        //レッドオーバーレイ表示
    public GameObject goNextBtn = null;           //次へボタン

    public GameObject goFadeIn = null;            //フェードイン表示

    //SetActive方式
    public GameObject goAllNonActive = null;

    //コンポーネント
    private UISprite uisSunaEnd = null;
    
    //砂嵐終わり終了時間
    [SerializeField] private float fFinishSunaBg = 1.0f;

    //初期化
    void Start() {
        // Both channels are emptied first. Of the three clips registered next, badend plays at
        // once, tvoff plays in scSunaBg and button plays in nextScene.
        AudioManager.instance._Destroy(enumSoundType.BGM, true);
        AudioManager.instance._Destroy(enumSoundType.SE, true);
        AudioManager.instance._SetData("badend", enumSoundType.BGM, false, 1.0f, false);
        AudioManager.instance._SetData("button", enumSoundType.SE, false, 0.5f, false);
        AudioManager.instance._SetData("tvoff", enumSoundType.SE, false, 1.0f, false);
        AudioManager.instance._Play("badend");

        // The sprite is cached here and left disabled (below) until scSunaBg turns the finishing
        // image on.
        uisSunaEnd = goSunaEnd.GetComponent<UISprite>();
        goSunaBg.SetActive(false);
        goDeadEnd.SetActive(false);
        goHeader.SetActive(false);
        goRedoverray.SetActive(false);
        goNextBtn.SetActive(false);

		uisSunaEnd.enabled = false;

        // Started by name so it runs as a string-started coroutine.
        StartCoroutine("scSunaBg");
    }



    //コルーチン
    private IEnumerator scSunaBg() {
        // With the default fFinishSunaBg of 1.0, the timeline is: hand at 0.7s, red flash from
        // 1.4s to 1.5s, noise at 1.6s, finishing sprite at 2.6s, DEAD END and tvoff at 2.7s, noise
        // hidden at 2.8s, header and button at 3.9s.
        yield return new WaitForSeconds(0.7f);
        goHand.SetActive(true);

        yield return new WaitForSeconds(0.7f);
        goRedoverray.SetActive(true);
        yield return new WaitForSeconds(0.1f);
        goRedoverray.SetActive(false);
        yield return new WaitForSeconds(0.1f);

        //砂嵐アニメーション開始
        goSunaBg.SetActive(true);
        yield return new WaitForSeconds(fFinishSunaBg);

        //フィニッシュ画像に切り替え
        uisSunaEnd.enabled = true;
        yield return new WaitForSeconds(0.1f);

        // The sprite swap, the DEAD END image and the tvoff sound all happen in the same frame.
        uisSunaEnd.spriteName = "fadeout2";
        goDeadEnd.SetActive(true);
        AudioManager.instance._Play("tvoff");
        yield return new WaitForSeconds(0.1f);
        goSunaEnd.SetActive(false);
        goSunaBg.SetActive(false);

        yield return new WaitForSeconds(1.1f);

        //ヘッダー表示
        goHeader.SetActive(true);
        
        //次へボタン
        goNextBtn.SetActive(true);
    }

    //手を非表示にする
    public void offHand() {
        goHand.SetActive(false);
    }

    //次へボタンが押されたとき
    public void nextScene(string[] strArry) {
        goAllNonActive.SetActive(true);
        AudioManager.instance._Play("button");
        // Only the first element of strArry is read as the scene name, so an empty array throws
        // here.
        StartCoroutine("scFadeIn", strArry[0]);
    }

    //フェードイン演出
    private IEnumerator scFadeIn(string nextSceneName) {
        goFadeIn.SetActive(true);
        yield return new WaitForSeconds(2.0f);
        // The scene name is stored before setMoveScene("Load") is called, after the 2-second fade
        // has played.
        AppManager.instance.strLoadScene = nextSceneName;
        AppManager.instance.setMoveScene("Load");
    }
}
