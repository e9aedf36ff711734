/*
 * Keeps a single persistent web-view controller: Awake destroys any later copy, keeps the first
 * one alive across scene loads and starts a download of GetFileURL. If that request finishes
 * within fConnectWaitTime, its bytes are cached under the temporary cache path and its text is
 * kept as the URL that setShowExecWWW loads. setShow creates or reuses the UniWebView component,
 * loads a page, and shows it once OnLoadComplete reports success. setHide detaches the handlers
 * and destroys the component. Page margins are stored here and scaled into insets using
 * AdsManager's device info.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;

public enum UniWebViewOrientation
{
	Portrait,
	LandScape
}

public class WebViewManager : MonoBehaviour
{
	private UniWebView _webView;
	private string _errorMessage;

	public string URL_Android_Default;
	public string URL_iOS_Default;
	public bool bDebugLog = false;

	public string GetFileURL = string.Empty;
	private bool bWWWCheck = false;
	private bool bAwakeShowCheck = false;

	/// <summary>
	/// Margins are stored unscaled; InsetsForScreenOreitation halves them and scales them by device
	/// info before use.
	/// </summary>
	private int _iMarginTop = 200;
	private int _iMarginLeft = 50;
	private int _iMarginBottom = 50;
	private int _iMarginRight = 100;

	/// <summary>
	/// Seconds of game time (Time.time) the startup download may take before it counts as failed.
	/// </summary>
	public float fConnectWaitTime = 30f;
	string URL_iOS_WWW = String.Empty;

	//--------------------------------------------

	static WebViewManager	WebViewManagerInstance = null;
	public static WebViewManager	instance{  get{ return WebViewManagerInstance; }	}

	/// <summary>
	/// Only the first instance registers itself; a later one destroys its whole GameObject and
	/// returns before it can start another download.
	/// </summary>
	void Awake()
	{
		if(WebViewManagerInstance != null)
		{
			Destroy(gameObject);
			return;
		}

		WebViewManagerInstance = this;
		DontDestroyOnLoad(gameObject);

		WWWConnectStart();
	}

	//--------------------------------------------

	/// <summary>
	/// WebView Initialize
	/// </summary>
	/// <param name="strLoadURL">String load UR.</param>
	/// <param name="iMarginTop">Margin top.</param>
	/// <param name="iMarginLeft">Margin left.</param>
	/// <param name="iMarginBottom">Margin bottom.</param>
	/// <param name="iMarginRight">Margin right.</param>
	public void	setShow(string strLoadURL = null, int iMarginTop = 200, int iMarginLeft = 50, int iMarginBottom = 100, int iMarginRight = 50)
	{
		// Get WebView Component
		_webView = GetComponent<UniWebView>();

		// Save Margin info
		_iMarginTop = iMarginTop;
		_iMarginLeft = iMarginLeft;
		_iMarginBottom = iMarginBottom;
		_iMarginRight = iMarginRight;

		// Handlers are attached only when the component is created here; a UniWebView already on
		// the object is reused without them, so this manager never calls Show for it.
		if (_webView == null)
		{
			// Add Component For Web
			_webView = gameObject.AddComponent<UniWebView>();

			_webView.OnReceivedMessage += OnReceivedMessage;
			_webView.OnLoadComplete += OnLoadComplete;
			_webView.OnWebViewShouldClose += OnWebViewShouldClose;
			_webView.OnEvalJavaScriptFinished += OnEvalJavaScriptFinished;
			_webView.InsetsForScreenOreitation += InsetsForScreenOreitation;
		}
		
		// A null URL always falls back to URL_Android_Default on every platform; an empty string
		// is loaded as given.
		if (strLoadURL == null) {
			// 설정 스트링이 없으면 자동으로 보여줌
			_webView.url = URL_Android_Default;
		} else {
			bWWWCheck = true;
			_webView.url = strLoadURL;
		}
		
		_webView.Load();
	}

	/// <summary>
	/// Needs a _webView from setShow; it loads URL_iOS_WWW, which stays empty if the startup
	/// download failed.
	/// </summary>
	void	setShowExecWWW()
	{
		_webView.url = URL_iOS_WWW;
		_webView.Load();
	}

	/// <summary>
	/// Call this only while a view from setShow is held, because _webView is used without a null
	/// check.
	/// </summary>
	public void	setHide()
	{
		_webView.Hide();

		_webView.OnReceivedMessage -= OnReceivedMessage;
		_webView.OnLoadComplete -= OnLoadComplete;
		_webView.OnWebViewShouldClose -= OnWebViewShouldClose;
		_webView.OnEvalJavaScriptFinished -= OnEvalJavaScriptFinished;
		_webView.InsetsForScreenOreitation -= InsetsForScreenOreitation;

		Destroy(_webView);
		_webView = null;

		// Unloads assets left unreferenced once the component is gone.
		Resources.UnloadUnusedAssets();
	}

	//--------------------------------------------

	void OnReceivedMessage(UniWebView webView, UniWebViewMessage message)
	{
		if(bDebugLog)
		{
			Debug.Log("message.rawMessage => " + message.rawMessage);
			Debug.Log("message.path => " + message.path);
		}

		setHide();

		// message.path is appended unchanged as the store page's id value, after setHide has
		// already removed the view.
		Application.OpenURL("https://play.google.com/store/apps/details?id=" + message.path);
	}

	void OnLoadComplete(UniWebView webView, bool success, string errorMessage) 
	{
		if (success) {
			// The view becomes visible only after a successful load; on failure it stays hidden
			// and only a debug log is written.
			webView.Show();
		} else {
			if(bDebugLog)	Debug.Log("Something wrong in webview loading: " + errorMessage);
		}
	}
	
	bool OnWebViewShouldClose(UniWebView webView) 
	{
		// Returns true only for the view this manager holds and drops the reference to it; any
		// other view stays open.
		if (webView == _webView) {
			_webView = null;
			return true;
		}
		return false;
	}
	
	void OnEvalJavaScriptFinished(UniWebView webView, string result)
	{
		if(bDebugLog)	Debug.Log("js result: " + result);
	}

	UniWebViewEdgeInsets InsetsForScreenOreitation(UniWebView webView, UniWebViewOrientation orientation)
	{
		// Each margin is halved, multiplied by fWDIP and fRatioCalc, then truncated. For example,
		// a top margin of 200 with a product of 1.5 gives (int)(100 × 1.5) = 150.
		// AdsManager.instance must already exist.
		int	iMarginTopCalc = (int)((_iMarginTop/2f) * AdsManager.instance.C_AdsDeviceInfo.fWDIP * AdsManager.instance.C_AdsDeviceInfo.fRatioCalc);
		int	iMarginLeftCalc = (int)((_iMarginLeft/2f) * AdsManager.instance.C_AdsDeviceInfo.fWDIP * AdsManager.instance.C_AdsDeviceInfo.fRatioCalc);
		int	iMarginBottomCalc = (int)((_iMarginBottom/2f) * AdsManager.instance.C_AdsDeviceInfo.fWDIP * AdsManager.instance.C_AdsDeviceInfo.fRatioCalc);
		int	iMarginRightCalc = (int)((_iMarginRight/2f) * AdsManager.instance.C_AdsDeviceInfo.fWDIP * AdsManager.instance.C_AdsDeviceInfo.fRatioCalc);

		if(bDebugLog)
		{
			Debug.Log("iMarginTopCalc => " + iMarginTopCalc);
			Debug.Log("iMarginLeftCalc => " + iMarginLeftCalc);
			Debug.Log("iMarginBottomCalc => " + iMarginBottomCalc);
			Debug.Log("iMarginRightCalc => " + iMarginRightCalc);
		}
		
		return new UniWebViewEdgeInsets(iMarginTopCalc, iMarginLeftCalc, iMarginBottomCalc, iMarginRightCalc);
    }

	/// <summary>
	/// Waits one frame at a time until the request finishes or fTimeOut seconds of game time pass;
	/// on timeout the request is left running, and the caller counts it as failed.
	/// </summary>
	IEnumerator ResponceCheckForTimeOutWWW(WWW www, float fTimeOut)
	{
		float fRequestTime = Time.time;
		
		while(!www.isDone)
		{
			if (Time.time - fRequestTime < fTimeOut)
				yield return null;
			else
				break;
		}

		// One more frame passes before the caller resumes, both after the request completes and
		// after a timeout.
		yield return null;
	}

	void	WWWConnectStart()
	{
		if(bDebugLog)	Debug.Log("WWWConnectStart");
		// The coroutine is started by name, so renaming scWWWConnectStart also requires changing
		// this string.
		StartCoroutine("scWWWConnectStart");
	}

	IEnumerator	scWWWConnectStart()
	{
		if(bDebugLog)	Debug.Log("WebView ConnectURL => " + GetFileURL);
		WWW		www = new WWW(GetFileURL);
		yield return StartCoroutine(ResponceCheckForTimeOutWWW(www, fConnectWaitTime));
		
		// A timed-out request that has not finished can still have a null error, so it counts as
		// failed.
		if(www.error != null || !www.isDone)
		{
			if(bDebugLog)	Debug.Log("WebView Connect Failed");
		}
		else
		{
			if(bDebugLog)	Debug.Log("WebView Connect Success");

			// Saved under the last segment of the request URL, replacing any file of that name
			// already there.
			File.WriteAllBytes(Application.temporaryCachePath + "/" + System.IO.Path.GetFileName(www.url), www.bytes);

			// The response body itself becomes the URL that setShowExecWWW loads.
			URL_iOS_WWW = www.text;
			if(bDebugLog)	Debug.Log("URL_iOS_WWW => " + URL_iOS_WWW);
		}
		
		// Set whether or not the request succeeded, which marks the startup check as finished.
		bWWWCheck = true;

		if(bAwakeShowCheck)
		{
			if(bDebugLog)	Debug.Log("Auto WebView Show");

			bAwakeShowCheck = false;
			setShowExecWWW();
		}
	}
}	//	public class WebViewManager : MonoBehaviour
