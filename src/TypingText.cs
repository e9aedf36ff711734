/*
 * Reveals strMessageText one character at a time into the GameManager label found on the
 * "SceneManager" object, with "@" written as a line break. textshow reschedules itself through
 * Invoke and adds a character only when the summed frame time passes fIntervalQ. When the message
 * runs out, it resets its state and clears the message, so the next call returns and the chain
 * ends.
 */
using UnityEngine;

public class TypingText : MonoBehaviour
{

    private float fSumTimeQ = 0;
    public float fIntervalQ;

    public float fFastSpeedText;
    public float fNormalSpeedText;

    private int iTextQLen = 0;
    public string strMessageText;
    public string strViewText;

    public bool bAnimeStart = false;
    public bool bAnimeStatus = false;
    public bool bAnimeStatusFirstLoad = true;
    public bool bLowSpeed = false;
    public bool bHighSpeed = false;
    public bool bNormalSpeed = false;
    public bool bStgEnd = false;

    private GameManager GC_GameManager;

    // Use this for initialization
    void Start()
    {
        GC_GameManager = GameObject.Find("SceneManager").GetComponent<GameManager>();
    }

    public void textshow()
    {
        if (strMessageText == string.Empty)
        {
            return;
        }

        bAnimeStart = true;

        // Each call adds one frame's Time.deltaTime, not the time since the last call; e.g.
        // fIntervalQ 0.05 with 0.016 s frames needs four calls (0.064 > 0.05), about 0.2 s per
        // character.
        fSumTimeQ += Time.deltaTime;

        // While bHighSpeed is set, the tap collider stays disabled, and only the end-of-message
        // branch enables it again.
        if(bHighSpeed == true)
        {
            GC_GameManager.C_TalkObj.goTap.GetComponent<BoxCollider>().enabled = false;
        }

        if (bAnimeStart == true
            && fSumTimeQ > fIntervalQ)
        {

            if (iTextQLen < strMessageText.Length)
            {
                if (strMessageText.Substring(iTextQLen, 1) == "@")
                {
                    strViewText += "\n";
                }
                else
                {
                    strViewText += strMessageText.Substring(iTextQLen, 1);
                }

                iTextQLen++;

                GC_GameManager.uilFullLabel.text = strViewText;

                fSumTimeQ = 0;
                bAnimeStatus = true;
            }
            else
            {
                GC_GameManager.C_TalkObj.goTap.GetComponent<BoxCollider>().enabled = true;

                strMessageText = string.Empty;
                strViewText = string.Empty;
                iTextQLen = 0;
                bAnimeStatus = false;
                bAnimeStatusFirstLoad = false;
                bLowSpeed = false;
                bHighSpeed = false;
                bNormalSpeed = false;
            }
        }

        Debug.Log("textshow");

        // Each call schedules exactly one more, so each outside call starts a chain of its own.
        Invoke("textshow", this.fIntervalQ);

    }
}
