/*
 * Exercises the game's scenes and components through the GameTest host. Each fact either loads a
 * scene or builds objects inside Scene, then drives them with clicks, SendMessage calls, touches
 * and UnityHost time steps. It then checks the log lines, object states and textures they leave
 * behind. Sharing, link and analytics checks compare exact sequences of prefixed log lines, so one
 * extra or missing line fails them. Component facts set private fields by name through Scenes.Set
 * and then step frames.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

public class PartsTests : GameTest
{
	/// <summary>
	/// Prefix shared by every expected store OpenURL line; the link facts append only the
	/// page-specific part.
	/// </summary>
	const string Store = "OpenURL: https://play.google.com/store/apps/";
	/// <summary>
	/// Suffix that every expected share text ends with; Share appends it after the per-screen text.
	/// </summary>
	const string Tail = "\t [Android]https://play.google.com/store/apps/details?id=com.example.animaltypes #診断心理テスト ";

	/// <summary>
	/// Creates a named object under parent, or at the root when parent is null, with a MeshRenderer
	/// using m as its shared material, so tests can compare material identity.
	/// </summary>
	static MeshRenderer R(string name, Transform parent, Material m)
	{
		GameObject g = new GameObject(name);
		g.transform.parent = parent;
		MeshRenderer r = g.AddComponent<MeshRenderer>();
		r.sharedMaterial = m;
		return r;
	}

	/// <summary>
	/// Destination of the shared picture; the share facts read it back and check whether it exists.
	/// </summary>
	static string Pic { get { return Application.persistentDataPath + "/PicSNSimg.png"; } }
	/// <summary>
	/// Keeps only SocialConnector log lines in log order, so Assert.Equal against Share also fails
	/// on duplicate shares.
	/// </summary>
	IEnumerable<string> Shares { get { return Log.Where(l => l.StartsWith("SocialConnector:")); } }
	/// <summary>
	/// Expected pair of log lines for one share: the text with Tail appended, then the picture path
	/// reported as existing.
	/// </summary>
	static string[] Share(string text) { return new[] { "SocialConnector: share text: " + text + Tail, "SocialConnector: share image: " + Pic + " (exists)" }; }

	/// <summary>
	/// Walks from the top scene through the book to result n, so the share button on the result
	/// page is present.
	/// </summary>
	void ToResult(int n) { Load("SceneTop"); Click("BtnBook", 2); Click("BtnResult" + n, 3); }

	// Result share: text n, Android URL, hashtag and a copy of Share_n.png; a second press while sharing is ignored.
	[Fact]
	public void ResultShareHandsTextUrlHashtagAndCopiedPicture()
	{
		// Result 3 selects both the expected text and Share_3.png for the byte comparison below.
		ToResult(3);
		// The first press goes through SendMessage and the second through Click while sharing is
		// still running; Shares holding a single pair proves the second press was dropped.
		Find("BtnShare").SendMessage("OnClick");
		Click("BtnShare", 0.5f);
		Assert.Equal(Share("我的结果是第3类型！"), Shares);
		// The picture handed to the share must be a byte-for-byte copy of the result's bundled
		// image.
		Assert.Equal(File.ReadAllBytes(Path.Combine(Application.dataPath, "StreamingAssets/SocialConnectorTexture/Share_3.png")), File.ReadAllBytes(Pic));
		// The flag is back on once sharing ends, allowing the next share.
		Assert.True(SocialManager.Instance.SNSshareFlg);
	}

	// Screenshot share: shows page 1 bare, captures, shares text 0, returns to the page it left.
	[Fact]
	public void ScreenshotShareCapturesSharesAndRestoresPage()
	{
		ToResult(2);
		// Moves to page 1, the page the screenshot must restore afterwards.
		Click("BtnNext", 1);
		GameResultManager g = GameResultManager.Instance;
		Find("BtnScreenshot").SendMessage("OnClick");
		// Right after the press, page 0 is shown and the pointer, back button and game buttons are
		// off, so the capture contains only the bare page.
		Assert.True(g.MoveObject_Parent[0].activeSelf);
		Assert.False(g.PointerSObj.activeSelf || g.goButtonBack.activeSelf || BtnActController.GameButtonFlg);
		UnityHost.Run(0.2f);
		Assert.Equal(Share("动物性格测试"), Shares);
		byte[] png = File.ReadAllBytes(Pic);
		// A PNG holds its width big-endian in bytes 16–19, and these two low bytes give it for
		// widths under 65536; for example 1920 is stored as 0x07, 0x80, and 7 << 8 | 128 = 1920.
		Assert.Equal(Screen.width, png[18] << 8 | png[19]);
		// After the capture, page 1 and every hidden control are back.
		Assert.True(g.MoveObject_Parent[1].activeSelf && g.PointerSObj.activeSelf && g.goButtonBack.activeSelf && BtnActController.GameButtonFlg);
		Assert.False(g.MoveObject_Parent[0].activeSelf);
		// The moving object is again at the x offset of page 1, not of page 0.
		Assert.Equal(-640f, g.MoveObj.transform.localPosition.x);
	}

	// A picture that cannot be read re-enables sharing, shares and writes nothing; the next share goes through.
	[Fact]
	public void MissingPictureReenablesSharingAndSharesNothing()
	{
		ToResult(4);
		// Points result 4 at a picture that cannot be read, so the load fails.
		SocialManager.Instance.PicturePath[4] = "Missing.png";
		Click("BtnShare", 0.5f);
		Assert.True(SocialManager.Instance.SNSshareFlg);
		Assert.Empty(Shares);
		// Exactly one error line, so the failed load is reported once and not retried.
		Assert.Equal(1, Count("DEBUG www.error"));
		Assert.False(File.Exists(Pic));
		// Restoring the path and sharing again proves the failure left the flag and state usable.
		SocialManager.Instance.PicturePath[4] = "Share_4.png";
		Click("BtnShare", 0.5f);
		Assert.Equal(Share("我的结果是第4类型！"), Shares);
	}

	// Twitter shares text 0; review, mail, wall and recommended open their addresses; each app banner its own event and address; labels.
	[Fact]
	public void LinksOpenTheirAddresses()
	{
		Load("SceneTop");
		// Each button is pressed once in this order; the OpenURL sequence below depends on it, and
		// the share button produces the only share.
		foreach (string b in new[] { "BtnTwitter", "BtnReviewUrl", "BtnMail", "BtnWall", "BtnRecommend" }) Click(b, 0.5f);
		Assert.Equal(Share("动物性格测试"), Shares);
		// Expected order: review page, mail with an escaped subject built from the product name,
		// then the wall and recommend buttons, which both open the same developer page.
		Assert.Equal(new[] { Store + "details?id=com.example.animaltypes", "OpenURL: mailto:support@example.com?subject=" + Uri.EscapeDataString("[問い合わせ:" + Application.productName + "(Android)]") + "&body=",
			Store + "developer?id=ExampleDeveloper", Store + "developer?id=ExampleDeveloper" }, Log.Where(l => l.StartsWith("OpenURL")));
		// Event names per banner, indexed by banner number minus one.
		string[] events = { "BubbleMea", "arisunoSeisin", "StarPrince" };
		for (int i = 1; i <= 3; i++)
		{
			Click("BtnAppBanner" + i, 0.5f);
			Assert.Equal("Analytics: ResultBanner_" + events[i - 1] + " Click=1", Log.Last(l => l.StartsWith("Analytics: ResultBanner_")));
			Assert.Equal(Store + "details?id=com.example.app" + i, Log.Last(l => l.StartsWith("OpenURL")));
		}
		// Each banner click logs exactly one analytics line, three in all.
		Assert.Equal(3, Count("Analytics: ResultBanner_"));
		// The label text for banner 2 is checked verbatim.
		Assert.Equal("▼推荐应用 2", Find("AppBannerInfo2").GetComponent<UILabel>().text);
	}

	// After the scene starts (sign-in) a reported score loads back, and the achievement is reported.
	[Fact]
	public void LeaderboardScoreLoadsBackAndAchievementReported()
	{
		Load("SceneTop");
		// Loading the scene performs sign-in, which the report and load need; the loaded value
		// must equal the reported 1234.
		SocialGameCenter.ReportScore(1234);
		Assert.Equal(1234, SocialGameCenter.LoadScores());
		Assert.Contains("PUSH Score OK", Log);
		Assert.Contains("Social: achievement Achievement01 100%", Log);
	}

	// AudioManager: stop by type / name / all (NotBatchControl kept unless forced), length, fade stop, stop cancelling a fade, destroy, the 20-slot pool.
	[Fact]
	public void AudioManagerPlaysStopsFadesAndPoolsSlots()
	{
		AudioManager am = null;
		Scene(() => am = new GameObject("A").AddComponent<AudioManager>(), 1f / 60);
		// The third argument marks BGM_Top as kept by the plain _Stop() and _Destroy() calls,
		// which only the forced overloads remove.
		am._SetData("BGM_Top", enumSoundType.BGM, true);
		am._SetData("BGM_Results", enumSoundType.BGM);
		am._SetData("SE_Button", enumSoundType.SE, false, 1f, false);
		Func<string, bool> on = am._ReturnSoundisPlay;
		Func<string, float> len = am._ReturnSoundLength;
		foreach (string s in new[] { "BGM_Top", "BGM_Results", "SE_Button" }) am._Play(s);
		// Stopping by type SE leaves both BGM tracks playing.
		am._Stop(enumSoundType.SE);
		Assert.True(!on("SE_Button") && on("BGM_Results"));
		am._Stop("BGM_Results");
		Assert.False(on("BGM_Results"));
		am._Play("BGM_Results");
		// Stop-all without force stops BGM_Results but keeps BGM_Top; _Stop(true) then stops it
		// too.
		am._Stop();
		Assert.True(on("BGM_Top") && !on("BGM_Results"));
		am._Stop(true);
		Assert.False(on("BGM_Top"));
		Assert.True(len("SE_Button") > 0.1f);
		am._Play("SE_Button");
		// Running 0.05 s short of the clip length keeps it playing; 0.1 s more passes its end and
		// it stops by itself.
		UnityHost.Run(len("SE_Button") - 0.05f);
		Assert.True(on("SE_Button"));
		UnityHost.Run(0.1f);
		Assert.False(on("SE_Button"));

		// Index 1 is the second slot, filled by BGM_Results, the second clip registered.
		AudioSource src = am.GetComponentsInChildren<AudioSource>()[1];
		for (int i = 0; i < 2; i++)
		{
			am._Play("BGM_Results");
			// A 1 s fade stop: halfway through, the volume is about 0.5 and the track still plays.
			// The first pass runs past the end and must be stopped; the second checks that it is
			// still playing at the halfway point.
			am._StopEffect("BGM_Results", 1f);
			UnityHost.Run(0.5f);
			Assert.True(on("BGM_Results") && Math.Abs(src.volume - 0.5f) < 0.05f);
			if (i == 0) UnityHost.Run(0.6f);
			Assert.NotEqual(i == 0, on("BGM_Results"));
		}
		// An explicit stop during the fade cancels it and restores full volume, so the next play
		// runs a full second without fading out.
		am._Stop("BGM_Results");
		Assert.Equal(1f, src.volume);
		am._Play("BGM_Results");
		UnityHost.Run(1f);
		Assert.True(on("BGM_Results"));

		am._Destroy("SE_Button");
		// Destroy takes effect after a frame; a destroyed or unknown name reports length 0.
		UnityHost.Frame();
		Assert.Equal(0f, len("SE_Button"));
		// Pool of 20 slots: BGM_Top and BGM_Results plus 17 new ones make 19. Re-adding BGM_Top
		// takes no new slot, SE_NadeNade fills the 20th, and SE_Button gets none.
		for (int i = 0; i < 17; i++) am._SetData("N" + i);
		foreach (string s in new[] { "BGM_Top", "SE_NadeNade", "SE_Button" }) am._SetData(s);
		Assert.True(len("SE_NadeNade") > 0f && len("SE_Button") == 0f);
		// Unforced destroy keeps only BGM_Top, which frees room for SE_Button again.
		am._Destroy();
		Assert.True(len("BGM_Top") > 0f && len("BGM_Results") == 0f);
		am._SetData("SE_Button");
		Assert.True(len("SE_Button") > 0f);
		am._Destroy(true);
		Assert.Equal(0f, len("BGM_Top"));
	}

	// Stroking: particles, smile, SE until released, not while locked; touches: at most five particles, removed once spent.
	[Fact]
	public void StrokingAndTouchEffects()
	{
		Load("SceneTop");
		GameObject c = Find("Character");
		ParticleSystem ps = Find("NadeEmitter").GetComponent<ParticleSystem>();
		tk2dSpriteAnimator face = Find("Face").GetComponent<tk2dSpriteAnimator>();
		Assert.False(ps.enableEmission);
		// While the button lock is on, pressing the character starts nothing, no particles and no
		// face clip.
		BtnActController.ButtonPushFlag(false);
		c.SendMessage("OnPress", true);
		Assert.False(ps.enableEmission);
		Assert.Null(face.CurrentClip);
		BtnActController.ButtonPushFlag(true);
		c.SendMessage("OnPress", true);
		Assert.True(ps.enableEmission);
		Assert.Equal("Face_Smile", face.CurrentClip.name);
		// Release stops emission, returns the face to normal and stops the SE. The single play and
		// stop lines show the locked press never reached audio.
		c.SendMessage("OnPress", false);
		Assert.False(ps.enableEmission);
		Assert.Equal("Face_Normal", face.CurrentClip.name);
		Assert.Equal(1, Count("Audio: play SE_NadeNade"));
		Assert.Equal(1, Count("Audio: stop SE_NadeNade"));

		Transform parent = Find("TouchParticles").transform;
		// Six touches on six frames leave only five particles, so the sixth touch is dropped or
		// replaces one.
		for (int i = 0; i < 6; i++) { UnityHost.Touch(100, 200); UnityHost.Frame(); }
		Assert.Equal(5, parent.childCount);
		// Touch coordinates (100, 200) map to this world position for the first particle.
		Assert.Equal(new Vector3(-220, -368, 0), parent.GetChild(0).position);
		// Particles survive 1.5 s and are all removed by 2.5 s.
		UnityHost.Run(1.5f);
		Assert.Equal(5, parent.childCount);
		UnityHost.Run(1f);
		Assert.Equal(0, parent.childCount);
	}

	// AnimationSprite loops its frames, AnimationSpriteMini loops or stops at the end and halts on Stop, RandomSpriteChange picks only prefixed sprites.
	[Fact]
	public void SpriteAnimationsCycleFrames()
	{
		UISprite[] sp = new UISprite[4];
		RandomSpriteChange rc = null;
		Scene(() =>
		{
			for (int i = 0; i < 4; i++) sp[i] = new GameObject("S" + i).AddComponent<UISprite>();
			AnimationSprite a = sp[0].gameObject.AddComponent<AnimationSprite>();
			a.uisObj = new[] { sp[0] };
			// One sprite with two frames of 0.5 s each; 80 frames at 1/60 s is about 1.33 s,
			// giving a0, a1, a0.
			a.sSpriteName = new[] { new[] { "a0", "a1" } };
			a.fSpriteTime = new[] { new[] { 0.5f, 0.5f } };
			for (int i = 1; i < 3; i++)
			{
				AnimationSpriteMini mini = sp[i].gameObject.AddComponent<AnimationSpriteMini>();
				Scenes.Set(mini, "uisObj", sp[i]);
				Scenes.Set(mini, "sSpriteName", new[] { "m0", "m1", "m2" });
				Scenes.Set(mini, "fSpriteTime", new[] { 5f, 5f, 5f });
				// Only the first mini loops; the second must stop on its last frame, m2.
				Scenes.Set(mini, "LoopFlg", i == 1);
			}
			sp[3].atlas = new GameObject("Atlas").AddComponent<UIAtlas>();
			foreach (string n in new[] { "Eye_2", "Mouth", "Eye_1" }) sp[3].atlas.spriteList.Add(new UISpriteData { name = n });
			rc = sp[3].gameObject.AddComponent<RandomSpriteChange>();
			Scenes.Set(rc, "OneSpriteName", "Eye");
			// Only names starting with "Eye" may be picked; Mouth must never appear.
			Scenes.Set(rc, "SwitchTime", 0.01f);
		}, 1f / 60);
		// Each sequence starts as a single space and gains a name only when it changes. A null
		// name on the first frame adds just a space, which explains the leading double space
		// below.
		string[] seq = { " ", " ", " " };
		HashSet<string> picked = new HashSet<string>();
		for (int f = 0; f < 80; f++)
		{
			UnityHost.Frame();
			for (int k = 0; k < 3; k++) if (!seq[k].EndsWith(" " + sp[k].spriteName + " ")) seq[k] += sp[k].spriteName + " ";
			picked.Add(sp[3].spriteName);
		}
		Assert.Equal(" a0 a1 a0 ", seq[0]);
		Assert.Equal("  m1 m2 m0 m1 m2 m0 ", seq[1]);
		Assert.Equal("  m1 m2 ", seq[2]);
		// Nulls from before the first pick are ignored; both Eye sprites must appear and nothing
		// else.
		Assert.Equal(new[] { "Eye_1", "Eye_2" }, picked.Where(n => n != null).OrderBy(n => n));
		// After Stop and Pause, neither sprite may change over 30 frames.
		sp[1].GetComponent<AnimationSpriteMini>().SpriteAnime_Stop();
		rc.Pause();
		string m = sp[1].spriteName, r = sp[3].spriteName;
		for (int f = 0; f < 30; f++)
		{
			UnityHost.Frame();
			Assert.Equal(m + r, sp[1].spriteName + sp[3].spriteName);
		}
	}

	// Animation_SpriteAnimation_Loop plays start then end with its SE, then hides and stops the SE; a restart while playing is ignored; LoopTime caps a looping clip.
	[Fact]
	public void LoopAnimationStartEndHidden()
	{
		Animation_SpriteAnimation_Loop l = null;
		tk2dSpriteAnimator an = null;
		MeshRenderer mr = null;
		Scene(() =>
		{
			GameObject go = new GameObject("L");
			an = go.AddComponent<tk2dSpriteAnimator>();
			mr = go.AddComponent<MeshRenderer>();
			l = go.AddComponent<Animation_SpriteAnimation_Loop>();
			Scenes.Set(l, "tk2SpAmS", an);
			Scenes.Set(l, "Mesh_r", mr);
			Scenes.Set(l, "StartAmName", "Open");
			Scenes.Set(l, "NextEndAmName", "Close");
			Scenes.Set(l, "PlaySEName", "SE_Button");
			new GameObject("M").AddComponent<Animation_Manager>();
			new GameObject("A").AddComponent<AudioManager>();
		}, 1f / 60);
		// The renderer starts hidden and is shown only while an animation plays.
		Assert.False(mr.enabled);
		AudioManager.Instance._SetData("SE_Button", enumSoundType.SE);
		l.tl2d_SpriteAnimationSwitchPlay(1);
		// The second call while playing is ignored; only one "play Open" is logged.
		l.tl2d_SpriteAnimationSwitchPlay(1);
		Assert.True(mr.enabled && AudioManager.Instance._ReturnSoundisPlay("SE_Button"));
		Assert.Equal("Open", an.CurrentClip.name);
		// After 1.2 s the start clip has given way to the end clip, with the SE still playing.
		UnityHost.Run(1.2f);
		Assert.Equal("Close", an.CurrentClip.name);
		Assert.True(mr.enabled && AudioManager.Instance._ReturnSoundisPlay("SE_Button"));
		UnityHost.Run(1f);
		// After the end clip, the object is hidden, the animator stopped and the SE stopped
		// together.
		Assert.False(mr.enabled || an.Playing || AudioManager.Instance._ReturnSoundisPlay("SE_Button"));
		Assert.Equal(1, Count("tk2d: play Open"));
		an.loop = true;
		// With a looping clip, LoopTime 30 still moves it to the end clip within 0.6 s and hides
		// it within 1.2 s.
		Scenes.Set(l, "LoopTime", 30);
		l.tl2d_SpriteAnimationSwitchPlay(1);
		UnityHost.Run(0.6f);
		Assert.Equal("Close", an.CurrentClip.name);
		UnityHost.Run(0.6f);
		Assert.False(mr.enabled);
		l.tl2d_SpriteAnimationSwitchPlay(1);
		// Stopping straight after a restart stops the run before its end clip, so only two Close
		// plays are counted.
		l.tl2d_SpriteAnimationStop();
		UnityHost.Run(1.2f);
		Assert.Equal(2, Count("tk2d: play Close"));
	}

	// RandomiTween keeps moving each object to new points within ±MaxWide / ±MaxHigh of its start.
	[Fact]
	public void RandomiTweenStaysInRange()
	{
		GameObject t = null;
		Scene(() =>
		{
			t = new GameObject("T");
			t.transform.localPosition = new Vector3(100, 50, 0);
			RandomiTween r = new GameObject("R").AddComponent<RandomiTween>();
			Scenes.Set(r, "MaxWide", 20);
			Scenes.Set(r, "MaxHigh", 10);
			Scenes.Set(r, "MinSpeed", 200f);
			Scenes.Set(r, "MaxSpeed", 400f);
			Scenes.Set(r, "InstObjs", new List<GameObject> { t });
		}, 1f / 60);
		HashSet<float> xs = new HashSet<float>();
		for (int f = 0; f < 300; f++)
		{
			UnityHost.Frame();
			Vector3 p = t.transform.localPosition;
			// Start (100, 50) with MaxWide 20 and MaxHigh 10 gives x within 80–120 and y within
			// 40–60 on every frame.
			Assert.InRange(p.x, 80f, 120f);
			Assert.InRange(p.y, 40f, 60f);
			if (f > 250) xs.Add(p.x);
		}
		// More than 40 distinct x values over the last 49 frames show the tween keeps picking new
		// targets.
		Assert.True(xs.Count > 40);
	}

	// Material swap A↔B (inactive children too, others kept), NGUI_Render front/back/default, RenderFrontThanNGUI on direct children, ParticleLayer on shared materials.
	[Fact]
	public void RenderingQueuesAndMaterials()
	{
		Material a = new Material("A"), b = new Material("B"), x = new Material("X"), q = new Material("Q"), p = new Material("P");
		MeshRenderer[] r = new MeshRenderer[10];
		Animation_changeMaterial cm = null;
		ParticleLayer pl = null;
		Scene(() =>
		{
			GameObject root = new GameObject("CM");
			cm = root.AddComponent<Animation_changeMaterial>();
			// The material pair type is nested and non-public, so it is created and put in an
			// array through reflection.
			Type ct = typeof(Animation_changeMaterial).GetNestedType("Class_Materials", BindingFlags.NonPublic);
			object pair = Activator.CreateInstance(ct);
			Scenes.Set(pair, "Material_A", a);
			Scenes.Set(pair, "Material_B", b);
			Array arr = Array.CreateInstance(ct, 1);
			arr.SetValue(pair, 0);
			Scenes.Set(cm, "C_Materials", arr);
			r[0] = R("c0", root.transform, a);
			r[1] = R("c1", r[0].transform, a);
			// The inactive grandchild must be swapped too; the renderer with X is left alone.
			r[1].gameObject.SetActive(false);
			r[2] = R("c2", root.transform, x);
			for (int i = 0; i < 3; i++)
			{
				r[3 + i] = R("N" + i, null, q);
				r[3 + i].gameObject.AddComponent<NGUI_Render>().RenderType = (EnumRenderType)i;
			}
			R("Nc", r[4].transform, q);
			r[6] = R("F", null, q);
			r[6].gameObject.AddComponent<RenderFrontThanNGUI>();
			r[7] = R("Fc", r[6].transform, q);
			r[8] = R("Fcc", r[7].transform, q);
			pl = new GameObject("PL").AddComponent<ParticleLayer>();
			r[9] = R("Pc", pl.transform, p);
			r[9].gameObject.AddComponent<ParticleSystem>();
		}, 1f / 60);
		cm.ChangeMaterial(Animation_changeMaterial.enum_MaterialType.Material_B);
		Assert.Equal(new[] { b, b, x }, r.Take(3).Select(m => m.sharedMaterial));
		cm.ChangeMaterial(Animation_changeMaterial.enum_MaterialType.Material_A);
		Assert.Equal(new[] { a, a, x }, r.Take(3).Select(m => m.sharedMaterial));
		// Type 0 keeps the shared material q; other renderers that change queue must do so without
		// touching q, which stays at 2000.
		Assert.Same(q, r[3].sharedMaterial);
		// Order checked: type 1 and its child 5000, type 2 0, the RenderFrontThanNGUI object and
		// its direct child 4000, and the grandchild still q's 2000.
		Assert.Equal(new[] { 5000, 5000, 0, 4000, 4000, 2000 }, new[] { 4, 0, 5, 6, 7, 8 }.Select(i => (i > 0 ? r[i] : r[4].transform.GetChild(0).GetComponent<Renderer>()).sharedMaterial.renderQueue));
		Assert.Equal(2000, q.renderQueue);
		pl.set_Layer(7);
		// Layer 7 sets the shared particle material to 3007 and the sorting order to 30001, and
		// logs the queue.
		Assert.Equal(3007, p.renderQueue);
		Assert.Equal(30001, r[9].sortingOrder);
		Assert.Contains("material.renderQueue=3007", Log);
	}

	// NGUI_GradateImage box-blurs a copy (edges kept), TextureFilter_Test swaps in a white Gaussian alpha blur (edges not clamped), DebugScript shows used / system MB.
	[Fact]
	public void ImageFiltersAndMemoryLabel()
	{
		Texture2D box = new Texture2D(5, 5), dot = new Texture2D(7, 7), full = new Texture2D(7, 7);
		// One white pixel at (1, 1): a degree-1 box blur spreads 1/9 of it to every interior pixel
		// within one step. Edge pixels like (0, 0) are kept as they were.
		box.SetPixel(1, 1, new Color(1, 1, 1, 1));
		dot.SetPixel(3, 3, new Color(1, 0, 0, 1));
		full.SetPixels(Enumerable.Repeat(new Color(0, 0, 0, 1), 49).ToArray());
		UISprite bs = null;
		Material[] ms = { new Material("D") { mainTexture = dot }, new Material("F") { mainTexture = full } };
		UILabel label = null;
		Scene(() =>
		{
			bs = new GameObject("B").AddComponent<UISprite>();
			bs.mainTexture = box;
			bs.gameObject.AddComponent<NGUI_GradateImage>().degree = 1;
			new GameObject("TF").AddComponent<TextureFilter>();
			foreach (Material m in ms)
			{
				GameObject g = new GameObject("G");
				g.AddComponent<UISprite>().material = m;
				g.AddComponent<TextureFilter_Test>();
			}
			GameObject d = new GameObject("D");
			label = d.AddComponent<UILabel>();
			d.AddComponent<DebugScript>().setobj = d;
		}, 1f / 60);
		Texture2D bt = (Texture2D)bs.mainTexture, dt = (Texture2D)ms[0].mainTexture, ft = (Texture2D)ms[1].mainTexture;
		// The blur writes a new texture and leaves the source unchanged.
		Assert.NotSame(box, bt);
		Assert.Equal(1 / 9f, bt.GetPixel(1, 1).r, 5);
		Assert.Equal(1 / 9f, bt.GetPixel(2, 2).r, 5);
		Assert.Equal(1 / 9f, bt.GetPixel(2, 2).a, 5);
		Assert.Equal(0f, bt.GetPixel(0, 0).r);
		// A red dot under a unit-sigma Gaussian: centre alpha 1/(2π) ≈ 0.159155, and one step away
		// 0.159155·e^-0.5 ≈ 0.096532. Colour turns white, so g is 1.
		Assert.Equal(0.159155f, dt.GetPixel(3, 3).a, 5);
		Assert.Equal(0.096532f, dt.GetPixel(4, 3).a, 5);
		Assert.Equal(1f, dt.GetPixel(3, 3).g);
		// A fully opaque image sums almost all kernel weight at the centre. At the corner, outside
		// samples add nothing: about (0.5 + 0.5·0.399)² ≈ 0.489.
		Assert.Equal(0.999459f, ft.GetPixel(3, 3).a, 5);
		Assert.Equal(0.489071f, ft.GetPixel(0, 0).a, 5);
		// Label format is used MB, then " / ", then system MB; used memory must be at least 1 and
		// within 64 MB above the managed heap.
		string[] mem = label.text.Split(" / ");
		Assert.Equal(SystemInfo.systemMemorySize + " MB", mem[1]);
		Assert.InRange(long.Parse(mem[0]), 1, GC.GetTotalMemory(false) / 1048576 + 64);
	}
}
