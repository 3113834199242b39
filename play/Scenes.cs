/*
 * Builds the game's scenes in code, as the engine's scene files would: each object the scripts find
 * by name or hold in a field, with its collider, animator and animation-event handler. Every field
 * is set before the engine runs Awake. Positions are world units on the fitted camera (about 11.6
 * wide and 20.6 high on the default 640x1136 screen).
 */
using UnityEngine;

/// <summary>
/// Registers the game's five scene builders with EngineHost and builds each scene from a few
/// helpers. Make places a named object. Anime adds an Animator and, when asked, AfterAnimeProc.
/// Button adds a PolygonCollider2D on top of that, so a tap can hit it. Text gives an object a
/// GUIText. Each builder creates its camera first and then wires the scene script's fields to the
/// objects it just made, so the fields point at these exact instances rather than at lookups.
/// </summary>
public static class Scenes
{
	public static void RegisterAll()
	{
		// These names are the keys EngineHost.LoadScene looks up, and Title_scene is also
		// Program's default first scene; loading any other name throws.
		EngineHost.RegisterScene("Title_scene", Title);
		EngineHost.RegisterScene("Help_scene", Help);
		EngineHost.RegisterScene("Recomend_scene", Recomend);
		EngineHost.RegisterScene("Main_scene", MainScene);
		EngineHost.RegisterScene("WeChatDemo", WeChatDemoScene);
	}

	static void Title()
	{
		MainCamera<CameraUtil>();
		Analytics();
		Wechat();
		new GameObject("NativeMethod").AddComponent<NativeMethod>();
		// The logo gets a collider but no AfterAnimeProc, because withEvents is false.
		Button("Title_logo", 0f, 5f, null, false);
		GameObject manager = new GameObject("GameManager");
		manager.AddComponent<HttpWrapper>();
		TitleSceneBase title = manager.AddComponent<TitleSceneBase>();
		title.TSBtGaide = Button("Titile_guid_button", -3f, -6f);
		title.TSBtPlay = Button("Titile_play_button", 0f, -3f);
		title.TSBtRecomend = Button("Main_others_button", 3f, -6f);
		title.moreGame = WebviewGUI();
	}

	static void Help()
	{
		MainCamera<CameraUtil>();
		Analytics();
		new GameObject("GameManager").AddComponent<HelpSceneBase>().HSBackBt = Button("Guid_back_button", 0f, -8f);
	}

	static void Recomend()
	{
		MainCamera<ScroolCameraUtil>();
		RecomendSceneBase recomend = new GameObject("GameManager").AddComponent<RecomendSceneBase>();
		recomend.RSBackBt = Button("Recomend_btn_back", 0f, -8f);
		// Row i sits at y = 7 - 4i, giving 7, 3, -1 and -5. Each banner is at x -3 and its
		// description at x 2 on the same row.
		string[] banners = { "p_takumi", "p_gurimo", "p_icontaps", "p_mystamp" };
		GUIText[] texts = new GUIText[4];
		for (int i = 0; i < 4; i++) {
			Button(banners[i], -3f, 7f - i * 4f, null, false);
			texts[i] = Text("Site" + (i + 1) + "Desc", 2f, 7f - i * 4f);
		}
		recomend.Site1Desc = texts[0];
		recomend.Site2Desc = texts[1];
		recomend.Site3Desc = texts[2];
		recomend.Site4Desc = texts[3];
	}

	static void MainScene()
	{
		MainCamera<CameraUtil>();
		Analytics();
		Wechat();
		new GameObject("DomobController").AddComponent<DomobController>();
		new GameObject("LocalPushNotification").AddComponent<LocalPushNotification>();
		GameObject share = Make("ShareButton", 5f, 9.5f);
		share.AddComponent<PolygonCollider2D>();
		share.AddComponent<ShareWechat>();

		GameObject manager = new GameObject("GameManager");
		manager.AddComponent<MainSceneBGM>();
		// The AudioSource sits beside MainSceneBGM on the same object and has its clip set by name
		// only.
		manager.AddComponent<AudioSource>().clip = new AudioClip { name = "main_bgm" };
		MainSceneBase main = manager.AddComponent<MainSceneBase>();

		// The six bottom buttons are 1.8 apart, from x -4.5 to 4.5. Only the two volume buttons
		// lack AfterAnimeProc.
		Button("Main_status_button", -4.5f, -8.8f);
		Button("Main_collection_button", -2.7f, -8.8f);
		Button("Main_others_button", -0.9f, -8.8f);
		Button("Main_home_button", 0.9f, -8.8f);
		Button("Main_volume_button_on", 2.7f, -8.8f, null, false);
		Button("Main_volume_button_off", 4.5f, -8.8f, null, false);

		main.MSExpGauge = Anime("MSExpGauge", 0f, -7.6f);
		main.MSFerverAnime = Anime("MSFerverAnime", 0f, 9f, false);
		main.MSCLevelupAnime = Anime("MSCLevelupAnime", 0f, 1f);
		main.MSCLevelupAnime.AddComponent<MainSceneLevelupAnime>();
		// Made with Make rather than Anime, so the effect has no Animator; it gets a particle
		// system, a renderer and ParticleSortingLayer instead.
		main.MSLevelUpEffect = Make("MSLevelUpEffect", 0f, -1f);
		main.MSLevelUpEffect.AddComponent<ParticleSystem>();
		main.MSLevelUpEffect.AddComponent<Renderer>();
		main.MSLevelUpEffect.AddComponent<ParticleSortingLayer>();

		main.MSSocalPopup = Anime("MSSocalPopup", 0f, 2f);
		// Parenting the close and share buttons to the popup ties their activeInHierarchy to it,
		// so hiding the popup hides them too.
		Button("Levelup_popup_close_button", 5f, 8.3f, main.MSSocalPopup.transform, false);
		Button("Main_levelup_sns_button_wechat", 3.5f, 8.3f, main.MSSocalPopup.transform, false);
		main.MSCClearAnime = Anime("MSCClearAnime", 0f, 2f, false);
		Button("Marriage_popup_close_button", 5f, 7.1f, main.MSCClearAnime.transform, false);
		Button("Main_marriage_sns_button_wechat", 3.5f, 7.1f, main.MSCClearAnime.transform, false);
		main.MSNightAnime = Anime("MSNightAnime", 0f, 2f);
		// Starts inactive, so EngineHost.Live, and with it frame updates, skip it until something
		// activates it.
		main.MSNightAnime.SetActive(false);

		main.MSStatusMenuBlock = Anime("MSStatusMenuBlock", 0f, 0f);
		Transform status = main.MSStatusMenuBlock.transform;
		main.MSStatusMenuCon = Make("MSStatusMenuCon", 0f, 5f, status).transform;
		Button("Status_btn_prev", -4f, -6.5f, status, false);
		Button("Status_btn_back", 0f, -6.5f, status, false);
		Button("Status_btn_next", 4f, -6.5f, status, false);
		main.MSStatusName = Text("MSStatusName", 0f, 0.5f, status);
		main.MSStatusDescription = Text("MSStatusDescription", 0f, -1.5f, status);

		main.MSCollectionBlock = Anime("MSCollectionBlock", 0f, 0f, false);
		Transform collection = main.MSCollectionBlock.transform;
		Button("collection_btn_prev", -4f, -5.3f, collection, false);
		Button("collection_btn_back", 0f, -5.3f, collection, false);
		Button("collection_btn_next", 4f, -5.3f, collection, false);
		main.MSCollectionSheetPage1 = Make("MSCollectionSheetPage1", 0f, 0f, collection);
		main.MSCollectionSheetPage2 = Make("MSCollectionSheetPage2", 0f, 0f, collection);
		// Sized 15 so that index n runs from 1 to 14; index 0 stays unused.
		GameObject[] charas = new GameObject[15];
		for (int n = 1; n <= 14; n++) {
			// Numbers 1 to 12 fill slots 0 to 11 on page 1, and 13 and 14 take slots 0 and 1 on
			// page 2.
			int slot = n <= 12 ? n - 1 : n - 13;
			Transform page = (n <= 12 ? main.MSCollectionSheetPage1 : main.MSCollectionSheetPage2).transform;
			// The grid has four columns 1.2 apart, with integer division picking the row. Slot 5,
			// for example, is column 1, row 1, giving x = -5.2 + 1.2 = -4.0 and y = 9.5 - 1.2 =
			// 8.3.
			charas[n] = Button("Collction" + n, -5.2f + slot % 4 * 1.2f, 9.5f - slot / 4 * 1.2f, page, false);
		}
		main.MSCollectionChara1 = charas[1]; main.MSCollectionChara2 = charas[2]; main.MSCollectionChara3 = charas[3];
		main.MSCollectionChara4 = charas[4]; main.MSCollectionChara5 = charas[5]; main.MSCollectionChara6 = charas[6];
		main.MSCollectionChara7 = charas[7]; main.MSCollectionChara8 = charas[8]; main.MSCollectionChara9 = charas[9];
		main.MSCollectionChara10 = charas[10]; main.MSCollectionChara11 = charas[11]; main.MSCollectionChara12 = charas[12];
		main.MSCollectionChara13 = charas[13]; main.MSCollectionChara14 = charas[14];
		main.MSCollectionSubBlock = Make("MSCollectionSubBlock", 0f, 0f, collection);
		main.MSDetailDogPanel = Make("MSDetailDogPanel", 0f, 2.4f, main.MSCollectionSubBlock.transform).transform;
		Button("Collection_popup_close_button", 3.5f, 9.5f, main.MSCollectionSubBlock.transform, false);
		main.MSCollectionName = Text("MSCollectionName", 0f, 0.5f, collection);
		main.MSCollectionDescription = Text("MSCollectionDescription", 0f, -1.5f, collection);

		main.MSGialDogTime = Anime("MSGialDogTime", 0f, 8f);
		main.MSGirlsTimeStart = Make("MSGirlsTimeStart", 0f, 8f, main.MSGialDogTime.transform);
		main.MSGirlsTimeLoop = Make("MSGirlsTimeLoop", 0f, 8f, main.MSGialDogTime.transform);
		main.MSGirlsTimeEnd = Make("MSGirlsTimeEnd", 0f, 8f, main.MSGialDogTime.transform);

		// The array order matches the fields below: eight normal, three rare and three girl
		// prefabs. A path with no file loads as null.
		string[] enemies = { "Normal_fab/1", "Normal_fab/2", "Normal_fab/3", "Normal_fab/4", "Normal_fab/5", "Normal_fab/6", "Normal_fab/7", "Normal_fab/8", "Rare_fab/1", "Rare_fab/2", "Rare_fab/3", "Girl_fab/1", "Girl_fab/2", "Girl_fab/3" };
		GameObject[] prefabs = new GameObject[enemies.Length];
		// The "as" cast also yields null if the path loads as a text asset rather than an object.
		for (int i = 0; i < enemies.Length; i++) prefabs[i] = Resources.Load("Prefabs/Dogs/" + enemies[i]) as GameObject;
		main.MSEnemy01Prefab = prefabs[0]; main.MSEnemy02Prefab = prefabs[1]; main.MSEnemy03Prefab = prefabs[2]; main.MSEnemy04Prefab = prefabs[3];
		main.MSEnemy05Prefab = prefabs[4]; main.MSEnemy06Prefab = prefabs[5]; main.MSEnemy07Prefab = prefabs[6]; main.MSEnemy08Prefab = prefabs[7];
		main.MSRareEnemy01Prefab = prefabs[8]; main.MSRareEnemy02Prefab = prefabs[9]; main.MSRareEnemy03Prefab = prefabs[10];
		main.MSGirl01Prefab = prefabs[11]; main.MSGirl02Prefab = prefabs[12]; main.MSGirl03Prefab = prefabs[13];

		main.moreGame = WebviewGUI();
	}

	static void WeChatDemoScene()
	{
		new GameObject("WeChat").AddComponent<WeChat>();
		// The demo gets a 64 by 64 blank texture to save.
		new GameObject("WeChatDemo").AddComponent<WeChatDemo>().m_texToSave = new Texture2D(64, 64);
	}

	static GameObject Make(string name, float x, float y, Transform parent = null)
	{
		GameObject go = new GameObject(name);
		go.transform.parent = parent;
		go.transform.position = new Vector2(x, y);
		return go;
	}

	/// <summary>A clickable object with its own collider and animator; withEvents adds the handler for its animation events.</summary>
	static GameObject Button(string name, float x, float y, Transform parent = null, bool withEvents = true)
	{
		// Button builds on Anime, so each button has an Animator and optionally AfterAnimeProc
		// before its collider.
		GameObject go = Anime(name, x, y, withEvents, parent);
		go.AddComponent<PolygonCollider2D>();
		return go;
	}

	static GameObject Anime(string name, float x, float y, bool withEvents = true, Transform parent = null)
	{
		GameObject go = Make(name, x, y, parent);
		go.AddComponent<Animator>();
		if (withEvents) go.AddComponent<AfterAnimeProc>();
		return go;
	}

	static GUIText Text(string name, float x, float y, Transform parent = null)
	{
		return Make(name, x, y, parent).AddComponent<GUIText>();
	}

	static void MainCamera<T>() where T : Component, new()
	{
		GameObject cam = Make("Main Camera", 0f, 0f);
		// Tagged MainCamera so Camera.main finds it. Program's move command and ScreenPointOf
		// convert through this camera.
		cam.tag = "MainCamera";
		// Placed at z -10, in front of the objects at z 0.
		cam.transform.position = new Vector3(0f, 0f, -10f);
		cam.AddComponent<Camera>();
		cam.AddComponent<T>();
	}

	static void Analytics()
	{
		GameObject ga = new GameObject("GoogleAnalytics");
		// The manager and the analytics component share one object, and the field links the
		// manager to its sibling.
		ga.AddComponent<GoogleAnalyticsManager>().googleAnalytics = ga.AddComponent<GoogleAnalyticsV3>();
	}

	static void Wechat()
	{
		GameObject wechat = new GameObject("Wechat");
		// Tagged so it can be found by tag as well as by name.
		wechat.tag = "Wechat";
		wechat.AddComponent<WeChat>();
		wechat.AddComponent<WechatManager>();
	}

	/// <summary>The more-games panel: a background that takes taps, and its close button.</summary>
	static MoreGame WebviewGUI()
	{
		GameObject gui = Make("WebviewGUI", 0f, 0f);
		// A 12 by 21 collider covers the whole visible area, about 11.6 by 20.6, so the panel's
		// background lies under any tap.
		Make("WebviewGUI_BG", 0f, 0f, gui.transform).AddComponent<PolygonCollider2D>().size = new Vector2(12f, 21f);
		// The close button is a child with its own collider. MoreGame gets only its transform.
		GameObject close = Make("CloseBtn", 4.5f, -6f, gui.transform);
		close.AddComponent<PolygonCollider2D>();
		MoreGame more = gui.AddComponent<MoreGame>();
		more.closeBtn = close.transform;
		return more;
	}
}
