/*
 * Checks the title scene against an in-process game server. Serve starts the server and routes the
 * process's HTTP through it. Registration must set a GUID uuid and the default profile once, and
 * the buttons, analytics timing and more-games web view are driven by taps and animation events.
 * Tests that change CultureInfo.CurrentUICulture restore it in finally, since the page the web
 * view loads depends on it.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Builder;
using UnityEngine;
using Xunit;

public class TitleTests : GameTest
{
	/// <summary>Starts the game server stand-in in-process and points the game's HTTP at it.</summary>
	internal static WebApplication Serve()
	{
		// Port 0 lets the system pick a free port, which app.Urls then reports. StartAsync is
		// waited on so the server is listening before any scene loads.
		WebApplication app = GameServer.Build(new[] { "--urls", "http://127.0.0.1:0" });
		app.StartAsync().Wait();
		// With the default proxy set, requests for any host, including the game's own URLs, go to
		// this local server.
		HttpClient.DefaultProxy = new WebProxy(app.Urls.First());
		return app;
	}

	/// <summary>
	/// Reads five ints in a fixed order: id, level, exp, Is1stGame, CLEAR.
	/// </summary>
	static int[] Profile() { return new[] { "UserCharaId", "UserCharaLevel", "UserCharaExp", "Is1stGame", "CLEAR" }.Select(PlayerPrefs.GetInt).ToArray(); }

	[Fact]
	public async Task FirstLaunchRegistersAndSecondLaunchKeepsProfile()
	{
		WebApplication app = Serve();
		try {
			Load("Title_scene");
			FramesUntil(() => Logged("OnHttpRequestFinished :: "));
			string uuid = PlayerPrefs.GetString("Uuid");
			Assert.True(Guid.TryParse(uuid, out _));
			Assert.Equal(new[] { 1, 1, 0, 1, 0 }, Profile());
			Assert.True(GameServer.Users.ContainsKey(uuid));
			Assert.True(Logged("OnHttpRequestFinishedTrue") && Logged("OnHttpRequestFinished :: registered " + uuid));
			Assert.True(Logged("[Analytics] screen Title"));

			// The second load must keep the changed level, the changed CLEAR and the same uuid.
			// Only one _uuid line appears across both loads.
			PlayerPrefs.SetInt("UserCharaLevel", 3);
			PlayerPrefs.SetInt("CLEAR", 2);
			Load("Title_scene");
			Frames(1);
			Assert.Equal(uuid, PlayerPrefs.GetString("Uuid"));
			Assert.Equal(new[] { 1, 3, 0, 1, 2 }, Profile());
			Assert.Equal(1, EngineHost.Lines.Count(l => l != null && l.StartsWith("_uuid")));
		} finally {
			await app.StopAsync();
		}
	}

	[Fact]
	public void RegistrationWithServerDownLogsFalse()
	{
		Load("Title_scene");
		// No server is started here, so the registration request ends with the False result.
		FramesUntil(() => Logged("OnHttpRequestFinishedFalse"));
		Assert.False(Logged("OnHttpRequestFinishedTrue"));
	}

	[Fact]
	public void TitleButtons()
	{
		Load("Title_scene");
		Frames(2);
		Tap("Title_logo");
		// Tapping the logo sets the play button's ON_CLICK, as a tap on the button itself does.
		Assert.True(Bool("Titile_play_button", "ON_CLICK"));
		Tap("Titile_guid_button");
		Tap("Main_others_button");
		Assert.True(Bool("Titile_guid_button", "ON_CLICK") && Bool("Main_others_button", "ON_CLICK"));
		// Two frames after the load plus these 120 give the stay of 2 in the timing line below.
		Frames(120);
		Fire("Titile_guid_button", "TSBtGuideFinish");
		Assert.Equal("Help_scene", EngineHost.CurrentScene);
		Assert.True(Logged("[Animator] Titile_guid_button ON_CLICK = False"));
		Assert.True(Logged("[Analytics] timing category=Stay interval=2 name=Title label=Title"));

		Load("Title_scene");
		Frames(2);
		Tap("Titile_play_button");
		Assert.True(Bool("Titile_play_button", "ON_CLICK"));
		Fire("Titile_play_button", "TSBtPlayFinish");
		Assert.True(Logged("[Animator] Titile_play_button ON_CLICK = False"));
		Assert.Equal("Main_scene", EngineHost.CurrentScene);
	}

	[Fact]
	public void MoreGamesWebView()
	{
		CultureInfo culture = CultureInfo.CurrentUICulture;
		try {
			CultureInfo.CurrentUICulture = new CultureInfo("en-US");
			Load("Title_scene");
			Frames(2);
			Assert.False(Find("WebviewGUI").activeInHierarchy);
			Tap("Main_others_button");
			Fire("Main_others_button", "TSBtRecommendFinish");
			Assert.True(Logged("[Animator] Main_others_button ON_CLICK = False"));
			Assert.True(Find("WebviewGUI").activeInHierarchy);
			Assert.True(Logged("[WebView] loads http://apps.example/applist/android.html"));
			// The bottom margin is 1136 * 250 / 960 + 5 in integer math: 295 + 5 = 300.
			Assert.True(Logged("[WebView] margins left=0 top=0 right=0 bottom=" + (1136 * 250 / 960 + 5)));
			Assert.Equal(-7f, Find("CloseBtn").transform.localPosition.y);
			// The view is shown between 27 and 31 frames after the event.
			Frames(26);
			Assert.False(Logged("[WebView] shown"));
			Frames(5);
			Assert.True(Logged("[WebView] shown: http://apps.example/applist/android.html"));
			Tap("CloseBtn");
			Assert.True(Logged("[WebView] hidden: http://apps.example/applist/android.html"));
			Assert.False(Find("WebviewGUI").activeInHierarchy);
			// Firing the event again reuses the web view object, leaving a single WebViewObject.
			Fire("Main_others_button", "TSBtRecommendFinish");
			Assert.Single(EngineHost.Live(), g => g.name == "WebViewObject");
		} finally {
			CultureInfo.CurrentUICulture = culture;
		}
	}

	[Fact]
	public void MoreGamesJapanesePageAndOffline()
	{
		CultureInfo culture = CultureInfo.CurrentUICulture;
		try {
			CultureInfo.CurrentUICulture = new CultureInfo("ja-JP");
			Load("Title_scene");
			Frames(2);
			Fire("Main_others_button", "TSBtRecommendFinish");
			Assert.True(Logged("[WebView] loads http://apps.example/applist/android_ja.html"));

			// Offline the event loads nothing, so the one loads line counted below is the Japanese
			// one above.
			Application.internetReachability = NetworkReachability.NotReachable;
			Load("Title_scene");
			Frames(2);
			Fire("Main_others_button", "TSBtRecommendFinish");
			Frames(40);
			Assert.Null(Find("WebViewObject"));
			Assert.Equal(1, EngineHost.Lines.Count(l => l != null && l.StartsWith("[WebView] loads")));
		} finally {
			CultureInfo.CurrentUICulture = culture;
		}
	}
}
