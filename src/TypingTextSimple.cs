/*
 * Reveals strMessageText one character at a time into the full-text label of the story scene's
 * manager, which Start finds on the "SceneManager" object by the loaded scene's name. textshow
 * reschedules itself through Invoke every fIntervalQ seconds, adds one character each time the
 * summed frame time passes fIntervalQ, and writes "@" as a line break. When the message is used
 * up, the fields are reset and the message is cleared, so the next call returns before scheduling
 * another.
 */
using UnityEngine;

public class TypingTextSimple : MonoBehaviour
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

    private AfterStoryManager AfsManager;
    private OpManager OpManager;
	private NormalEndManager NEdManager;
	private TrueEndManager TEdManager;

    private int iScene = 0;

    // Use this for initialization
    void Start()
    {
        // The loaded scene's name picks which manager is looked up; iScene stays 0 when no name
        // matches, and then characters are counted but shown nowhere.
        if (Application.loadedLevelName == "AfterStory")
        {
            AfsManager = GameObject.Find("SceneManager").GetComponent<AfterStoryManager>();

            iScene = 1;
        }
        if (Application.loadedLevelName == "OP")
        {
            OpManager = GameObject.Find("SceneManager").GetComponent<OpManager>();

            iScene = 2;
        }
		if (Application.loadedLevelName == "NormalEnd")
        {
			NEdManager = GameObject.Find("SceneManager").GetComponent<NormalEndManager>();
			
            iScene = 3;
        }
		if (Application.loadedLevelName == "TrueEnd")
        {
			TEdManager = GameObject.Find("SceneManager").GetComponent<TrueEndManager>();
			
            iScene = 4;
        }

    }

    public void textshow()
    {
        if (strMessageText == string.Empty)
        {
            return;
        }

        bAnimeStart = true;

        // Only one frame's delta is added per call, so a character needs several calls spaced
        // fIntervalQ apart.
        fSumTimeQ += Time.deltaTime;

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

                // Only the manager found in Start is non-null, so iScene must match the scene
                // Start saw.
                switch (iScene)
                {
                    case 1:
                        AfsManager.uilAfterStoryFullLabel.text = strViewText;
                        break;
                    case 2:
                        OpManager.uilFullLabel.text = strViewText;                        
                        break;
					case 3:
                        NEdManager.uilFullLabel.text = strViewText;
                        break;
					case 4:
                        TEdManager.uilFullLabel.text = strViewText;
                        break;
                    default:
                        break;
                }

                fSumTimeQ = 0;
                bAnimeStatus = true;
            }
            else
            {
                // Unlike TypingText, no tap collider is touched; clearing the message ends the
                // Invoke chain at the following call.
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

        // Keeps rescheduling until strMessageText is empty.
        Invoke("textshow", this.fIntervalQ);

    }
}
