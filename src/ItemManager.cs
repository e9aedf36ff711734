using UnityEngine;

/// <summary>
/// アイテムマネージャ: 大きく見せるアイテム (ズームアイテム) を持つ
/// </summary>
public class ItemManager : MonoBehaviour {

    /// <summary>
    /// いま見せているズームアイテム ("ZmItem_itemNN(Clone)")
    /// </summary>
    public GameObject goZmItem;

    private GameManager GC_GameManager;

    void Awake() {
        GC_GameManager = GetComponent<GameManager>();
    }

    /// <summary>
    /// ズームアイテムを背景の上に出す (前のものは消す)
    /// </summary>
    public void setZmItem(string strItemName) {
        Destroy(goZmItem);
        goZmItem = MyLib.MyMethod.setInstantiate("Game/ZmItem/ZmItem_" + strItemName);
        MyLib.MyMethod.setParrent(ref goZmItem, ref GC_GameManager.goBottomObj);
        GC_GameManager.goZmItemBg.SetActive(true);
    }
}
