/*
 * Integration tests for the ads layer: they drive the game through UnityHost's frames and judge
 * results by log lines, component fields and stored prefs. Serve stands up a loopback HTTP server
 * that plays the remote config. It answers the version text and the JSON from the ver and json
 * fields, records every requested path in asked, and can hold version replies back by slow. Boot
 * restarts the game and waits in real time for the ads to start, so a test can change ver or json
 * between boots and compare what was fetched, applied and cached. AdsScene builds a minimal scene
 * whose ad data each test sets before startup.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using UnityEngine;
using Xunit;

public class AdsTests : GameTest, IDisposable
{
	/// <summary>
	/// Stays null in tests that never call Serve, which is why Dispose checks it before closing.
	/// </summary>
	HttpListener http;
	/// <summary>
	/// Filled from the server thread under its own lock. Tests read it only after Boot has
	/// returned.
	/// </summary>
	readonly List<string> asked = new List<string>();
	/// <summary>
	/// Written by the test thread and read by the server thread on each request. A null value makes
	/// that file answer 404.
	/// </summary>
	volatile string ver, json;
	/// <summary>
	/// Milliseconds each .txt (version) reply sleeps before answering. The last step of the failure
	/// test sets it to 10000.
	/// </summary>
	volatile int slow;

	/// <summary>
	/// ADS_WWW_URL is process-wide, so it is cleared before the base Dispose. A later test then
	/// does not reach a listener that has already been closed.
	/// </summary>
	void IDisposable.Dispose() { Environment.SetEnvironmentVariable("ADS_WWW_URL", null); if (http != null) http.Close(); Dispose(); }

	/// <summary>Serves ver and json (null: 404) under Pub/ on 127.0.0.1 and points ADS_WWW_URL at it.</summary>
	void Serve()
	{
		// Binding to port 0 lets the OS pick a free port. The TcpListener is stopped at once so
		// HttpListener can take that port for its prefix.
		TcpListener t = new TcpListener(IPAddress.Loopback, 0);
		t.Start();
		string url = "http://127.0.0.1:" + ((IPEndPoint)t.LocalEndpoint).Port + "/";
		t.Stop();
		http = new HttpListener();
		http.Prefixes.Add(url);
		http.Start();
		// Background thread, so it never keeps the test process alive. Once Close is called,
		// GetContext throws, and the catch ends the loop quietly.
		new Thread(() =>
		{
			try
			{
				for (;;)
				{
					HttpListenerContext c = http.GetContext();
					// Only the two Pub paths map to a body; every other path gets null and so a
					// 404. The path is recorded before any delay.
					string p = c.Request.Url.AbsolutePath, b = p == "/Pub/Android_Ver.txt" ? ver : p == "/Pub/Android_Setting.json" ? json : null;
					lock (asked) asked.Add(p);
					if (p.EndsWith(".txt")) Thread.Sleep(slow);
					c.Response.StatusCode = b == null ? 404 : 200;
					// A 404 still writes a body, here an empty one, because b ?? "" turns a
					// missing body into zero bytes.
					byte[] d = Encoding.UTF8.GetBytes(b ?? "");
					c.Response.OutputStream.Write(d, 0, d.Length);
					c.Response.Close();
				}
			}
			catch (Exception) { }
		}) { IsBackground = true }.Start();
		Environment.SetEnvironmentVariable("ADS_WWW_URL", url);
	}

	/// <summary>
	/// Read from AdsManager's bAdAwake field. Boot stops waiting on it, and tests assert on it.
	/// </summary>
	static bool Started { get { return Field<bool>(AdsManager.instance, "bAdAwake"); } }

	/// <summary>(Re)starts the game on SceneTop, running frames in real time until the ads have started.</summary>
	void Boot()
	{
		UnityHost.Reset();
		Application.LoadLevel("SceneTop");
		// The remote config is fetched in real time rather than game time. Frames are therefore
		// pumped with 1 ms sleeps until startup or 8 seconds, then one more game second runs.
		for (Stopwatch sw = Stopwatch.StartNew(); !Started && sw.ElapsedMilliseconds < 8000; Thread.Sleep(1)) UnityHost.Frame();
		UnityHost.Run(1);
	}

	/// <summary>
	/// These accessors re-read AdsManager.instance on every call, so they follow the new manager
	/// after each Boot or Load.
	/// </summary>
	static AdsDataClass.AdsDataBanner Banner1 { get { return AdsManager.instance.CArr_AdsBanner[0].gcAdsBanner.C_AdsDataBanner; } }
	static AdsDataClass.AdsDataInters Inters { get { return AdsManager.instance.C_AdsInters.gcAdsInters.C_AdsDataInters; } }
	static string Cache { get { return Path.Combine(Application.temporaryCachePath, "Android_Setting.json"); } }
	static GameObject Native { get { return AdsManager.instance.goNendAdNative; } }
	/// <summary>
	/// Counts interstitials from every network: Nend and Zucks log "interstitial shown", i-mobile
	/// logs the inters spot. The wall's "im-spot-wall" line is not counted.
	/// </summary>
	int Shown() { return Log.Count(l => l.Contains("interstitial shown") || l.Contains("full screen shown im-spot-inters")); }
	/// <summary>
	/// A pause followed by an unpause is the resume that can trigger an interstitial. The run
	/// afterwards gives it time to appear.
	/// </summary>
	static void Resume(float seconds = 1) { UnityHost.Pause(true); UnityHost.Pause(false); UnityHost.Run(seconds); }

	/// <summary>
	/// One flag per banner slot (strNowAdn set means a network is showing), with the native panel
	/// last. On SceneTop that makes four: banners 1 to 3, then native.
	/// </summary>
	static bool[] Showing()
	{
		return AdsManager.instance.CArr_AdsBanner.Select(b => b.gcAdsBanner.C_AdsDataBanner.strNowAdn != null).Concat(new[] { Native.activeSelf }).ToArray();
	}

	/// <summary>
	/// Uses the host's prefab named after T, with T added, so the ad data can point at a network
	/// object.
	/// </summary>
	static GameObject P<T>() where T : Component
	{
		GameObject p = UnityHost.Prefab(typeof(T).Name);
		p.AddComponent<T>();
		return p;
	}

	/// <summary>Loads scene "T": an AdsManager alone with one banner, icon and interstitial; its remote config fails at once, so the ads start on the second frame.</summary>
	AdsManager AdsScene(Action<AdsDataClass.AdsDataBanner, AdsDataClass.AdsDataIcon, AdsDataClass.AdsDataInters> set)
	{
		Scene(() =>
		{
			GameObject go = new GameObject("Ads"), b = P<AdsManagerBanner>(), i = P<AdsManagerIcon>(), s = P<AdsManagerInters>();
			AdsManager m = go.AddComponent<AdsManager>();
			go.AddComponent<AdsWWW>();
			go.AddComponent<AdsViewSeting>();
			m.AdfuriMovie = go.AddComponent<AdfurikunMovieRewardUtility>();
			m.C_AdsWWWInfo.bUseWWW = true;
			m.C_AdsWWWInfo.URL = "none:";
			AdsDataClass.AdsDataBanner bd = b.GetComponent<AdsManagerBanner>().C_AdsDataBanner;
			bd.goNend = P<NendUnityPlugin.AD.NendAdBanner>();
			// The spot IDs 7, 8 and "9" and the IDs "zi" and "im" reappear in the log lines the
			// tests count. NetworksWithoutIdsAreLeftOut blanks some of them.
			bd.NendApiKey_Android = "k";
			bd.NendSpotId_Android = 7;
			bd.goZucks = P<ZucksAdStartShowRelativeBanner>();
			bd.ZucksMediaID_Android = "z";
			AdsDataClass.AdsDataIcon id = i.GetComponent<AdsManagerIcon>().C_AdsDataIcon;
			id.goNend = P<NendUnityPlugin.AD.NendAdIcon>();
			id.NendApiKey_Android = "k";
			id.NendSpotId_Android = 8;
			id.iIconNum = 4;
			AdsDataClass.AdsDataInters sd = s.GetComponent<AdsManagerInters>().C_AdsDataInters;
			sd.goNend = P<NendUnityPlugin.AD.NendAdInterstitial>();
			sd.NendApiKey_Android = "k";
			sd.NendSpotId_Android = "9";
			sd.ImPublisherId = "p";
			sd.ImMediaId_Android = "m";
			sd.ImSpotId_Android = "im";
			sd.goZucks = P<ZucksAdStartShowInterstitial>();
			sd.ZucksMediaID_Android = "zi";
			// Counts of 1 match the single banner and icon slot.
			// EmptySlotsAndShowsPastTheInspectorCountLeaveTheAdsStarting lowers the banner count
			// to 0.
			m.iBannerNumInspector = m.iIconNumInspector = 1;
			m.CArr_AdsBanner = new[] { new AdsDataClass.AdsPropertyBanner { goAdsBanner = b } };
			m.CArr_AdsIcon = new[] { new AdsDataClass.AdsPropertyIcon { goAdsIcon = i } };
			m.C_AdsInters.goAdsInters = s;
			set(bd, id, sd);
		});
		return AdsManager.instance;
	}

	/// <summary>The ads start with their pieces; the ads-off setting, re-read from the prefs file after a restart, hides banners, interstitials, the wall and the native panel.</summary>
	[Fact]
	public void AdsStartAndTheAdsOffSettingSurvivesARestart()
	{
		Load("SceneTop");
		Assert.All(new[] { "AdsBanner1", "AdsBanner2", "AdsBanner3", "AdsIcon1", "AdsInters", "AdsWall" }, n => Assert.NotNull(Find(n)));
		// SceneTop has three banners; Showing then expects banners 1 and 3 and the native panel to
		// be visible.
		Assert.Equal(new[] { 3, 1, 1, 1 }, new[] { Count("banner loaded"), Count("icons loaded 2000"), Count("interstitial loaded 3000"), Count("started im-spot-wall") });
		Assert.Equal(new[] { true, false, true, true }, Showing());
		Resume();
		Assert.Equal(1, Shown());
		// With ads off, reloading SceneTop hides the two banners that were showing.
		AdsManager.instance.Set_AdsView(false);
		Load("SceneTop");
		Assert.Equal(2, Count("banner hidden"));
		Assert.False(Native.activeSelf);
		UnityHost.Reset();
		// Appending "." names the same folder by a different path string, so the prefs must come
		// from the file written there before the reset.
		Application.persistentDataPath = Path.Combine(Application.persistentDataPath, ".");
		Load("SceneTop");
		Resume();
		AdsManager.instance.ctrlShowWall();
		AdsManager.instance.ctrlShowBanner(2, true);
		Assert.False(AdsManager.instance.AdsViewFlg);
		// Both counts stay where the first load and Resume left them: 2 banner shows and 1
		// interstitial. The wall request shows nothing.
		Assert.Equal(new[] { 2, 1, 0 }, new[] { Count("banner shown"), Shown(), Count("shown im-spot-wall") });
		Assert.False(Native.activeSelf || Native.GetComponent<AdsImbileNativeAd>().ParentObj.activeSelf);
	}

	/// <summary>A newer version is downloaded, applied (out-of-range banners skipped) and cached; the same version then reads the cache.</summary>
	[Fact]
	public void RemoteConfigDownloadsAppliesAndCachesThenReadsTheCache()
	{
		// Banner 4 lies beyond SceneTop's three banners, so it is skipped. Banner 1 becomes
		// Zucks-only with no switching, and the interstitial becomes i-mobile-only every second
		// call.
		const string cfg = "[{\"adType\":\"banner\",\"number\":1,\"switchTime\":0,\"rateNend\":0,\"rateZucks\":1},{\"adType\":\"banner\",\"number\":4,\"rateNend\":9},"
			+ "{\"adType\":\"inters\",\"frequency\":2,\"interval\":0.5,\"rateNend\":0,\"rateZucks\":0,\"rateIm\":1}]";
		// Version 2 is above the stored default of 0 (see the failure test), so the first Boot
		// downloads.
		ver = "2";
		json = cfg;
		Serve();
		Boot();
		Assert.Equal(cfg, File.ReadAllText(Cache));
		Assert.Equal(2, PlayerPrefs.GetInt("AdsVer_AndroidPub"));
		// The version is unchanged, so the second Boot asks for the .txt again but not the JSON.
		// The "[]" is therefore never applied, and the values asserted below come from the cache.
		json = "[]";
		Boot();
		Assert.Equal(new[] { 2, 1 }, new[] { asked.Count(p => p.EndsWith(".txt")), asked.Count(p => p.EndsWith(".json")) });
		Assert.Equal(Tuple.Create(0f, 0, 1), Tuple.Create(Banner1.fSwitchTime, Banner1.iRateNend, Banner1.iRateZucks));
		Assert.Equal(Tuple.Create(2, 0.5f, 0, 0, 1), Tuple.Create(Inters.iFrequency, Inters.fInterval, Inters.iRateNend, Inters.iRateZucks, Inters.iRateIm));
		// One Zucks show per boot, and Nend is never drawn at rate 0.
		Assert.Equal(new[] { 2, 0 }, new[] { Count("Zucks: banner shown zucks-banner-1"), Count("Nend: banner shown 1000") });
	}

	/// <summary>A failed version request (no cache) or download starts the ads unchanged and caches nothing; a failed version request with a cache reads it.</summary>
	[Fact]
	public void RemoteConfigFailuresStartTheAdsUnchanged()
	{
		Serve();
		// ver and json are still null, so the version request gets a 404 with no cache present.
		Boot();
		ver = "3";
		// Version 3 is newer, but the JSON still answers 404. That is the one .json request
		// counted below.
		Boot();
		Assert.True(Started);
		// The scene's own values, untouched: switch time 20, rates 1 and 1, frequency 1, interval
		// 0.3.
		Assert.Equal(Tuple.Create(20f, 1, 1, 1, 0.3f), Tuple.Create(Banner1.fSwitchTime, Banner1.iRateNend, Banner1.iRateZucks, Inters.iFrequency, Inters.fInterval));
		// Two banner shows per boot, over two boots.
		Assert.Equal(new[] { 4, 1 }, new[] { Count("banner shown"), asked.Count(p => p.EndsWith(".json")) });
		Assert.False(File.Exists(Cache));
		Assert.Equal(0, PlayerPrefs.GetInt("AdsVer_AndroidPub"));
		// A valid JSON under version 3 is now downloaded and cached, giving frequency 5.
		json = "[{\"adType\":\"inters\",\"frequency\":5}]";
		Boot();
		// The version request fails while a cache exists, so frequency 5 is read back without a
		// third download; the .json count stays 2.
		ver = null;
		Boot();
		Assert.Equal(new[] { 5, 2 }, new[] { Inters.iFrequency, asked.Count(p => p.EndsWith(".json")) });
		// The version reply is held back 10 s, longer than Boot's 8-second wait. The assertion
		// still expects the ads to have started.
		slow = 10000;
		Boot();
		Assert.True(Started);
	}

	/// <summary>Shows asked before startup are replayed; a banner rotates by its rates each switch time, the icon refreshes; hide stops both.</summary>
	[Fact]
	public void BannerAndIconShowDeferredRotateAndHide()
	{
		// Nend weighs 2 against Zucks 1, the banner switches every second and the icon every 3 s.
		AdsManager m = AdsScene((b, i, s) => { b.iRateNend = 2; b.iRateZucks = 1; b.fSwitchTime = 1; b.E_AdsPosH = AdsDataClass.enumAdsPosH.TOP; b.iMarginTop = 5; i.fSwitchTime = 3; });
		m.ctrlShowBanner(1, true);
		m.ctrlShowIcon(1, true);
		// Ads start on the second frame, so both requests are only queued here.
		Assert.Equal(0, Count("shown"));
		UnityHost.Run(11.5f);
		string[] shows = Log.Where(l => l.Contains("banner shown")).ToArray();
		// One show at start, then one per second over 11.5 s, makes 12. The icon shows at 0, 3, 6
		// and 9 s, which makes 4.
		Assert.Equal(12, shows.Length);
		// Each round of three consecutive shows holds exactly two Nend shows, matching the 2:1
		// rates drawn without replacement.
		Assert.All(Enumerable.Range(0, 4), r => Assert.Equal(2, shows.Skip(3 * r).Take(3).Count(l => l == "Nend: banner shown 7 at TOP (margin 5)")));
		Assert.Equal(4, Count("Nend: 4 icons of size 50 shown 8"));
		m.ctrlShowBanner(1, false);
		m.ctrlShowIcon(1, false);
		UnityHost.Run(10);
		Assert.Equal(new[] { 12, 4, 1 }, new[] { Count("banner shown"), Count("icons of size"), Count("icons hidden 8") });
		Assert.Null(Banner1.strNowAdn);
	}

	/// <summary>A network without its IDs is left out of the draw.</summary>
	[Fact]
	public void NetworksWithoutIdsAreLeftOut()
	{
		// Empty Zucks media leaves the banner Nend-only. Icon spot 0 removes the only icon
		// network. Blank Nend and i-mobile IDs leave the interstitial Zucks-only despite rateIm 1.
		AdsManager m = AdsScene((b, i, s) => { b.ZucksMediaID_Android = ""; b.iRateNend = b.iRateZucks = 1; i.NendSpotId_Android = 0; s.NendSpotId_Android = s.ImMediaId_Android = ""; s.iRateIm = s.iRateZucks = 1; s.fInterval = 0; });
		UnityHost.Run(0.1f);
		for (int k = 0; k < 4; k++)
		{
			m.ctrlShowBanner(1, true);
			m.ctrlShowIcon(1, true);
			m.ctrlShowInters(false);
			UnityHost.Run(0.2f);
		}
		Assert.Equal(new[] { 4, 0, 0, 0, 4 }, new[] { Count("Nend: banner shown 7"), Count("icons"), Count("Nend: interstitial"), Count("i-mobile: full screen"), Count("Zucks: interstitial shown zi") });
	}

	/// <summary>A banner or icon slot without a prefab is passed over, and a show asked before startup past iBannerNumInspector is dropped.</summary>
	[Fact]
	public void EmptySlotsAndShowsPastTheInspectorCountLeaveTheAdsStarting()
	{
		AdsManager m = AdsScene((b, i, s) =>
		{
			AdsManager a = Find("Ads").GetComponent<AdsManager>();
			// A count of 0 makes the banner show asked below, before startup, go past the
			// inspector count. The second slot of each array has no prefab.
			a.iBannerNumInspector = 0;
			a.CArr_AdsBanner = new[] { a.CArr_AdsBanner[0], new AdsDataClass.AdsPropertyBanner() };
			a.CArr_AdsIcon = new[] { a.CArr_AdsIcon[0], new AdsDataClass.AdsPropertyIcon() };
		});
		m.ctrlShowBanner(1, true);
		UnityHost.Run(0.1f);
		Assert.True(Started);
		Assert.Equal(0, Count("shown"));
		// Slot 2 is empty for both banner and icon, so only the banner 1 request produces a show.
		m.ctrlShowBanner(2, true);
		m.ctrlShowIcon(2, true);
		m.ctrlShowBanner(1, true);
		Assert.Equal(1, Count("banner shown"));
	}

	/// <summary>Every iFrequency-th call shows, after fInterval, a draw without replacement by rates; calls while pending are dropped; a disabled network is re-drawn.</summary>
	[Fact]
	public void IntersCountsDelaysDrawsByRatesAndRedraws()
	{
		// Nend keeps its rate of 1, so a full draw is Nend 1, i-mobile 2, Zucks 1.
		AdsManager m = AdsScene((b, i, s) => { s.iFrequency = 3; s.fInterval = 0.5f; s.iRateIm = 2; s.iRateZucks = 1; });
		UnityHost.Run(0.1f);
		// Two calls are short of frequency 3, so nothing shows.
		m.ctrlShowInters();
		m.ctrlShowInters();
		UnityHost.Run(1);
		Assert.Equal(0, Count("shown"));
		m.ctrlShowInters();
		// The third call leaves a show pending for 0.5 s, and this call is dropped while it waits.
		m.ctrlShowInters(false);
		UnityHost.Run(0.45f);
		Assert.Equal(0, Count("shown"));
		UnityHost.Run(0.1f);
		Assert.Equal(1, Count("shown"));
		// Each of these 23 calls shows one. The plain call after them is the first of a new count
		// of 3 and shows nothing. That gives 1 + 23 = 24 shows, six draws of 1:2:1, hence 6, 12
		// and 6.
		for (int k = 0; k < 23; k++) { m.ctrlShowInters(false, 0); UnityHost.Run(0.1f); }
		m.ctrlShowInters();
		UnityHost.Run(1);
		Assert.Equal(new[] { 6, 12, 6 }, new[] { Count("Nend: interstitial shown 9"), Count("i-mobile: full screen shown im"), Count("Zucks: interstitial shown zi") });
		Assert.True(AdsViewSeting.Instance.ShowIntersView);
		// With Nend and i-mobile disabled, any draw landing on them is redrawn. All 4 later shows
		// are Zucks: 6 + 4 = 10, and 24 + 4 = 28 in all.
		Inters.bUseNend = Inters.bUseIm = false;
		for (int k = 0; k < 4; k++) { m.ctrlShowInters(false, 0); UnityHost.Run(0.5f); }
		Assert.Equal(new[] { 28, 10 }, new[] { Count("shown"), Count("Zucks: interstitial shown zi") });
	}

	/// <summary>The wall shows; a video rewards only when asked, and the movie reloads after finishing and after failing.</summary>
	[Fact]
	public void WallAndVideoRewardOnlyWhenAskedAndReload()
	{
		Load("SceneTop");
		AdsManager.instance.ctrlShowWall();
		Assert.Equal(1, Count("i-mobile: full screen shown im-spot-wall"));
		AppMainManager app = AppMainManager.Instance;
		// With the lock set, the BtnVideo click must leave it set, since that video was not asked
		// to reward.
		app.Lock_AdsVideoFlg = true;
		Click("BtnVideo");
		Assert.True(app.Lock_AdsVideoFlg);
		AdsManager.instance.ctrlShowVideo_OnReward();
		UnityHost.Run(0.1f);
		Assert.False(app.Lock_AdsVideoFlg);
		// Both videos (button and OnReward) play and finish. The movie is prepared at start and
		// again after each finish, which makes 3.
		Assert.Equal(new[] { 2, 2, 3 }, new[] { Count("movie playing"), Count("movie finished"), Count("movie prepared") });
		// Simulates the movie plugin's FailedPlaying callback, which must trigger a fourth
		// prepare.
		AdsManager.instance.gameObject.SendMessage("MovieRewardCallback", new ArrayList { (int)AdfurikunMovieRewardUtility.ADF_MovieStatus.FailedPlaying, "adfuri-app-0001", "0" });
		Assert.Equal(4, Count("movie prepared"));
	}

	/// <summary>Each scene's banners and native icon after load, the icon following the screen aspect.</summary>
	[Theory]
	[InlineData(1080, 1920, true)]
	[InlineData(1200, 1920, false)]
	public void EachSceneSetsItsBannersAndTheIconByAspect(int width, int height, bool icon)
	{
		// 1080x1920 (9:16) shows the native icon; 1200x1920 does not.
		Screen.width = width;
		Screen.height = height;
		Load("SceneTop");
		Assert.Equal(icon, AdsViewSeting.Instance.AdsIconDisplaySizeViewFlg);
		Assert.Equal(new[] { true, false, true, icon }, Showing());
		Load("ScenePlay", 0.7f);
		Assert.Equal(new[] { false, false, false, false }, Showing());
		Load("SceneResults");
		Assert.Equal(new[] { true, false, false, icon }, Showing());
		Load("SceneIllustratedBook");
		Assert.Equal(new[] { true, false, false, icon }, Showing());
	}

	/// <summary>A resume after a pause shows an interstitial, skipped once after a share or an ad.</summary>
	[Fact]
	public void ResumeShowsAnIntersSkippedOnceAfterShareOrAd()
	{
		Load("SceneTop");
		// An unpause without a pause before it shows nothing.
		UnityHost.Pause(false);
		UnityHost.Run(1);
		Assert.Equal(0, Shown());
		Click("BtnTwitter");
		// The first resume after a share is skipped, and the next one shows. The same holds after
		// a video below.
		Resume();
		Assert.Equal(0, Shown());
		Resume();
		Assert.Equal(1, Shown());
		Click("BtnVideo");
		Resume();
		Assert.Equal(1, Shown());
		Resume();
		Assert.Equal(2, Shown());
	}
}
