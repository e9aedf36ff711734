/*
 * Drives a four-character profile screen. Tapping a character button calls charBtnAct, which turns
 * the current character away. After 0.5 s it hides that character and brings in the chosen one
 * with its background and name panel. After a further 0.3 s it plays the shadow and re-reads the
 * new character's part objects. Most fields come in sets of four, matched to character numbers 1
 * to 4, and iNowChar holds the one on screen. goAllNonActive is switched on when a change starts
 * and off when screenShadow ends. Separately, charPartsChange cycles the head, body and leg
 * sprites of the shown character.
 */
using UnityEngine;
using System.Collections;
using System.Linq;

public class ProfileManager : MonoBehaviour
{

    [SerializeField]
    private GameObject goAllNonActive = null;

    [SerializeField]
    private GameObject goCharBtn01 = null;
    [SerializeField]
    private GameObject goCharBtn02 = null;
    [SerializeField]
    private GameObject goCharBtn03 = null;
    [SerializeField]
    private GameObject goCharBtn04 = null;

    /// <summary>
    /// Cached in Awake from the four buttons; suffix 01 to 04 matches the character number.
    /// </summary>
    private TweenScale twsCharBtn01 = null;
    private TweenScale twsCharBtn02 = null;
    private TweenScale twsCharBtn03 = null;
    private TweenScale twsCharBtn04 = null;

    private UISprite uisCharBtn01 = null;
    private UISprite uisCharBtn02 = null;
    private UISprite uisCharBtn03 = null;
    private UISprite uisCharBtn04 = null;

    private BoxCollider bcCharBtn01 = null;
    private BoxCollider bcCharBtn02 = null;
    private BoxCollider bcCharBtn03 = null;
    private BoxCollider bcCharBtn04 = null;

    /// <summary>
    /// Character on screen, 1 to 4. It starts at 1 to match goChar01, whose shadow Start turns on.
    /// charBtnAct changes it only after it has used the old value.
    /// </summary>
    private int iNowChar = 1;

    [SerializeField]
    private GameObject goChar01 = null;
    [SerializeField]
    private GameObject goChar02 = null;
    [SerializeField]
    private GameObject goChar03 = null;
    [SerializeField]
    private GameObject goChar04 = null;

    private TweenRotation twrChar01 = null;
    private TweenRotation twrChar02 = null;
    private TweenRotation twrChar03 = null;
    private TweenRotation twrChar04 = null;

    private GameObject goCharShadow01 = null;
    private GameObject goCharShadow02 = null;
    private GameObject goCharShadow03 = null;
    private GameObject goCharShadow04 = null;

    /// <summary>
    /// Used only by scBtnTween, which waits 1.5 times this (0.9 s) before fixing the button's final
    /// scale.
    /// </summary>
    private float fTweenTime = 0.6f;

    //画像配列
    private GameObject[] goCharParts = new GameObject[4];

    //可変画像番号
    private int iHeadNo = 1;
    /// <summary>
    /// Part counters. charPartsChange cycles the head through 1 to 3 and the body and foot through
    /// 1 to 2; bodyNoInit sets all three back to 1.
    /// </summary>
    private int iBodyNo = 1;
    private int iFootNo = 1;

    /// <summary>
    /// charBgChange indexes entries 0 to 3, so this needs at least four entries.
    /// </summary>
    [SerializeField]
    private GameObject[] goCharBGs = null;

    /// <summary>
    /// Indexed by character number minus one. Awake and charaNameProfChange read the first four
    /// entries, and each needs a "serif" child and a TweenPosition.
    /// </summary>
    [SerializeField]
    private GameObject[] goCharNameProfs = null;
    [SerializeField]
    private TweenAlpha[] twaSerif = null;
    /// <summary>
    /// The "serif" child of the current character's profile; charaNameProfChange repoints it and
    /// charaSerifScreen shows it.
    /// </summary>
    private GameObject goSerif = null;
    private TweenPosition[] twpCharProfs = new TweenPosition[4];

    /// <summary>
    /// FindChild("Shadow") and FindChild("serif") return null when the child is missing, and the
    /// .gameObject that follows then throws.
    /// </summary>
    void Awake()
    {
        twsCharBtn01 = goCharBtn01.GetComponent<TweenScale>();
        twsCharBtn02 = goCharBtn02.GetComponent<TweenScale>();
        twsCharBtn03 = goCharBtn03.GetComponent<TweenScale>();
        twsCharBtn04 = goCharBtn04.GetComponent<TweenScale>();

        uisCharBtn01 = goCharBtn01.GetComponent<UISprite>();
        uisCharBtn02 = goCharBtn02.GetComponent<UISprite>();
        uisCharBtn03 = goCharBtn03.GetComponent<UISprite>();
        uisCharBtn04 = goCharBtn04.GetComponent<UISprite>();

        bcCharBtn01 = goCharBtn01.GetComponent<BoxCollider>();
        bcCharBtn02 = goCharBtn02.GetComponent<BoxCollider>();
        bcCharBtn03 = goCharBtn03.GetComponent<BoxCollider>();
        bcCharBtn04 = goCharBtn04.GetComponent<BoxCollider>();

        twrChar01 = goChar01.GetComponent<TweenRotation>();
        twrChar02 = goChar02.GetComponent<TweenRotation>();
        twrChar03 = goChar03.GetComponent<TweenRotation>();
        twrChar04 = goChar04.GetComponent<TweenRotation>();

        goCharShadow01 = goChar01.transform.FindChild("Shadow").gameObject;
        goCharShadow02 = goChar02.transform.FindChild("Shadow").gameObject;
        goCharShadow03 = goChar03.transform.FindChild("Shadow").gameObject;
        goCharShadow04 = goChar04.transform.FindChild("Shadow").gameObject;

        for (int i = 0; i < 4; i++)
        {
            twpCharProfs[i] = goCharNameProfs[i].GetComponent<TweenPosition>();
        }

        goSerif = goCharNameProfs[0].transform.FindChild("serif").gameObject;
        // Includes inactive descendants. charPartsChange and bodyPartsInit write entries 0, 1 and
        // 2 as head, body and leg, so those must be the first three descendants in hierarchy
        // order.
        goCharParts = GetChildren(goChar01, true);

        bodyNoInit();
    }

    void Start()
    {
        AudioManager.instance._Destroy(enumSoundType.SE, true);
        AudioManager.instance._Destroy(enumSoundType.BGM, true);

        AudioManager.instance._SetData("button", enumSoundType.SE, false, 0.5f, false);
        AudioManager.instance._SetData("change", enumSoundType.SE, false, 1.0f, false);
        AudioManager.instance._SetData("chara_select", enumSoundType.SE, false, 1.0f, false);

        // Only character 1 has its shadow shown at start, matching iNowChar = 1.
        goCharShadow01.SetActive(true);
    }

    //画像のボタン
    private void setCharBtn(int iNowCharNo)
    {
        //ボタンのコライダー切る
        bcCharBtn01.enabled = false;
        // All four colliders go off here. scBtnTween turns back on only the three that were not
        // chosen, after the pulse. So no button can be pressed during the 0.9 s pulse, and the
        // chosen one stays unpressable afterwards.
        bcCharBtn02.enabled = false;
        bcCharBtn03.enabled = false;
        bcCharBtn04.enabled = false;

        //徐々に大きくしてもとに戻す
        StartCoroutine("scBtnTween", iNowCharNo);

        //それ以外のボタンを小さくする
        switch (iNowCharNo)
        {

            // The other three drop back to scale 1 while the chosen one pulses and ends at 1.15.
            case 1:
                goCharBtn02.transform.localScale = new Vector3(1,1,1);
                goCharBtn03.transform.localScale = new Vector3(1,1,1);
                goCharBtn04.transform.localScale = new Vector3(1,1,1);
                break;
            case 2:
                goCharBtn01.transform.localScale = new Vector3(1,1,1);
                goCharBtn03.transform.localScale = new Vector3(1,1,1);
                goCharBtn04.transform.localScale = new Vector3(1,1,1);
                break;
            case 3:
                goCharBtn01.transform.localScale = new Vector3(1,1,1);
                goCharBtn02.transform.localScale = new Vector3(1,1,1);
                goCharBtn04.transform.localScale = new Vector3(1,1,1);
                break;
            case 4:
                goCharBtn01.transform.localScale = new Vector3(1,1,1);
                goCharBtn02.transform.localScale = new Vector3(1,1,1);
                goCharBtn03.transform.localScale = new Vector3(1,1,1);
                break;
            default:
                break;
        }

    }

    //ボタン拡大→戻る
    private IEnumerator scBtnTween(int iBtnNo)
    {
        // The chosen button gets full white and the others grey (100,100,100). Its scale tween
        // replays from the start and is stopped after the wait.
        switch (iBtnNo)
        {
            case 1:
                uisCharBtn01.color = new Color32(255, 255, 255, 255);
                uisCharBtn02.color = new Color32(100, 100, 100, 255);
                uisCharBtn03.color = new Color32(100, 100, 100, 255);
                uisCharBtn04.color = new Color32(100, 100, 100, 255);

                twsCharBtn01.ResetToBeginning();
                twsCharBtn01.enabled = true;

                yield return new WaitForSeconds(fTweenTime * 1.5f);

                twsCharBtn01.enabled = false;
                // Sets the final scale explicitly after disabling the tween, so the result does
                // not depend on where the tween stopped.
                goCharBtn01.transform.localScale = new Vector3(1.15f, 1.15f, 1.0f);

                bcCharBtn02.enabled = true;
                bcCharBtn03.enabled = true;
                bcCharBtn04.enabled = true;
                break;
            case 2:
                uisCharBtn01.color = new Color32(100, 100, 100, 255);
                uisCharBtn02.color = new Color32(255, 255, 255, 255);
                uisCharBtn03.color = new Color32(100, 100, 100, 255);
                uisCharBtn04.color = new Color32(100, 100, 100, 255);

                twsCharBtn02.ResetToBeginning();
                twsCharBtn02.enabled = true;

                yield return new WaitForSeconds(fTweenTime * 1.5f);

                twsCharBtn02.enabled = false;
                goCharBtn02.transform.localScale = new Vector3(1.15f, 1.15f, 1.0f);

                bcCharBtn01.enabled = true;
                bcCharBtn03.enabled = true;
                bcCharBtn04.enabled = true;
                break;
            case 3:
                uisCharBtn01.color = new Color32(100, 100, 100, 255);
                uisCharBtn02.color = new Color32(100, 100, 100, 255);
                uisCharBtn03.color = new Color32(255, 255, 255, 255);
                uisCharBtn04.color = new Color32(100, 100, 100, 255);

                twsCharBtn03.ResetToBeginning();
                twsCharBtn03.enabled = true;

                yield return new WaitForSeconds(fTweenTime * 1.5f);

                twsCharBtn03.enabled = false;
                goCharBtn03.transform.localScale = new Vector3(1.15f, 1.15f, 1.0f);

                bcCharBtn01.enabled = true;
                bcCharBtn02.enabled = true;
                bcCharBtn04.enabled = true;
                break;
            case 4:
                uisCharBtn01.color = new Color32(100, 100, 100, 255);
                uisCharBtn02.color = new Color32(100, 100, 100, 255);
                uisCharBtn03.color = new Color32(100, 100, 100, 255);
                uisCharBtn04.color = new Color32(255, 255, 255, 255);

                twsCharBtn04.ResetToBeginning();
                twsCharBtn04.enabled = true;

                yield return new WaitForSeconds(fTweenTime * 1.5f);

                twsCharBtn04.enabled = false;
                goCharBtn04.transform.localScale = new Vector3(1.15f, 1.15f, 1.0f);

                bcCharBtn01.enabled = true;
                bcCharBtn02.enabled = true;
                bcCharBtn03.enabled = true;
                break;
        }
    }

    public void setRotateChar()
    {
    }

    //ボタンを押したら
    public void charBtnAct(string[] starAry)
    {

        // The first string is the button number; int.Parse throws if it is not a number.
        // bodyNoInit runs before the same-button check, so it also runs when the button tapped is
        // already shown.
        AudioManager.instance._Play("chara_select");

        ////押されたボタン判定
        int iBtnNo = int.Parse(starAry[0]);

        //ボディーナンバーの初期化
        bodyNoInit();
        // Needed because at scene start button 1's collider is still on while character 1 is
        // already shown.
        if (iBtnNo == iNowChar)
        {
            return;
        }

        ////キャラ回転
        //이 컴포넌트의 from, to를 바꾼다
        //이 컴포넌트의 TweenRotation을 리셋하고 재생한다
        //selected:다른 입력 받지 않게 
        goAllNonActive.SetActive(true);
        // The incoming character is set to turn from 90 to 0 degrees but is not enabled yet.
        // scNextCharaAct enables it 0.5 s later.
        switch (iBtnNo)
        {
            case 1:
                twrChar01.from = new Vector3(0, 90, 0);
                twrChar01.to = new Vector3(0, 0, 0);
                twrChar01.delay = 0;
                twrChar01.ResetToBeginning();
                break;
            case 2:
                twrChar02.from = new Vector3(0, 90, 0);
                twrChar02.to = new Vector3(0, 0, 0);
                twrChar02.delay = 0;
                twrChar02.ResetToBeginning();
                break;
            case 3:
                twrChar03.from = new Vector3(0, 90, 0);
                twrChar03.to = new Vector3(0, 0, 0);
                twrChar03.delay = 0;
                twrChar03.ResetToBeginning();
                break;
            case 4:
                twrChar04.from = new Vector3(0, 90, 0);
                twrChar04.to = new Vector3(0, 0, 0);
                twrChar04.delay = 0;
                twrChar04.ResetToBeginning();
                break;
            default:
                break;
        }
        // The outgoing character starts turning from 0 to 90 degrees at once. Timeline: at 0 s the
        // old character turns away, at 0.5 s it is hidden and the new one turns in, and at 0.8 s
        // screenShadow runs.
        nowCharRotate(iNowChar);

        //有名キャラがいて表示されてあるキャラを消す→現在のキャラを消す
        //self:キャラ
        StartCoroutine("scNowCharaNotAct", iNowChar);

        //消えた後選択したキャラを表示する
        StartCoroutine("scNextCharaAct", iBtnNo);

        //パーツを表示
        bodyPartsInit();

        // bodyPartsInit above still sees the old iNowChar and old goCharParts, so it resets the
        // departing character's parts to set 1. Updating iNowChar only now keeps the sprite names
        // matched to the parts they are written to.
        iNowChar = iBtnNo;

        setCharBtn(iBtnNo);
    }

    /// <summary>
    /// Waits 0.5 s, the same delay as scNextCharaAct, then hides the departing character and its
    /// shadow.
    /// </summary>
    private IEnumerator scNowCharaNotAct(int NowChar)
    {
        yield return new WaitForSeconds(0.5f);
        switch (NowChar)
        {
            case 1:
                goCharShadow01.SetActive(false);
                goChar01.SetActive(false);
                break;
            case 2:
                goCharShadow02.SetActive(false);
                goChar02.SetActive(false);
                break;
            case 3:
                goCharShadow03.SetActive(false);
                goChar03.SetActive(false);
                break;
            case 4:
                goCharShadow04.SetActive(false);
                goChar04.SetActive(false);
                break;
        }
    }

    /// <summary>
    /// After 0.5 s it switches the name panel and background, shows the chosen character and
    /// enables the rotation that charBtnAct prepared.
    /// </summary>
    private IEnumerator scNextCharaAct(int NextChar)
    {
        yield return new WaitForSeconds(0.5f);

        //キャラと名前のproftableを切り替えて動かす
        charaNameProfChange(NextChar);

        //背景の切り替え
        charBgChange(NextChar);

        switch (NextChar)
        {
            case 1:
                goChar01.SetActive(true);
                twrChar01.enabled = true;
                break;
            case 2:
                goChar02.SetActive(true);
                twrChar02.enabled = true;
                break;
            case 3:
                goChar03.SetActive(true);
                twrChar03.enabled = true;
                break;
            case 4:
                goChar04.SetActive(true);
                twrChar04.enabled = true;
                break;
            default:
                break;
        }

        StartCoroutine("screenShadow", NextChar);

    }

    //クリック回転
    private void nowCharRotate(int iCharNo)
    {
        // Activates the object before restarting the tween so the turn-away is visible, for
        // example when the character was hidden.
        switch (iCharNo)
        {
            case 1:
                twrChar01.from = new Vector3(0, 0, 0);
                twrChar01.to = new Vector3(0, 90, 0);
                goChar01.SetActive(true);
                twrChar01.ResetToBeginning();
                twrChar01.enabled = true;
                break;
            case 2:
                twrChar02.from = new Vector3(0, 0, 0);
                twrChar02.to = new Vector3(0, 90, 0);
                goChar02.SetActive(true);
                twrChar02.ResetToBeginning();
                twrChar02.enabled = true;
                break;
            case 3:
                twrChar03.from = new Vector3(0, 0, 0);
                twrChar03.to = new Vector3(0, 90, 0);
                goChar03.SetActive(true);
                twrChar03.ResetToBeginning();
                twrChar03.enabled = true;
                break;
            case 4:
                twrChar04.from = new Vector3(0, 0, 0);
                twrChar04.to = new Vector3(0, 90, 0);
                goChar04.SetActive(true);
                twrChar04.ResetToBeginning();
                twrChar04.enabled = true;
                break;
            default:
                break;
        }
    }

    private IEnumerator screenShadow(int nowChar)
    {
        yield return new WaitForSeconds(0.3f);

        //お約束
        goCharParts = new GameObject[4]; 

        // goCharParts is cleared to four nulls just above. A number outside 1 to 4 leaves it that
        // way, and GetChildren is called with false, so only active descendants are picked up.
        switch (nowChar)
        {
            case 1:
                //TweenPos
                goCharShadow01.GetComponent<TweenPosition>().ResetToBeginning();
                goCharShadow01.SetActive(true);
                goCharShadow01.GetComponent<TweenPosition>().enabled = true;
                //画像の取り直し
                goCharParts = GetChildren(goChar01, false);
                break;
            case 2:
                goCharShadow02.GetComponent<TweenPosition>().ResetToBeginning();
                goCharShadow02.SetActive(true);
                goCharShadow02.GetComponent<TweenPosition>().enabled = true;
                goCharParts = GetChildren(goChar02, false);
                break;
            case 3:
                goCharShadow03.GetComponent<TweenPosition>().ResetToBeginning();
                goCharShadow03.SetActive(true);
                goCharShadow03.GetComponent<TweenPosition>().enabled = true;
                goCharParts = GetChildren(goChar03, false);
                break;
            case 4:
                goCharShadow04.GetComponent<TweenPosition>().ResetToBeginning();
                goCharShadow04.SetActive(true);
                goCharShadow04.GetComponent<TweenPosition>().enabled = true;
                goCharParts = GetChildren(goChar04, false);
                break;
        }

        // Ends the change begun in charBtnAct, about 0.8 s after the tap.
        goAllNonActive.SetActive(false);
    }

    /// <summary>
    /// Only the profile whose index plus one equals nowCharNo is shown. The other three are hidden
    /// along with their "serif" children.
    /// </summary>
    private void charaNameProfChange(int nowCharNo)
    {
        for (int i = 0; i < 4; i++)
        {
            if (i+1 == nowCharNo)
            {
                twpCharProfs[i].ResetToBeginning();
                twpCharProfs[i].enabled = true;
                goCharNameProfs[i].SetActive(true);
                twaSerif[i].ResetToBeginning();
                twaSerif[i].enabled = true;
                // Starts the serif sprite fully transparent, with its alpha tween restarted from
                // the beginning.
                twaSerif[i].gameObject.GetComponent<UISprite>().color = new Color32(255,255,255,0);
                // goSerif is repointed but not activated here; charaSerifScreen shows it later.
                goSerif = goCharNameProfs[i].transform.FindChild("serif").gameObject;
            }
            else
            {
                goCharNameProfs[i].SetActive(false);
                goCharNameProfs[i].transform.FindChild("serif").gameObject.SetActive(false);
            }
        }
    }
    /// <summary>
    /// セリフ出てくるぞ
    /// </summary>
    public void charaSerifScreen()
    {
        // Shows the serif of whichever profile charaNameProfChange last selected. Before any
        // change, that is the first profile's serif from Awake.
        goSerif.SetActive(true);
    }


    /// <summary>
    /// Plays the change sound even when the part name matches no case.
    /// </summary>
    private void charPartsChange(string[] sPartsName)
    {
        AudioManager.instance._Play("change");

        switch (sPartsName[0])
        {
            case "Head":
                if (iHeadNo < 3)
                {
                    iHeadNo++;
                }
                else
                {
                    iHeadNo = 1;
                }
                // Example: character 2 at head 3 wraps to 1 and shows "Garally_plofile_2head_1".
                goCharParts[0].GetComponent<UISprite>().spriteName = "Garally_plofile_" + iNowChar + "head_" + iHeadNo;
                break;
            case "Body":
                if (iBodyNo < 2)
                {
                    iBodyNo++;
                }
                else
                {
                    iBodyNo = 1;
                }
                goCharParts[1].GetComponent<UISprite>().spriteName = "Garally_plofile_" + iNowChar + "body_" + iBodyNo;
                break;
            case "Foot":
                if (iFootNo < 2)
                {
                    iFootNo++;
                }
                else
                {
                    iFootNo = 1;
                }
                // The foot counter builds a "leg_" sprite name, the same form bodyPartsInit uses.
                goCharParts[2].GetComponent<UISprite>().spriteName = "Garally_plofile_" + iNowChar + "leg_" + iFootNo;
                break;
            default:
                break;
        }
    }

    //タグ作るの面倒くさいからここでやるぞ
    private void charBgChange(int iCharNo)
    {
        // Hides all four backgrounds, then shows only the one at iCharNo - 1. A number outside 1
        // to 4 throws after all four are already hidden.
        for (int i = 0; i <= 3; i++)
        {
            goCharBGs[i].SetActive(false);
        }

        goCharBGs[iCharNo-1].SetActive(true);
    }
    
    /// <summary>
    /// Resets all three counters to the first sprite set.
    /// </summary>
    private void bodyNoInit() 
    {
        iHeadNo = 1;
        iFootNo = 1;
        iBodyNo = 1;
    }

    /// <summary>
    /// Uses the current iNowChar and goCharParts, so call it before either is switched to another
    /// character.
    /// </summary>
    private void bodyPartsInit()
    {
        goCharParts[0].GetComponent<UISprite>().spriteName = "Garally_plofile_" + iNowChar + "head_" + iHeadNo;
        goCharParts[1].GetComponent<UISprite>().spriteName = "Garally_plofile_" + iNowChar + "body_" + iBodyNo;
        goCharParts[2].GetComponent<UISprite>().spriteName = "Garally_plofile_" + iNowChar + "leg_" + iFootNo;
    }

    /// <summary>
    /// Returns every descendant, not only direct children, leaving out the object itself.
    /// includeInactive decides whether inactive descendants are included.
    /// </summary>
    public static GameObject[] GetChildren(GameObject self, bool includeInactive = false)
    {
        return self.GetComponentsInChildren<Transform>(includeInactive)
            .Where(c => c != self.transform)
            .Select(c => c.gameObject)
            .ToArray();
    }

    /// <summary>
    /// Sets the target scene on AppManager before moving to "Load".
    /// </summary>
    public void goToGallary()
    {
        AudioManager.instance._Play("button");

        AppManager.instance.strLoadScene = "Gallary";
        AppManager.instance.setMoveScene("Load");
    }
}
