// Stand-in for the UniWebView plug-in (not the plug-in): no native web view; it reads its url as WWW
// does, reports OnLoadComplete, asks InsetsForScreenOreitation when shown, and delivers a page
// message (a tapped uniwebview:// link) through ReceiveMessage.
using UnityEngine;

[StandIn]
public class UniWebView : MonoBehaviour {
    public delegate void ReceivedMessageDelegate(UniWebView webView, UniWebViewMessage message);
    public delegate void LoadCompleteDelegate(UniWebView webView, bool success, string errorMessage);
    public delegate bool WebViewShouldCloseDelegate(UniWebView webView);
    public delegate void EvalJavaScriptFinishedDelegate(UniWebView webView, string result);
    public delegate UniWebViewEdgeInsets InsetsForScreenOreitationDelegate(UniWebView webView, UniWebViewOrientation orientation);
    public event ReceivedMessageDelegate OnReceivedMessage;
    public event LoadCompleteDelegate OnLoadComplete;
    public event WebViewShouldCloseDelegate OnWebViewShouldClose;
    public event EvalJavaScriptFinishedDelegate OnEvalJavaScriptFinished;
    public event InsetsForScreenOreitationDelegate InsetsForScreenOreitation;

    public string url;
    public string strPage;
    public bool bShown;
    public UniWebViewEdgeInsets insets;

    public void Load() {
        WWW www = new WWW(url);
        strPage = www.text;
        Debug.Log("webview: loaded " + url + (www.error == null ? "" : " (" + www.error + ")"));
        OnLoadComplete?.Invoke(this, www.error == null, www.error);
    }
    public void Show() {
        if (InsetsForScreenOreitation != null) insets = InsetsForScreenOreitation(this, UniWebViewOrientation.Portrait);
        bShown = true;
        Debug.Log("webview: shown");
    }
    public void Hide() {
        bShown = false;
        Debug.Log("webview: hidden");
    }
    /// <summary>The page's message, as a tapped uniwebview:// link sends it.</summary>
    public void ReceiveMessage(string rawMessage) {
        OnReceivedMessage?.Invoke(this, new UniWebViewMessage(rawMessage));
    }
}

public class UniWebViewMessage {
    public string rawMessage, path;
    public UniWebViewMessage(string raw) {
        rawMessage = raw;
        string s = raw.Substring(raw.IndexOf("://") + 3);
        path = s.Split('?')[0];
    }
}

public struct UniWebViewEdgeInsets {
    public int top, left, bottom, right;
    public UniWebViewEdgeInsets(int top, int left, int bottom, int right) {
        this.top = top; this.left = left; this.bottom = bottom; this.right = right;
    }
}
