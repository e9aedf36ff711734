// Stand-in for the video ad network's SDK (not the SDK): it plays nothing and reports each video as
// finished, with its zone, as the SDK's result callback does.
using System;
using UnityEngine;

public static class VideoAdNetwork {
    /// <summary>Whether a video is ready; the host or a test may say none is.</summary>
    public static bool bReady = true;
    public static bool isReady() { return bReady; }
    public static void Show(string zone, Action<string> onFinished) {
        Debug.Log("ad: video " + zone + " finished");
        onFinished(zone);
    }
}
