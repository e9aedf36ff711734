using UnityEngine;
using System;

/// <summary>
/// マイディフォルト
/// </summary>

namespace MyLib {
    /// <summary>
    /// ＭｙＤＴ
    /// </summary>
    public class MyDT : MonoBehaviour {

        /// <summary>
        /// Enum ボタンターゲット
        /// </summary>
        [Serializable]
        public enum EnumBtnTarget {
            /// <summary>
            /// The values are explicit because Unity stores serialized enums as integers, so
            /// renumbering would change what existing button settings point to.
            /// </summary>
            AppManager      = 0,            //アプリマネージャ
            SceneManager    = 1,            //シーンマネージャ
            SocialManager   = 2,            //ソーシャルマネージャ
            Other           = 3,            //他のオブジェクト
            Self            = 4,            //　　自分   
            Parrent         = 5,            //　親です
            BgScript        = 6,            //背景用
        }

    }// end MyDT

}// end MyLib
