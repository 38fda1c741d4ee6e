/*
 * Xunit checks of menu-scene scripts: the About panel, age-adaptation reports, company lookup,
 * unlocks bought with a video, two countdown timers and animation-event hooks. Serve starts a
 * local HttpListener on a free loopback port and sets UNITY_WWW_ORIGIN, so the WWW stub sends the
 * About panel's text requests to it. FramesUntil steps frames while those requests run on other
 * threads. SDK answers are set through UnityCallSDK.ReturnStrings, and reports are read back from
 * UnityCallSDK.SentAds.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using UnityEngine;
using Xunit;

public class MenuTests
{
	private static HttpListener Serve()
	{
		// Port 0 makes the system pick a free port; the probe is stopped so that HttpListener can
		// bind that same port.
		TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
		probe.Start();
		string origin = "http://127.0.0.1:" + ((IPEndPoint)probe.LocalEndpoint).Port + "/";
		probe.Stop();
		HttpListener server = new HttpListener();
		server.Prefixes.Add(origin);
		server.Start();
		Environment.SetEnvironmentVariable("UNITY_WWW_ORIGIN", origin);
		// The background loop answers the two text paths with "terms" and "privacy", and anything
		// else with 404 and an empty body. GetContext throws once the listener stops; the catch
		// swallows that, and the loop then ends because IsListening is false.
		Task.Run(() =>
		{
			while (server.IsListening)
			{
				try
				{
					HttpListenerContext context = server.GetContext();
					string path = context.Request.Url.AbsolutePath;
					string body = path == "/apk/raw/cchl/yhxy.txt" ? "terms" : path == "/apk/raw/cchl/yszc.txt" ? "privacy" : null;
					context.Response.StatusCode = body == null ? 404 : 200;
					byte[] bytes = Encoding.UTF8.GetBytes(body ?? "");
					context.Response.OutputStream.Write(bytes, 0, bytes.Length);
					context.Response.Close();
				}
				catch (Exception)
				{
				}
			}
		});
		return server;
	}

	/// <summary>
	/// The condition is checked before each frame. The 10 ms sleep gives the HTTP work time to
	/// finish, and hitting the limit returns without failing.
	/// </summary>
	private static void FramesUntil(Func<bool> done, int most = 300)
	{
		for (int i = 0; i < most && !done(); i++)
		{
			Play.Frames(1);
			Thread.Sleep(10);
		}
	}

	[Fact]
	public void AboutShowsTheCompanyFetchesItsTextsSizesThemAndFollowsTheSdkFlags()
	{
		HttpListener server = Serve();
		try
		{
			Play.Fresh("menu");
			Singleton<UnityCallSDK>.Instance.companyName = "melvolix games";
			// With answers 100 = "1" and 902 = "0", this run expects the company line, both
			// fetched texts, iphon shown and more hidden.
			UnityCallSDK.ReturnStrings["100"] = "1";
			UnityCallSDK.ReturnStrings["902"] = "0";
			About about = Scenes.Get<About>("About");
			// Waits until both texts are set, for at most 300 frames.
			FramesUntil(() => about.yh.text != null && about.ys.text != null);
			Assert.Equal("公司名称：melvolix games", about.company.text);
			Assert.Equal("terms", about.yh.text);
			Assert.Equal("privacy", about.ys.text);
			// The expected heights are 320 for "terms" and 520 for "privacy".
			Assert.Equal(320f, about._yhRect.sizeDelta.y);
			Assert.Equal(520f, about._ysRect.sizeDelta.y);
			Assert.True(about.iphon.activeSelf);
			Assert.False(about.more.activeSelf);
			Assert.Contains(ADsID.MenuXF, UnityCallSDK.SentAds);
			// After a frame, OpenBool shrinks the mask to zero and HideBool restores it. FF after
			// OpenBool also restores it.
			about.OpenBool();
			Play.Frames(1);
			Assert.Equal(Vector3.zero, about.mask.localScale);
			about.HideBool();
			Play.Frames(1);
			Assert.Equal(Vector3.one, about.mask.localScale);
			about.OpenBool();
			Play.Frames(1);
			about.FF();
			Play.Frames(1);
			Assert.Equal(Vector3.one, about.mask.localScale);
			Play.Fresh("menu");
			// Flipping 902 to "1" on a fresh menu is expected to skip the company line and the
			// fetches, leave the rect height at 0, hide iphon and show more.
			UnityCallSDK.ReturnStrings["902"] = "1";
			about = Scenes.Get<About>("About");
			// Twenty frames with a condition that never holds simply let time pass, so the null
			// texts are not explained by a short wait.
			FramesUntil(() => false, 20);
			Assert.Null(about.yh.text);
			Assert.Null(about.company.text);
			Assert.Equal(0f, about._yhRect.sizeDelta.y);
			Assert.False(about.iphon.activeSelf);
			Assert.True(about.more.activeSelf);
		}
		finally
		{
			// Stopping the server and clearing the variable returns later WWW requests to their
			// own URLs.
			server.Stop();
			Environment.SetEnvironmentVariable("UNITY_WWW_ORIGIN", null);
		}
	}

	[Fact]
	public void AgeAdaptationReportsEnableAndDisableOnlyInTheMenu()
	{
		// Loading the menu reports Age_Adaptation and deactivating its object reports
		// Age_Inadaptation. An AgeAdaptationManager added in the Game scene reports neither,
		// whether enabled or disabled.
		Play.Fresh("menu");
		Assert.Equal(new[] { ADsID.Age_Adaptation }, UnityCallSDK.SentAds);
		Scenes.Named["AgeAdaptation"].SetActive(false);
		Assert.Equal(new[] { ADsID.Age_Adaptation, ADsID.Age_Inadaptation }, UnityCallSDK.SentAds);
		Play.Fresh("Game");
		GameObject other = new GameObject("other");
		other.AddComponent<AgeAdaptationManager>();
		other.SetActive(false);
		Assert.DoesNotContain(ADsID.Age_Adaptation, UnityCallSDK.SentAds);
		Assert.DoesNotContain(ADsID.Age_Inadaptation, UnityCallSDK.SentAds);
	}

	[Fact]
	public void GYManagerMapsEachKeyToItsCompanyAndLoadsItsTexts()
	{
		// The keys map in order to CompanyName values 1 to 11 and are found inside a longer name;
		// a name with no key gives None.
		string[] keys = { "melvolix", "fenlanex", "calrivio", "solrorex", "zensano", "lorvano", "dortebex", "milelor", "meltavel", "mirobex", "telralia" };
		for (int i = 0; i < keys.Length; i++)
		{
			Assert.Equal((CompanyName)(i + 1), GYManager.GetName("x " + keys[i] + " games"));
		}
		Assert.Equal(CompanyName.None, GYManager.GetName("other games"));
		// Writes Resources/raw/hs/yhxy.txt beside the test binary, where the Resources stub looks.
		// The whole raw folder is deleted afterwards.
		string raw = Path.Combine(AppContext.BaseDirectory, "Resources", "raw");
		Directory.CreateDirectory(Path.Combine(raw, "hs"));
		File.WriteAllText(Path.Combine(raw, "hs", "yhxy.txt"), "terms");
		try
		{
			Assert.Equal("terms", GYManager.LoadInfo("hs", "yhxy"));
		}
		finally
		{
			Directory.Delete(raw, true);
		}
	}

	[Fact]
	public void UnlocksOpenAfterAWatchedVideoAndStayOpenOnReload()
	{
		Play.Fresh("menu");
		Play.Frames(1);
		// Each pair is the button name and the PlayerPrefs key it sets: jiesuo sets jiesuo2, and
		// jiesuo1 sets jiesuo1. A cancelled video leaves the item locked with the key at 0; a
		// watched one opens it and stores 1.
		foreach (string[] unlock in new[] { new[] { "jiesuo", "jiesuo2" }, new[] { "jiesuo1", "jiesuo1" } })
		{
			GameObject locked = Scenes.Named[unlock[0] + "Locked"];
			GameObject open = Scenes.Named[unlock[0] + "Open"];
			Assert.True(locked.activeSelf);
			Assert.False(open.activeSelf);
			PluginManager.VideoOutcome = PluginManager.VideoResult.Cancelled;
			Scenes.Click(unlock[0]);
			Assert.True(locked.activeSelf);
			Assert.Equal(0, PlayerPrefs.GetInt(unlock[1]));
			PluginManager.VideoOutcome = PluginManager.VideoResult.Watched;
			Scenes.Click(unlock[0]);
			Assert.False(locked.activeSelf);
			Assert.True(open.activeSelf);
			Assert.Equal(1, PlayerPrefs.GetInt(unlock[1]));
		}
		// Reloading the menu with the stored keys still present brings both items up already open.
		UnitySceneManager.LoadScene("menu");
		Play.Frames(1);
		foreach (string name in new[] { "jiesuo", "jiesuo1" })
		{
			Assert.False(Scenes.Named[name + "Locked"].activeSelf);
			Assert.True(Scenes.Named[name + "Open"].activeSelf);
		}
	}

	[Fact]
	public void JishiqiSavesTheTimeUntil120SecondsKeepsASavedOneAndHidesItsDialogAfterASecond()
	{
		Play.Fresh("menu");
		// A 50 s frame sets the timer to 50 and saves it, with djs still 0. A 70 s frame brings it
		// to 120 and sets djs to 1. A further 10 s frame leaves both the timer and the saved value
		// at 120.
		Play.Frames(1, 50f);
		jishiqi timer = jishiqi.Instance;
		Assert.Same(Scenes.Get<jishiqi>("jishiqi"), timer);
		Assert.Equal(50f, timer.FloatTime1);
		Assert.Equal(50f, PlayerPrefs.GetFloat("times"));
		Assert.Equal(0, PlayerPrefs.GetInt("djs"));
		Play.Frames(1, 70f);
		Assert.Equal(1, PlayerPrefs.GetInt("djs"));
		Play.Frames(1, 10f);
		Assert.Equal(120f, timer.FloatTime1);
		Assert.Equal(120f, PlayerPrefs.GetFloat("times"));
		// The dialog stays visible after 0.5 s and is hidden once a full second has passed.
		timer.ShowDialog1("ok");
		Assert.True(timer.dialogPanel1.activeSelf);
		Assert.Equal("ok", timer.dialogText1.text);
		Play.Frames(1, 0.5f);
		Assert.True(timer.dialogPanel1.activeSelf);
		Play.Frames(1, 0.5f);
		Assert.False(timer.dialogPanel1.activeSelf);
		Play.Fresh("menu");
		// With 42 and djs already saved before the first frame, the timer takes up 42.
		PlayerPrefs.SetFloat("times", 42f);
		PlayerPrefs.SetInt("djs", 1);
		Play.Frames(1);
		Assert.Equal(42f, jishiqi.Instance.FloatTime1);
	}

	[Fact]
	public void Jishiqi1CountsDownTwoSecondsWhilePanding()
	{
		Play.Fresh("menu");
		// 2.5 s pass before panding is set. Then, 0.25 s later the panel shows "请稍后"; 1 s after
		// that it shows "2"; 1 s more hides it, resets the time to 0 and clears panding.
		Play.Frames(1, 2.5f);
		jishiqi1 timer = Scenes.Get<jishiqi1>("jishiqi1");
		timer.panding = true;
		Play.Frames(1, 0.25f);
		Assert.True(timer.dialogPanel1.activeSelf);
		Assert.Equal("请稍后", timer.dialogText1.text);
		Play.Frames(1, 1f);
		Assert.Equal("2", timer.dialogText1.text);
		Play.Frames(1, 1f);
		Assert.False(timer.dialogPanel1.activeSelf);
		Assert.Equal(0f, timer.FloatTime1);
		Assert.False(timer.panding);
	}

	[Fact]
	public void AnimationEventsPlayTheClipAndEmitAndTrailsFollowWingTrails()
	{
		Play.Fresh("menu");
		// The animation events arrive through SendMessage: one starts the "run" clip and the other
		// emits one particle from fx.
		Scenes.Named["Player"].SendMessage("PlaySpriteAnim", "run");
		Scenes.Named["Player"].SendMessage("ShowEffect");
		Assert.Equal("run", Scenes.Get<exSpriteAnimation>("Player").playingClipName);
		Assert.Equal(1, Scenes.Get<ParticleEmitter>("fx").particleCount);
		// Both trails, including the hidden one, follow the static wingTrails flag within a frame.
		ParticleEmitter[] trails = { Scenes.Get<ParticleEmitter>("trail"), Scenes.Get<ParticleEmitter>("hiddenTrail") };
		FlyScript.wingTrails = false;
		Play.Frames(1);
		Assert.All(trails, e => Assert.False(e.enabled));
		FlyScript.wingTrails = true;
		Play.Frames(1);
		Assert.All(trails, e => Assert.True(e.enabled));
		// The static flag is reset so that later tests start with wing trails off.
		FlyScript.wingTrails = false;
	}
}
