/*
 * Flow tests for scene changes, app and game buttons, fades, audio and the result pages, run
 * through UnityHost frames. They check log lines, NGUI widget state and BtnActController's static
 * button locks. Inters counts interstitials from the log, Fx finds a spawned fade effect, and
 * Unlocked needs both lock flags set.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class FlowTests : GameTest
{
	/// <summary>
	/// Matches "Zucks: interstitial shown zi" because "interstitial" contains "inters", and
	/// i-mobile's "shown im-spot-inters" too. The leading space keeps out lines beginning with
	/// "shown".
	/// </summary>
	int Inters() { return Log.Count(l => l.Contains(" shown") && l.Contains("inters")); }

	static UIWidget Fx(string name)
	{
		// Effects are spawned as "(Clone)" children of EffectPanel. FindChild looks only at direct
		// children, and a removed fade gives null.
		Transform t = Find("EffectPanel").transform.FindChild(name + "(Clone)");
		return t == null ? null : t.GetComponent<UIWidget>();
	}

	static bool Unlocked() { return BtnActController.AppButtonFlg && BtnActController.GameButtonFlg; }

	/// Top scene: black fade-in removed, BGM_Top, buttons unlocked; the interstitial on the second visit only.
	[Fact]
	public void TopSceneFadesInPlaysBgmUnlocksAndShowsIntersOnSecondVisitOnly()
	{
		Application.LoadLevel("SceneTop");
		// The black fade starts opaque, is partway at 0.4 s and has been removed by 1.4 s.
		Assert.Equal(1f, Fx("Effect_Brack").alpha);
		UnityHost.Run(0.4f);
		Assert.InRange(Fx("Effect_Brack").alpha, 0.1f, 0.9f);
		UnityHost.Run(1f);
		Assert.Null(Fx("Effect_Brack"));
		Assert.True(AudioManager.Instance._ReturnSoundisPlay("BGM_Top"));
		Assert.Equal(0, Inters());
		// Book and back to the title make the second visit, and its interstitial appears only
		// after the extra 0.4 s.
		Click("BtnBook", 2f);
		Click("BtnTitle", 1.4f);
		Assert.Equal(0, Inters());
		UnityHost.Run(0.4f);
		Assert.Equal("SceneTop", Application.loadedLevelName);
		Assert.True(Unlocked());
		Assert.True(AudioManager.Instance._ReturnSoundisPlay("BGM_Top"));
		Assert.Equal(1, Inters());
	}

	/// An app button: SE, BGM stopped, lock, black fade after the SE, then the load; a click while locked is ignored.
	[Fact]
	public void AppButtonPlaysSeStopsBgmFadesThenLoadsAndIgnoresClicksWhileLocked()
	{
		Load("SceneTop", 1.5f);
		// Both clicks land in the same frame, so the second one meets the lock and plays no second
		// SE or load.
		Find("BtnStart").SendMessage("OnClick");
		Find("BtnBook").SendMessage("OnClick");
		UnityHost.Frame();
		Assert.Equal(1, Count("Audio: play SE_Button"));
		Assert.Equal(1, Count("Audio: stop BGM_Top"));
		Assert.False(AudioManager.Instance._ReturnSoundisPlay("BGM_Top"));
		Assert.False(BtnActController.AppButtonFlg || BtnActController.GameButtonFlg);
		Assert.Null(Fx("Effect_Brack"));
		// The black fade begins only after the SE, at about 0.8 s. The load follows by 1.4 s, and
		// the extra 0.3 s shows no second load.
		UnityHost.Run(0.8f);
		Assert.InRange(Fx("Effect_Brack").alpha, 0.1f, 0.9f);
		Assert.Equal("SceneTop", Application.loadedLevelName);
		UnityHost.Run(0.6f);
		Assert.Equal("ScenePlay", Application.loadedLevelName);
		UnityHost.Run(0.3f);
		Assert.Equal("ScenePlay", Application.loadedLevelName);
		Assert.Equal(1, Count("Audio: play SE_Button"));
	}

	/// Game buttons reach AppManager, MainPanel and a chosen object with no, int, string and string-array arguments; the lock and its bypass.
	[Fact]
	public void GameButtonDispatchesToEachTargetWithEachArgumentKind()
	{
		// B3 passes 7, and the test expects Extension7 to load, so an empty scene of that name is
		// registered.
		UnityHost.RegisterScene("Extension7", () => { });
		Scene(() =>
		{
			Scenes.BuildTop();
			GameButtonManager b = new GameObject("B1").AddComponent<GameButtonManager>();
			b.TargetType = GameButtonManager.enumTargetType.MainPanel;
			b.functionName = "GoodAdTest";
			b = new GameObject("B2").AddComponent<GameButtonManager>();
			b.functionName = "_Play";
			b.ArgumentUseFlg = b.DoNotUseflags = true;
			b.strArgument = "SE_Button";
			b = new GameObject("B3").AddComponent<GameButtonManager>();
			b.TargetType = GameButtonManager.enumTargetType.ObjectSelect;
			b.TargetObj = Find("AdsManager");
			b.functionName = "testMoveScene";
			b.ArgumentUseFlg = b.arrFlg = true;
			b.intArgument = 7;
			b.strArgument = "x";
		}, 1f);
		// With the lock off, BtnWebView and B1 are ignored. B2 still plays, since DoNotUseflags
		// lets it bypass the lock.
		BtnActController.ButtonPushFlag(false);
		Click("BtnWebView");
		Click("B1");
		Assert.False(BtnActController.WebViewFlg);
		Assert.DoesNotContain("GoodAdTest", Log);
		Click("B2");
		Assert.Equal(1, Count("Audio: play SE_Button"));
		BtnActController.ButtonPushFlag(true);
		Click("BtnWebView");
		Assert.True(BtnActController.WebViewFlg);
		Click("BtnAppBanner2");
		Assert.Contains("OpenURL: https://play.google.com/store/apps/details?id=com.example.app2", Log);
		// The store link also logs one analytics event for that banner.
		Assert.Equal(1, Count("Analytics: ResultBanner_arisunoSeisin"));
		Click("B1");
		Assert.Contains("GoodAdTest", Log);
		Click("B3");
		Assert.Equal("Extension7", Application.loadedLevelName);
		// WebViewFlg is static, so it is cleared to keep later tests from inheriting it.
		BtnActController.WebViewFlg = false;
	}

	/// ScenePlay: the gauge fills from 0 to 1 in ResultLoad's 4 seconds, then a white fade, then SceneResults.
	[Fact]
	public void LoadingGaugeFillsFadesWhiteAndLoadsResults()
	{
		Load("SceneTop", 1.5f);
		Find("BtnStart").SendMessage("OnClick");
		// Waits at most 200 frames for the Start click to reach ScenePlay.
		for (int i = 0; i < 200 && Application.loadedLevelName != "ScenePlay"; i++) UnityHost.Frame();
		UISprite gauge = Find("LoadGage").GetComponent<UISprite>();
		List<float> fills = new List<float>();
		for (int i = 0; i < 270; i++)
		{
			UnityHost.Frame();
			fills.Add(gauge.fillAmount);
			// At frame 180 the gauge is not yet full and no white fade has started.
			if (i == 180) Assert.True(fills[i] < 1f && Fx("Effect_White") == null);
		}
		Assert.InRange(fills[0], 0f, 0.1f);
		// Each pair of neighbouring frames must not decrease, so the fill only grows.
		Assert.True(fills.Zip(fills.Skip(1), (a, b) => a <= b).All(x => x));
		Assert.Equal(1f, gauge.fillAmount);
		Assert.InRange(Fx("Effect_White").alpha, 0.1f, 0.9f);
		Assert.Equal("ScenePlay", Application.loadedLevelName);
		UnityHost.Run(0.5f);
		Assert.Equal("SceneResults", Application.loadedLevelName);
	}

	/// Result screen: result 0 from ScenePlay falls back to type 1 and 60; result 3 from the book shows its sprite, CSV texts, slider and number.
	[Fact]
	public void ResultScreenShowsStoredResultAndFallsBackForResultZero()
	{
		// LoadResultsText is static and would persist between tests, so it is nulled before the
		// scene loads.
		GameManager.LoadResultsText = null;
		string[] csv = File.ReadAllLines(Path.Combine(Application.dataPath, "Resources", "CSV", "ResultsText.csv"))
			.Select(l => l.Trim().Split(',')[1].Replace('@', '\n')).ToArray();
		Load("SceneTop", 1.5f);
		Click("BtnStart", 8f);
		GameResultManager r = GameResultManager.Instance;
		Assert.Equal("Result_TypeA", r.uisText_Type.spriteName);
		Assert.Equal(csv[0], r.uilText_information_1.text);
		Assert.Equal(csv[1], r.uilText_information_2.text);
		// Result 0 falls back to 60, shown as 0.6 on the slider and "60" as text.
		Assert.Equal(0.6f, r.UISlider_Color.value, 4);
		Assert.Equal("60", r.uilText_Numeric.text);
		// Stores 73 as the third result, which BtnResult3 shows as 0.73 and "73".
		PreviewLabs.PlayerPrefs.SetInt(PrefsDataName._int_ResultValue[2], 73);
		Click("BtnTitle", 2f);
		Click("BtnBook", 2f);
		Click("BtnResult3", 2f);
		r = GameResultManager.Instance;
		Assert.Equal("Result_TypeC", r.uisText_Type.spriteName);
		// Guards that the '@' replacement is actually exercised by this result.
		Assert.Contains("\n", csv[4]);
		Assert.Equal(csv[4], r.uilText_information_1.text);
		Assert.Equal(csv[5], r.uilText_information_2.text);
		Assert.Equal(0.73f, r.UISlider_Color.value, 4);
		Assert.Equal("73", r.uilText_Numeric.text);
	}

	/// Result pages: bounds, back/next visibility, banner 2 only on page 3, the interstitial on the first visit to page 4.
	[Fact]
	public void ResultPagesKeepBoundsShowBanner2OnPage3AndIntersOnceOnPage4()
	{
		Load("SceneTop", 1.5f);
		Click("BtnStart", 8f);
		GameObject main = Find("MainPanel");
		string[] pages = { "Page1", "Page2", "Page3", "Page4" };
		System.Action<int, bool, bool, bool> at = (p, back, next, b2) =>
		{
			Assert.Equal(new[] { pages[p] }, pages.Where(n => Find(n) != null));
			Assert.Equal(back, Find("BtnBack") != null);
			Assert.Equal(next, Find("BtnNext") != null);
			// Banner 2 logs as Nend spot 1001 or Zucks "banner-2". Its latest line, ignoring
			// "loaded", decides whether it counts as showing.
			string l = Log.LastOrDefault(s => (s.Contains(" 1001") || s.Contains("banner-2")) && !s.Contains("loaded"));
			Assert.Equal(b2, l != null && l.Contains("shown"));
		};
		at(0, false, true, false);
		int se = Count("play SE_Button");
		// Back on page 1 is ignored and Next on page 4 below is ignored too. The SE count rises
		// only by the three Next clicks.
		main.SendMessage("BackButtonPUSH");
		UnityHost.Run(1f);
		at(0, false, true, false);
		Click("BtnNext", 1f);
		at(1, true, true, false);
		Click("BtnNext", 1f);
		at(2, true, true, true);
		Assert.Equal(0, Inters());
		Click("BtnNext", 1f);
		at(3, true, false, false);
		Assert.Equal(1, Inters());
		main.SendMessage("NextButtonPUSH");
		UnityHost.Run(1f);
		at(3, true, false, false);
		Assert.Equal(se + 3, Count("play SE_Button"));
		Click("BtnBack", 1f);
		at(2, true, true, true);
		Click("BtnNext", 1f);
		at(3, true, false, false);
		// Returning to page 4 does not show a second interstitial.
		Assert.Equal(1, Inters());
	}

	/// Guidance 1 shows an interstitial and unlocks without a fade; 2 and 3 open their prefabs under _SettingObject.
	[Fact]
	public void GuidanceShowsIntersOrOpensItsScreen()
	{
		Load("SceneTop", 1.5f);
		Transform setting = Find("_SettingObject").transform;
		// BtnReview is guidance 1: locked at once, then after 1 s an interstitial, unlocked, BGM
		// still playing and no black fade.
		Find("BtnReview").SendMessage("OnClick");
		Assert.False(Unlocked());
		UnityHost.Run(1f);
		Assert.Equal(1, Inters());
		Assert.True(Unlocked());
		Assert.True(AudioManager.Instance._ReturnSoundisPlay("BGM_Top"));
		Assert.Null(Fx("Effect_Brack"));
		Click("BtnGallery", 1f);
		Assert.False(BtnActController.AppButtonFlg);
		Assert.Equal(new Vector3(0, -55, 0), setting.FindChild("Guidance_Gyallery(Clone)").localPosition);
		// Gallery leaves AppButtonFlg locked, so it is released by hand before Staff. Both screens
		// then sit under _SettingObject, and the scene has not changed.
		BtnActController.ButtonPushFlag(true);
		Click("BtnStaff", 1f);
		Assert.Equal(Vector3.one, setting.FindChild("Guidance_Staff(Clone)").localScale);
		Assert.Equal(2, setting.childCount);
		Assert.Equal("SceneTop", Application.loadedLevelName);
	}
}
