/*
 * Fetches ad settings for AdsManager. A version number is requested first and compared with the
 * one stored in PlayerPrefs. The settings JSON is then read from the local cache when the server's
 * version is not newer or cannot be reached; otherwise it is downloaded, cached, and its version
 * stored. The parsed entries are written into AdsManager's banner and interstitial data, and
 * AdsManager.AdAwake is called once settings are applied or loading gives up. Every request waits
 * through ResponceCheckForTimeOutWWW with the same fTimeOut.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using LitJson;
using System.IO;

public class AdsWWW : MonoBehaviour {
	/// <summary>
	/// When set, logs each step and makes WWWConnectStart clear the stored version keys, so any
	/// version reply above zero leads to a fresh download instead of a cache read.
	/// </summary>
	public bool bDebugLog = false;

	/// <summary>
	/// Waits until the request finishes or fTimeOut seconds pass, whichever comes first; on timeout
	/// the request is left unfinished, so callers must check isDone and error themselves.
	/// </summary>
	IEnumerator ResponceCheckForTimeOutWWW(WWW www, float fTimeOut) {
		float fRequestTime = Time.time;		
		while (!www.isDone) {
			if (Time.time - fRequestTime < fTimeOut)
				yield return null;
			else 
				break;
		}
		// Yields one more frame after the loop, so even a request that was already done costs a
		// frame.
		yield return null;
	}


	public void WWWConnectStart() {
		if(bDebugLog) {
			Debug.Log("WWWConnectStart");
			PlayerPrefs.DeleteKey("AdsVer_AndroidDev");
			PlayerPrefs.DeleteKey("AdsVer_iOSDev");
			PlayerPrefs.DeleteKey("AdsVer_AndroidPub");
			PlayerPrefs.DeleteKey("AdsVer_iOSPub");
		}
		StartCoroutine("scWWWConnectStart");
	}

	IEnumerator scWWWConnectStart() {
		
		string strAdsParse = null;
		List<WWWAdsData> adsList = new List<WWWAdsData>();

		if(bDebugLog) 
			Debug.Log("Ver ConnectURL => " + AdsManager.instance.C_AdsWWWInfo.URL + AdsManager.instance.C_AdsWWWInfo.Ver);
		WWW wwwVer = new WWW(AdsManager.instance.C_AdsWWWInfo.URL + AdsManager.instance.C_AdsWWWInfo.Ver);

		// Stored version of the cached settings; 0 means none has been stored yet, which the
		// failure branch below uses to give up.
		int iFileVer = 0;
		if(AdsManager.instance.C_AdsWWWInfo.bModeDev) {
			iFileVer = PlayerPrefs.GetInt("AdsVer_AndroidDev", 0);
		} else {
			iFileVer = PlayerPrefs.GetInt("AdsVer_AndroidPub", 0);
		}
		if(bDebugLog)
			Debug.Log("iFileVer => " + iFileVer);

		bool bChkLocal = false;
		bool bFileLoad = false;
		// Without a version reply the stored version is kept.
		int iServerVer = iFileVer;

		yield return StartCoroutine(ResponceCheckForTimeOutWWW(wwwVer, AdsManager.instance.C_AdsWWWInfo.fTimeOut));

		// A request still unfinished at the timeout has no error yet, and counts as failed.
		if (wwwVer.error != null || !wwwVer.isDone) {
			if(bDebugLog)
				Debug.Log("Ver Connect Failded");
			// With no stored version there is no known cached copy, so ads start with whatever
			// data they already hold.
			if(iFileVer == 0) {
				AdsManager.instance.AdAwake();
				yield break;
			}
			bChkLocal = true;
		} else {
			if(bDebugLog)
				Debug.Log("Ver Connect Success");
			iServerVer = int.Parse(wwwVer.text);
			// Example: stored 3 and server 3 reads the cache; server 4 skips it, downloads, and
			// stores 4 below.
			if(iServerVer <= iFileVer) {
				if(bDebugLog)
					Debug.Log("Local Success Start");

				bChkLocal = true;
			}
		}

		if(bChkLocal) {
			if(bDebugLog)
				Debug.Log("Local FilePath => file://" + Application.temporaryCachePath + "/" + AdsManager.instance.C_AdsWWWInfo.Setting);

			WWW www = new WWW("file://" + Application.temporaryCachePath + "/" + AdsManager.instance.C_AdsWWWInfo.Setting);
			yield return StartCoroutine(ResponceCheckForTimeOutWWW(www, AdsManager.instance.C_AdsWWWInfo.fTimeOut));

			if (www.error != null || !www.isDone) {
				if(bDebugLog)
					Debug.Log("Local Connect Failed");
				bFileLoad = false;
			} else {
				if(bDebugLog)
					Debug.Log("Local Connect Success");
				
				bFileLoad = true;
				strAdsParse = www.text;
				if(bDebugLog)
					Debug.Log(strAdsParse);
			}

		}
		// Reached when the server has a newer version or the cache read failed; a failed download
		// here ends the update without touching the settings.
		if(!bFileLoad) {
			if(bDebugLog)
				Debug.Log("Json ConnectURL => " + AdsManager.instance.C_AdsWWWInfo.URL + AdsManager.instance.C_AdsWWWInfo.Setting);
			WWW www = new WWW(AdsManager.instance.C_AdsWWWInfo.URL + AdsManager.instance.C_AdsWWWInfo.Setting);
			
			yield return StartCoroutine(ResponceCheckForTimeOutWWW(www, AdsManager.instance.C_AdsWWWInfo.fTimeOut));
			
			if (www.error != null || !www.isDone) {
				if(bDebugLog)
					Debug.Log("Json Connect Failed");
				AdsManager.instance.AdAwake();
				yield break;
			} else {
				if(bDebugLog)
					Debug.Log("Json Connect Success");

				// The cache file is named after the last path segment of the request URL, while
				// the local read above looks for Setting in the same folder.
				System.IO.File.WriteAllBytes (Application.temporaryCachePath + "/" + Path.GetFileName(www.url), www.bytes);
				strAdsParse = www.text;
				
				if(bDebugLog)
					Debug.Log(strAdsParse);

				// The version is stored only after the file is written, so a failed download
				// leaves the old version and cache in place.
				if(AdsManager.instance.C_AdsWWWInfo.bModeDev) {
					PlayerPrefs.SetInt("AdsVer_AndroidDev", iServerVer);
				} else {
					PlayerPrefs.SetInt("AdsVer_AndroidPub", iServerVer);
				}

				PlayerPrefs.Save();
			}		
		}


		// Expects a JSON array of WWWAdsData objects; entries whose adType is neither banner nor
		// inters fall to the default case below.
		WWWAdsData[] json_data = JsonMapper.ToObject<WWWAdsData[]>(strAdsParse);
		adsList.AddRange(json_data);


		int iNum = 0;
		for(int i = 0; i < adsList.Count; i++) {
			WWWAdsData C_adsData = adsList[i];
			switch (C_adsData.adType) {
			case "banner" :
				// number is 1-based: number 2 writes CArr_AdsBanner[1], and numbers above
				// iBannerNumInspector are skipped.
				iNum = (int)C_adsData.number;
				if(iNum <= AdsManager.instance.iBannerNumInspector) {
					AdsManager.instance.CArr_AdsBanner[iNum - 1].gcAdsBanner.C_AdsDataBanner.fSwitchTime = (float)C_adsData.switchTime;
					AdsManager.instance.CArr_AdsBanner[iNum - 1].gcAdsBanner.C_AdsDataBanner.iRateNend = C_adsData.rateNend;
					AdsManager.instance.CArr_AdsBanner[iNum - 1].gcAdsBanner.C_AdsDataBanner.iRateZucks = C_adsData.rateZucks;
				}
				break;

			case "inters" :
				// Each inters entry overwrites the single interstitial setting, so with several
				// entries the last one wins.
				AdsManager.instance.C_AdsInters.gcAdsInters.C_AdsDataInters.iFrequency 	= C_adsData.frequency;
				AdsManager.instance.C_AdsInters.gcAdsInters.C_AdsDataInters.fInterval 	= (float)C_adsData.interval;
				AdsManager.instance.C_AdsInters.gcAdsInters.C_AdsDataInters.iRateNend 	= C_adsData.rateNend;
				AdsManager.instance.C_AdsInters.gcAdsInters.C_AdsDataInters.iRateZucks 	= C_adsData.rateZucks;
				AdsManager.instance.C_AdsInters.gcAdsInters.C_AdsDataInters.iRateIm 	= C_adsData.rateIm;
				break;
			default:
				break;			
			}
		}

		AdsManager.instance.AdAwake();
	}
}
