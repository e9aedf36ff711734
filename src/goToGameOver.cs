using UnityEngine;

/// <summary>
/// 最後の選択肢選択時にGameOverシーンへ行く
/// </summary>
public class goToGameOver : MonoBehaviour {

    /// <summary>
    /// GameOver Scene に行く
    /// </summary>
    public void goToGameOverFunc() 
    {
        // strLoadScene is set before setMoveScene, which always goes through the Load scene.
        AppManager.instance.strLoadScene = "GameOver";
        AppManager.instance.setMoveScene("Load");
    }
}
