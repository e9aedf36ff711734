/*
 * Turns an NGUI click into a SendMessage. The target object is resolved from an enum at click
 * time, some targets by name lookup, and the receiver gets the configured function name with the
 * string array. MyMethod.setBm rewrites these fields at run time to rewire a button.
 */
using UnityEngine;
using MyLib;

/// <summary>
/// ボタン: タップでターゲットへ関数名と引数を送る
/// </summary>
public class BtnMng : MonoBehaviour {

    public string strFuncName;
    /// <summary>
    /// The default target is the scene's object named SceneManager.
    /// </summary>
    public MyDT.EnumBtnTarget enBtnTarget = MyDT.EnumBtnTarget.SceneManager;
    public string[] strArrArgs;
    /// <summary>
    /// ターゲットが Other の時のオブジェクト
    /// </summary>
    public GameObject goOther;
    /// <summary>
    /// ブロードキャスト制御
    /// </summary>
    public bool bBroadcast;

    /// <summary>
    /// NGUI のクリック
    /// </summary>
    void OnClick() {
        GameObject goTarget = null;
        switch (enBtnTarget) {
        case MyDT.EnumBtnTarget.AppManager:
            goTarget = AppManager.instance.gameObject;
            break;
        case MyDT.EnumBtnTarget.SceneManager:
            // Name lookups happen on every click, so the object has to exist in the current scene
            // under exactly that name.
            goTarget = GameObject.Find("SceneManager");
            break;
        case MyDT.EnumBtnTarget.SocialManager:
            goTarget = GameObject.Find("SocialManager");
            break;
        case MyDT.EnumBtnTarget.Other:
            goTarget = goOther;
            break;
        case MyDT.EnumBtnTarget.Self:
            goTarget = gameObject;
            break;
        case MyDT.EnumBtnTarget.Parrent:
            // Parrent needs this object to have a parent transform.
            goTarget = transform.parent.gameObject;
            break;
        case MyDT.EnumBtnTarget.BgScript:
            goTarget = GameObject.Find("BgScript");
            break;
        }
        // The whole strArrArgs array goes as a single argument, so receivers take a string[]
        // parameter.
        goTarget.SendMessage(strFuncName, strArrArgs);
    }
}
