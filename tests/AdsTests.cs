/*
 * Tests how the ads start up. AdsManager fetches a version file and a settings JSON from the URL
 * in C_AdsWWWInfo. It keeps the version in PlayerPrefs under "AdsVer_AndroidPub", caches the JSON
 * in temporaryCachePath, and applies the banner and interstitial entries. Serve builds a
 * file-based server, and Hold builds a loopback TCP server that never answers, for the time-out
 * cases. Each test begins with GameRun.Fresh or Boot so PlayerPrefs start from the values passed
 * in. The last tests cover the ad-wall web view, a scene's own banner, and the counter that
 * decides when an interstitial shows.
 */
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using UnityEngine;
using Xunit;

public class AdsTests {
    /// <summary>
    /// The process id keeps separate test runs in separate folders. Every test in this class reuses
    /// and overwrites this one folder.
    /// </summary>
    static readonly string strServer = Path.Combine(Path.GetTempPath(), "game-tests-ads-" + System.Environment.ProcessId);

    /// <summary>A settings server of the test's own: a version file and the settings JSON.</summary>
    static string Serve(string ver, string json) {
        Directory.CreateDirectory(strServer);
        File.WriteAllText(Path.Combine(strServer, "ver.txt"), ver);
        File.WriteAllText(Path.Combine(strServer, "ads.json"), json);
        // The URL ends in a slash, the same form the cached-start check rebuilds by hand.
        return "file://" + strServer + "/";
    }

    /// <summary>
    /// Fresh stops before Title's first frame, so the URL set here is in place when the ads start.
    /// The 0.5 s of game time lets the file requests finish.
    /// </summary>
    static void StartWith(string url) {
        AdsManager.instance.C_AdsWWWInfo.URL = url;
        Host.Run(0.5f);
    }

    /// <summary>
    /// The JSON has two "inters" entries, and the first test expects the second one (frequency 2,
    /// interval 7.5) to be applied. The banner rates 70 and 30 add up to 100.
    /// </summary>
    const string JSON = "[{\"adType\":\"banner\",\"number\":1,\"switchTime\":12,\"rateNend\":70,\"rateZucks\":30},"
        + "{\"adType\":\"inters\",\"frequency\":5,\"interval\":1,\"rateNend\":1,\"rateZucks\":1,\"rateIm\":1},"
        + "{\"adType\":\"inters\",\"frequency\":2,\"interval\":7.5,\"rateNend\":40,\"rateZucks\":50,\"rateIm\":10}]";

    [Fact]
    public void NewerVersionIsDownloadedCachedAndApplied() {
        GameRun.Fresh();
        StartWith(Serve("3", JSON));
        Assert.Equal(3, PlayerPrefs.GetInt("AdsVer_AndroidPub"));
        // The cache must hold the served JSON exactly as served.
        Assert.Equal(JSON, File.ReadAllText(Path.Combine(Application.temporaryCachePath, "ads.json")));
        AdsBanner.AdsDataBanner banner = AdsManager.instance.CArr_AdsBanner[0].gcAdsBanner.C_AdsDataBanner;
        Assert.Equal((12f, 70, 30), (banner.fSwitchTime, banner.iRateNend, banner.iRateZucks));
        AdsInters.AdsDataInters inters = AdsManager.instance.C_AdsInters.gcAdsInters.C_AdsDataInters;
        Assert.Equal((2, 7.5f, 40, 50, 10), (inters.iFrequency, inters.fInterval, inters.iRateNend, inters.iRateZucks, inters.iRateIm));
        Assert.True(GameRun.Get<ZucksAdNetworkBanner>("AdsBanner1").bShown);

        // a second start with the same version reads the cached file, not the server's
        Serve("3", JSON.Replace("\"switchTime\":12", "\"switchTime\":99"));
        // Host.Start reloads Title without clearing prefs, so version 3 and the cached file
        // survive. The server now says switchTime 99, so reading 12 shows that an equal version is
        // served from the cache.
        Host.Start("Title");
        StartWith("file://" + strServer + "/");
        Assert.Equal(12f, AdsManager.instance.CArr_AdsBanner[0].gcAdsBanner.C_AdsDataBanner.fSwitchTime);
    }

    [Fact]
    public void UnreachableServerWithNoStoredVersionStartsTheAdsWithTheSceneDefaults() {
        GameRun.Fresh();
        Assert.False(GameRun.Get<ZucksAdNetworkBanner>("AdsBanner1").bShown);
        StartWith("file:///nonexistent-ads-server/");
        // A switch time of 0 is the value already in the scene. The banner still shows even though
        // no settings arrived.
        Assert.Equal(0f, AdsManager.instance.CArr_AdsBanner[0].gcAdsBanner.C_AdsDataBanner.fSwitchTime);
        Assert.False(PlayerPrefs.HasKey("AdsVer_AndroidPub"));
        Assert.True(GameRun.Get<ZucksAdNetworkBanner>("AdsBanner1").bShown);
    }

    [Fact]
    public void AFailedVersionRequestWithAStoredVersionAndNoCacheStillAppliesTheDownloadedSettings() {
        GameRun.Fresh("AdsVer_AndroidPub", 2);
        string url = Serve("3", JSON);
        // With ver.txt gone, the version request fails while ads.json stays available.
        File.Delete(Path.Combine(strServer, "ver.txt"));
        StartWith(url);
        Assert.Equal(12f, AdsManager.instance.CArr_AdsBanner[0].gcAdsBanner.C_AdsDataBanner.fSwitchTime);
        // The downloaded settings are applied, but the stored version stays 2 rather than becoming
        // 3.
        Assert.Equal(2, PlayerPrefs.GetInt("AdsVer_AndroidPub"));
        Assert.True(GameRun.Get<ZucksAdNetworkBanner>("AdsBanner1").bShown);
    }

    /// <summary>A loopback server of the test's own: it answers ver.txt with "3" unless bHoldVer, and holds every other request unanswered.</summary>
    static TcpListener Hold(bool bHoldVer) {
        // Port 0 lets the OS choose a free port, which the test reads back from LocalEndpoint.
        TcpListener server = new TcpListener(IPAddress.Loopback, 0);
        server.Start();
        Task.Run(async () => {
            while (true) {
                TcpClient c = await server.AcceptTcpClientAsync();
                // Only the request line is read. With bHoldVer every connection is left open and
                // unanswered; without it only /ver.txt gets a reply, so the settings request is
                // the one that stalls.
                if (bHoldVer || !new StreamReader(c.GetStream()).ReadLine().Contains("/ver.txt")) continue;
                // Content-Length 1 matches the one-byte body "3".
                c.GetStream().Write(Encoding.ASCII.GetBytes("HTTP/1.1 200 OK\r\nContent-Length: 1\r\nConnection: close\r\n\r\n3"));
                c.Close();
            }
        });
        return server;
    }

    [Theory]
    [InlineData(true)]
    [InlineData(false)]
    public void AVersionOrSettingsRequestSlowerThanTheTimeOutCountsAsFailedAndTheAdsStart(bool bHoldVer) {
        TcpListener server = Hold(bHoldVer);
        GameRun.Fresh();
        StartWith("http://127.0.0.1:" + ((IPEndPoint)server.LocalEndpoint).Port + "/");
        // Together with StartWith's 0.5 s this gives 11 s of game time, within which the test
        // expects the stalled request to be dropped.
        Host.Run(10.5f);
        server.Stop();
        Assert.True(GameRun.Get<ZucksAdNetworkBanner>("AdsBanner1").bShown);
        // When bHoldVer is false, version 3 did arrive. It is still not stored, because the
        // settings request failed.
        Assert.False(PlayerPrefs.HasKey("AdsVer_AndroidPub"));
        Assert.False(File.Exists(Path.Combine(Application.temporaryCachePath, "ads.json")));
    }

    [Fact]
    public void AdWallShowsTheLoadedPageWithScaledInsetsAndAMessageOpensTheStore() {
        GameRun.Boot();
        // Boot's 1.5 s of running is enough for the wall URL to have been written to the cache.
        Assert.True(File.Exists(Path.Combine(Application.temporaryCachePath, "wall_url.txt")));
        // With fWDIP at 2, the expected insets are 200, 50, 100 and 50.
        AdsManager.instance.C_AdsDeviceInfo.fWDIP = 2f;
        Host.Send("SceneManager", "openAdWall");
        UniWebView web = GameRun.Get<UniWebView>("WebViewManager");
        Assert.True(web.bShown);
        Assert.Equal((200, 50, 100, 50), (web.insets.top, web.insets.left, web.insets.bottom, web.insets.right));

        // The host part of the uniwebview message becomes the Play Store id, and its query string
        // does not appear in the logged store URL.
        web.ReceiveMessage("uniwebview://com.example.othergame?from=wall");
        Assert.False(web.bShown);
        Assert.Contains("OpenURL: https://play.google.com/store/apps/details?id=com.example.othergame", Host.Logs);
        Host.Run(0.1f);
        // After 0.1 s no UniWebView component remains on WebViewManager.
        Assert.Null(GameObject.Find("WebViewManager").GetComponents<UniWebView>().FirstOrDefault());
    }

    [Fact]
    public void AdWallWhosePageFailsToLoadIsNotShown() {
        GameRun.Boot();
        // Pointing the default page at a missing file makes the load fail, so openAdWall must not
        // show the view.
        WebViewManager.instance.URL_Android_Default = "file:///nonexistent-wall.html";
        Host.Send("SceneManager", "openAdWall");
        Assert.False(GameRun.Get<UniWebView>("WebViewManager").bShown);
    }

    [Fact]
    public void ResultShowsTheInterstitialWhenTheSettingsSaySo() {
        GameRun.Boot();
        GameRun.Go("Result");
        Host.Run(0.1f);
        Assert.True(GameRun.Get<ZucksAdNetworkInterstitial>("AdsInters").bShown);
    }

    [Fact]
    public void AScenesOwnBannerShowsWhileTheSceneIsUp() {
        GameRun.Boot();
        GameRun.Go("GameOver");
        Host.Run(0.1f);
        Assert.True(GameRun.Get<ZucksAdNetworkBanner>("AdBanner").bShown);
        GameRun.Go("Title");
        Assert.Contains("ad: banner AdBanner hidden", Host.Logs);
    }

    /// <summary>
    /// Trace with frequency 2 and interval 10 s. The 1st request shows nothing and the 2nd shows.
    /// After a hide, two more within the interval show nothing. After 10 s, two requests show
    /// again. After another 10 s, a third pair shows nothing once two shows have happened.
    /// </summary>
    [Fact]
    public void InterstitialShowsOnEveryFrequencyRequestAfterTheIntervalUpToTheCap() {
        GameRun.Boot();
        AdsInters inters = GameRun.Get<AdsInters>("AdsInters");
        ZucksAdNetworkInterstitial zucks = GameRun.Get<ZucksAdNetworkInterstitial>("AdsInters");
        inters.C_AdsDataInters.iFrequency = 2;
        inters.C_AdsDataInters.fInterval = 10f;
        AdsManager.instance.ctrlShowInters(true, 2);
        Assert.False(zucks.bShown);
        AdsManager.instance.ctrlShowInters(true, 2);
        Assert.True(zucks.bShown);
        AdsManager.instance.ctrlShowInters(false, 2);
        AdsManager.instance.ctrlShowInters(true, 2);
        AdsManager.instance.ctrlShowInters(true, 2);
        Assert.False(zucks.bShown);
        Host.Run(10f);
        AdsManager.instance.ctrlShowInters(true, 2);
        AdsManager.instance.ctrlShowInters(true, 2);
        Assert.True(zucks.bShown);
        AdsManager.instance.ctrlShowInters(false, 2);
        Host.Run(10f);
        AdsManager.instance.ctrlShowInters(true, 2);
        AdsManager.instance.ctrlShowInters(true, 2);
        Assert.False(zucks.bShown);
    }
}
