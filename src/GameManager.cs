/*
 * Holds the Game scene's UI references and shared flags, and on Awake adds the stage component
 * matching AppManager.iChallengeStgNum. StgBase and its stage subclasses read and toggle these
 * references, such as the footer, talk window, masks, layer parents, item box and countdown label.
 * They also share the item-selection flags. Awake clears the previous scene's BGM and SE and
 * registers the common SE before the stage component is added. The stage's own Awake runs during
 * AddComponent, so stage code can already play these sounds. The rest of the class handles the
 * rewarded-video popup: open it once, start a game-zone video if one is ready, and close it.
 */
using UnityEngine;
using System;

/// <summary>
/// ゲームシーンマネージャ: シーンの参照とフラグを持ち、挑戦中のステージ (Stg1～Stg7) を自分に付ける
/// </summary>
public class GameManager : MonoBehaviour {

    /// <summary>
    /// フッター (部屋移動の矢印)
    /// </summary>
    [Serializable]
    public class FooterBtn {
        public GameObject goParrent;
        public GameObject goLeft;
        public GameObject goRight;
    }
    /// <summary>
    /// StgBase hides these while a tap talk is open and restores their earlier active states when
    /// it closes.
    /// </summary>
    public FooterBtn C_FooterBtn;

    /// <summary>
    /// 会話ウィンドウ (goTap:タップで送る goParrent:ウィンドウ goFullLabel:文字)
    /// </summary>
    [Serializable]
    public class TalkObj {
        public GameObject goTap;
        public GameObject goParrent;
        public GameObject goFullLabel;
    }
    /// <summary>
    /// goTap is the button that ctrlTalk rewires to setNextTalk or setEndTalk for each row.
    /// </summary>
    public TalkObj C_TalkObj;

    /// <summary>
    /// TypingText writes into this label, and closing a talk empties it.
    /// </summary>
    public UILabel uilFullLabel;

    // 部屋の名前、ステージの名前
    public GameObject goBgTitle;
    public GameObject goStgTitle;

    // ヘッダーを止める、全部を止める、電話以外を止める
    public GameObject goHeaderOff;
    /// <summary>
    /// Activated to block all input during effects, game over and fades.
    /// </summary>
    public GameObject goAllNotActive;
    public GameObject goNormalNotActive;

    // 会話の下のマスク、グレー画面、退場フェード
    public GameObject goMask;
    public GameObject goGrayScreen;
    public GameObject goFade;

    // 背景・ポップアップ・最前面の親
    public GameObject goBottomObj;
    /// <summary>
    /// setBottomObj and setTopObj place prefabs under goBottomObj and goTopObj, and zoomed items go
    /// under goBottomObj.
    /// </summary>
    public GameObject goMiddleObj;
    public GameObject goTopObj;

    // ズームアイテムの背景と閉じるボタン
    public GameObject goZmItemBg;
    public GameObject goZmItemBgBatu;

    // 電話の「今は使えない」吹き出し
    public GameObject goPTalk;

    // 火の付いたろうそく
    public UIAtlas uiaRousokuFire;

    // アイテム選択中、ズームをアイテム欄から開いた、アイテム欄の選択モード
    public bool bItemSelect;
    /// <summary>
    /// True while the zoomed item was opened from the item box rather than picked up.
    /// </summary>
    public bool bZmItemSelect;
    public bool bItemSelectMode;

    // アイテム欄、電話のお知らせ、カウントダウン表示
    public GameObject goItemBox;
    public GameObject goPhoneNotice;
    /// <summary>
    /// scCountDown writes whole seconds into uilCountDown and hides goCountDown when the countdown
    /// ends.
    /// </summary>
    public GameObject goCountDown;
    public UILabel uilCountDown;

    /// <summary>
    /// 動画広告ポップアップ
    /// </summary>
    private GameObject goUnityAdsPopUp;

    void Awake() {
        // 前のシーンの音を捨て、ステージが鳴らすのに登録しない音を登録する
        AudioManager.instance._Destroy(enumSoundType.BGM, true);
        AudioManager.instance._Destroy(enumSoundType.SE, true);
        AudioManager.instance._SetData("button", enumSoundType.SE, false, 0.5f, false);
        AudioManager.instance._SetData("cancel", enumSoundType.SE, false, 0.7f, false);
        AudioManager.instance._SetData("item", enumSoundType.SE, false, 0.5f, false);
        AudioManager.instance._SetData("curtain", enumSoundType.SE, false, 0.5f, false);
        AudioManager.instance._SetData("closet_open", enumSoundType.SE, false, 0.5f, false);
        AudioManager.instance._SetData("closet_close", enumSoundType.SE, false, 0.5f, false);
        AudioManager.instance._SetData("door_open", enumSoundType.SE, false, 0.5f, false);
        AudioManager.instance._SetData("futon", enumSoundType.SE, false, 0.5f, false);
        AudioManager.instance._SetData("chair", enumSoundType.SE, false, 0.5f, false);
        AudioManager.instance._SetData("photo_fit", enumSoundType.SE, false, 0.5f, false);
        AudioManager.instance._SetData("stair_1", enumSoundType.SE, false, 0.5f, false);
        AudioManager.instance._SetData("stair_2", enumSoundType.SE, false, 0.5f, false);
        AudioManager.instance._SetData("white_shadow", enumSoundType.SE, false, 0.5f, false);
        AudioManager.instance._SetData("encount_1", enumSoundType.SE, false, 0.5f, true);
        AudioManager.instance._SetData("encount_2", enumSoundType.SE, false, 0.5f, true);

        // 挑戦中のステージ
        switch (AppManager.instance.iChallengeStgNum) {
        case 1:
            gameObject.AddComponent<Stg1>();
            break;
        case 2:
            gameObject.AddComponent<Stg2>();
            break;
        case 3:
            gameObject.AddComponent<Stg3>();
            break;
        case 4:
            gameObject.AddComponent<Stg4>();
            break;
        case 5:
            gameObject.AddComponent<Stg5>();
            break;
        case 6:
            gameObject.AddComponent<Stg6>();
            break;
        case 7:
            gameObject.AddComponent<Stg7>();
            break;
        }
    }

    /// <summary>
    /// パワーが足りない時: 動画を見るか聞く
    /// </summary>
    public void openUnityAdsPopUp() {
        // Keeps the popup from opening twice while one is already shown.
        if (goUnityAdsPopUp != null) {
            return;
        }
        AudioManager.instance._Play("button");
        goUnityAdsPopUp = MyLib.MyMethod.setInstantiate("Game/PopUp/UnityAdsPopUp");
        // Placed under the top layer so it draws above the game.
        MyLib.MyMethod.setParrent(ref goUnityAdsPopUp, ref goTopObj);
    }

    /// <summary>
    /// はい: 動画を見る (見終わったら VideoReward がパワーを足す)
    /// </summary>
    public void setUnityAdsYes() {
        AudioManager.instance._Play("button");
        // With no video ready, nothing happens and the popup stays open.
        if (AdsManager.instance.chkShowVideo()) {
            // Zone 1 is "game". VideoReward handles the reward when the video finishes.
            AdsManager.instance.ctrlShowVideo(1);
        }
    }

    public void closeUnityAdsPopUp() {
        AudioManager.instance._Play("cancel");
        Destroy(goUnityAdsPopUp);
        // Cleared so openUnityAdsPopUp can create the popup again.
        goUnityAdsPopUp = null;
    }
}
