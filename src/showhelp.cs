/*
 * On the first challenge stage only, instantiates the "Game/help" object through MyMethod under
 * the GameManager's middle object, at local origin and unit scale, and hides the GameManager's
 * mask object.
 */
using UnityEngine;
using MyLib;

public class showhelp : MonoBehaviour {


    private GameObject goHelp;

    private GameManager GC_GameManager;

    public void setShowHelp()
    {
        int iChallengeStgNum = AppManager.instance.iChallengeStgNum;

        if (iChallengeStgNum == 1)
        {
            GC_GameManager = GameObject.Find("SceneManager").GetComponent<GameManager>();

            goHelp = MyMethod.setInstantiate("Game/help");
            MyMethod.setParrent(ref goHelp, ref GC_GameManager.goMiddleObj);
            MyMethod.setLocalPosition(ref goHelp, Vector3.zero);
            MyMethod.setLocalScale(ref goHelp, Vector3.one);

            GC_GameManager.goMask.SetActive(false);

        }
       
        
    }
}
