/*
 * Static helpers shared by the scenes. They wire a BtnMng at run time, instantiate a Resources
 * prefab, parent a child while keeping its local transform, set local position and scale, and
 * destroy everything with a tag. Stage code chains them: instantiate, parent, then set position
 * and scale.
 */
using UnityEngine;

namespace MyLib {

    /// <summary>
    /// ＭｙＭｅｔｈｏｄ: 共通処理
    /// </summary>
    public class MyMethod : MonoBehaviour {

        /// <summary>
        /// ボタン設定
        /// </summary>
        public static void setBm(ref GameObject go, string strFuncName, MyDT.EnumBtnTarget enBtnTarget, string[] strArrArgs, bool bBroadcast = false) {
            // The object must already carry a BtnMng. This overwrites its target and arguments, so
            // the next click sends the new message.
            BtnMng bm = go.GetComponent<BtnMng>();
            bm.strFuncName = strFuncName;
            bm.enBtnTarget = enBtnTarget;
            bm.strArrArgs = strArrArgs;
            bm.bBroadcast = bBroadcast;
        }

        /// <summary>
        /// Resources から生成 (名前は "X(Clone)")
        /// </summary>
        public static GameObject setInstantiate(string strPath) {
            // The clone's name is the prefab name plus "(Clone)", which is the form
            // GameObject.Find calls such as "help(Clone)" look for.
            return (GameObject)Instantiate(Resources.Load(strPath));
        }

        /// <summary>
        /// 親を設定 (ローカル座標はそのまま)
        /// </summary>
        public static void setParrent(ref GameObject goChild, ref GameObject goParrent) {
            // With worldPositionStays false, the child keeps its local position, rotation and
            // scale under the new parent.
            goChild.transform.SetParent(goParrent.transform, false);
        }

        public static void setLocalPosition(ref GameObject go, Vector3 v3Pos) {
            go.transform.localPosition = v3Pos;
        }

        public static void setLocalScale(ref GameObject go, Vector3 v3Scale) {
            go.transform.localScale = v3Scale;
        }

        /// <summary>
        /// タグの付いたオブジェクトを全て破棄
        /// </summary>
        public static void setDestroyTag(string strTag) {
            // Unity destroys objects at the end of the frame, so they can still be found during
            // the rest of the current frame.
            foreach (GameObject go in GameObject.FindGameObjectsWithTag(strTag)) {
                Destroy(go);
            }
        }
    }
}
