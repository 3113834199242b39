/*
 * Drives Main_scene through EngineHost: MainTest seeds PlayerPrefs, loads the scene and steps
 * frames, then MainTests taps, drags and fires animation events and checks prefs, live objects,
 * animator bools and log lines. Saved prefs are the shared state. Tests write them before Load
 * because the scene reads them as it starts, and read them back after each action. Many checks
 * count frames, so the Frames calls between actions are part of what each test asserts.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Helpers for Main_scene: a saved profile, the enemies on screen, girls and drags.</summary>
public abstract class MainTest : GameTest
{
	/// <summary>Whole minutes since 1978-07-24, as the game keeps last_touch_now.</summary>
	protected static int Now { get { return (int)(DateTime.Now - new DateTime(1978, 7, 24)).TotalMinutes; } }
	/// <summary>Saves the last touch some minutes ago, off a minute's turn so the game counts the same minutes.</summary>
	protected static void Away(int minutes)
	{
		while (DateTime.Now.Second == 59) System.Threading.Thread.Sleep(50);
		// Away(5) stores Now minus 5, so the next Load or resume counts five whole minutes gone.
		// The loop above polls every 50 ms, so it waits at most about a second.
		PlayerPrefs.SetInt("last_touch_now", Now - minutes);
	}

	protected static int Pref(string key) { return PlayerPrefs.GetInt(key); }
	protected static GUIText Text(string name) { return Find(name).GetComponent<GUIText>(); }
	protected static bool Active(string name) { return GameObject.Find(name) != null; }

	/// <summary>Starts Main_scene with a saved dog past its first game and the tutorial seen; the first two enemies are made.</summary>
	protected static void Play(int id = 1, int level = 1, int exp = 0)
	{
		// Each pair is written before Load because the scene reads the profile while starting. On
		// a profile without these keys, StartMakesDogEnemiesAndTutorialOnce sees the tutorial
		// popup.
		foreach (var (key, value) in new[] { ("Is1stGame", 1), ("TutorialPopup1", 1), ("UserCharaId", id), ("UserCharaLevel", level), ("UserCharaExp", exp) })
			PlayerPrefs.SetInt(key, value);
		Load("Main_scene");
		// Frame counts in the tests start from here, two frames after the load.
		Frames(2);
	}

	/// <summary>
	/// Matches by name prefix only, so MyChara is left out and any live object whose name starts
	/// with dog is counted.
	/// </summary>
	protected static GameObject[] Dogs() { return EngineHost.Live().Where(g => g.name.StartsWith("dog")).ToArray(); }

	/// <summary>Runs frames until a girl walks in (1 in 2000 a frame).</summary>
	protected static GameObject Girl()
	{
		// At 1 in 2000 a frame, 30000 frames leave about a 3 in 10 million chance that no girl
		// appears before the throw.
		for (int i = 0; i < 30000; i++) {
			// Girls are found by their MainSceneGirl component, not by name. The check runs before
			// each frame, so a girl who is already live is returned at once.
			GameObject girl = EngineHost.Live().FirstOrDefault(g => g.GetComponent<MainSceneGirl>() != null);
			if (girl != null) return girl;
			Frames(1);
		}
		throw new Exception("no girl came");
	}

	/// <summary>Moves the held pointer to world x y for two frames.</summary>
	protected static void To(float x, float y)
	{
		// Camera.main turns world x y into a screen point at z 0, and the two frames let the scene
		// handle the move.
		EngineHost.Move(Camera.main.WorldToScreenPoint(new Vector3(x, y, 0)));
		Frames(2);
	}

	/// <summary>Drags the object to world x y and lets go.</summary>
	protected static void Drag(GameObject go, float x, float y)
	{
		// The press starts on the object's own screen point and gets a frame to itself before any
		// move, so the scene sees a press on the object and then a drag.
		EngineHost.Press(EngineHost.ScreenPointOf(go));
		Frames(1);
		To(x, y);
		// Releasing at the target and then running one frame lets the drop be handled before the
		// caller checks prefs.
		EngineHost.Release();
		Frames(1);
	}

	/// <summary>The girl the game spawns on its 1 in 2000 draw, made at once.</summary>
	protected static GameObject NewGirl()
	{
		// MakeGirlDog is called directly on GameManager's MainSceneBase, so Girl finds her on its
		// first check if she is live at once.
		Find("GameManager").GetComponent<MainSceneBase>().MakeGirlDog();
		return Girl();
	}

	protected static void LevelUpPopup()
	{
		// Exp 19 at level 1 is one catch short. Each catch gives 1 exp, as
		// TapCatchesEnemyThenAttacksPause shows, so tapping the first enemy starts the level up.
		Play(1, 1, 19);
		EngineHost.Tap(Dogs()[0]);
		// The end event of the level-up animation raises the level to 2 and opens the social
		// popup, which is where the share test starts.
		Fire("MSCLevelupAnime", "MSLevelupAnimeFinish");
	}
}

public class MainTests : MainTest
{
	[Fact]
	public void StartMakesDogEnemiesAndTutorialOnce()
	{
		// CLEAR is saved as a string and NewGetCharaIds holds one entry. After the load, CLEAR
		// reads as 0 and NewGetCharaIds reads as empty.
		PlayerPrefs.SetString("CLEAR", "dog12");
		PlayerPrefs.SetString("NewGetCharaIds", "_dog3");
		// Five minutes away plus three saved enemies give eight on screen.
		// PauseSchedulesPushAndResumeMakesEnemies shows the same rule, 2 + 4 = 6: one enemy per
		// minute away.
		Away(5);
		PlayerPrefs.SetInt("EnemysCount", 3);
		Load("Main_scene");
		Assert.Equal(0, Pref("CLEAR"));
		Assert.Equal("", PlayerPrefs.GetString("NewGetCharaIds"));
		// The analytics screen line is logged during Load, before any frame runs.
		Assert.True(Logged("[Analytics] screen Play"));
		Frames(1);
		Assert.True(Active("MyChara"));
		// 5 minutes away and 3 saved enemies; the one of the first frame comes in at the side (x 12).
		Assert.Equal(8, Dogs().Count(d => Math.Abs(d.transform.position.x) < 11));
		// On this profile the tutorial popup appears over a BlackAlphaLayer, and tapping the layer
		// removes both.
		Assert.True(Active("tuto_popup1(Clone)"));
		Tap("BlackAlphaLayer(Clone)");
		Assert.False(Active("tuto_popup1(Clone)") || Active("BlackAlphaLayer(Clone)"));
		// Reloading with the prefs left as they are shows no popup, so the dismissal lasts beyond
		// the scene.
		Load("Main_scene");
		Frames(2);
		Assert.False(Active("tuto_popup1(Clone)"));
		Assert.False(Logged("[Engine] exception"));
	}

	[Fact]
	public void EnemiesComeEveryThreeSecondsAndDogWanders()
	{
		Play();
		// Play's two starting enemies are already counted in EnemysCount.
		Assert.Equal(2, Pref("EnemysCount"));
		Vector3 at = Find("MyChara").transform.position;
		// At 170 frames the next enemy has not come and at 190 it has, which brackets three
		// seconds at 60 frames a second.
		Frames(170);
		Assert.Equal(2, Dogs().Length);
		Frames(20);
		Assert.Equal(3, Dogs().Length);
		Assert.Equal(3, Pref("EnemysCount"));
		// The wander check passes on any move of MyChara during the 190 frames.
		Assert.NotEqual(at, Find("MyChara").transform.position);
	}

	[Fact]
	public void TapCatchesEnemyThenAttacksPause()
	{
		Play();
		GameObject[] dogs = Dogs();
		EngineHost.Tap(dogs[0]);
		Assert.Equal(1, Pref("UserCharaExp"));
		// The range allows for the minute turning between the tap and the check.
		Assert.InRange(Pref("last_touch_now"), Now - 1, Now);
		Assert.Equal(1, Pref("get_" + dogs[0].name));
		Assert.Equal("_" + dogs[0].name, PlayerPrefs.GetString("NewGetCharaIds"));
		Assert.True(Active("ATK-Particle(Clone)"));
		Assert.True(dogs[0].GetComponent<Animator>().GetBool("HUNTED"));
		Assert.Equal(1, Pref("EnemysCount"));
		// A second tap while the first catch plays changes neither exp nor the count, so taps are
		// ignored until that catch ends.
		EngineHost.Tap(dogs[1]);
		Assert.Equal(1, Pref("UserCharaExp"));
		Assert.Equal(1, Pref("EnemysCount"));
		Frames(150);
		// A destroyed Unity object converts to false. Within 150 frames the caught enemy is
		// removed and the untouched one stays.
		Assert.False(dogs[0]);
		Assert.True(dogs[1]);
		// Renaming before the tap shows the id is taken from the object's name at tap time, and
		// _dog2 is appended after the first entry.
		dogs[1].name = "dog2";
		EngineHost.Tap(dogs[1]);
		Assert.Equal("_" + dogs[0].name + "_dog2", PlayerPrefs.GetString("NewGetCharaIds"));
		Assert.False(Logged("[Engine] exception"));
	}

	[Fact]
	public void LevelUpRaisesLevelAndShowsNewDog()
	{
		Play(1, 1, 19);
		// Exp 19 at level 1 already sets the gauge's IS_LEVELUP90 bool on load.
		Assert.True(Bool("MSExpGauge", "IS_LEVELUP90"));
		EngineHost.Tap(Dogs()[0]);
		Assert.True(Bool("MSCLevelupAnime", "IS_LEVELUP"));
		// While the level-up animation runs, the status button ignores taps.
		Tap("Main_status_button");
		Assert.False(Bool("Main_status_button", "ON_CLICK"));
		Fire("MSCLevelupAnime", "MSLevelupAnimeFinish");
		Assert.Equal(2, Pref("UserCharaLevel"));
		Assert.True(Bool("MSSocalPopup", "IS_LEVELUP"));
		// The 2(Clone) object appears only after the popup's own animation event.
		Fire("MSSocalPopup", "MSLevelupAnimeFinish2");
		Assert.True(Active("2(Clone)"));
		Tap("Levelup_popup_close_button");
		Assert.False(Bool("MSSocalPopup", "IS_LEVELUP") || Active("2(Clone)"));
		// Closing the popup sets IS_LEVELUP0 on the gauge until its event clears it. By the end of
		// this sequence the status button, locked at the start, responds again.
		Assert.True(Bool("MSExpGauge", "IS_LEVELUP0"));
		Fire("MSExpGauge", "MSExpGaugeUpAnimeFinish");
		Assert.False(Bool("MSExpGauge", "IS_LEVELUP0"));
		Tap("Main_status_button");
		Assert.True(Bool("Main_status_button", "ON_CLICK"));
	}

	[Fact]
	public void ShareStartsFeverThenAd()
	{
		// Starts from the open level-up popup, with EnemysCount at 1 after the catch.
		LevelUpPopup();
		Tap("Main_levelup_sns_button_wechat");
		Assert.True(Logged("[WeChat plugin] shares to timeline: text \"在聚拢过来的狗群中，期待邂逅着自己可爱的另一半。结婚、生孩子、小狗的生活，比想象要忙！ http://apps.example/applist/android.html\""));
		// The share both starts fever and closes the level-up popup.
		Assert.True(Bool("MSFerverAnime", "IS_FERVER"));
		Assert.False(Bool("MSSocalPopup", "IS_LEVELUP"));
		Frames(420);
		// Without fever two more would have come; with it one every 0.5 s after the running 3 s wait.
		Assert.InRange(Pref("EnemysCount"), 9, 15);
		// This brings the total to 1000 frames after the share. Fever is over by then, yet the
		// interstitial ad comes only within the following 40 frames.
		Frames(900 - 420 + 100);
		Assert.False(Bool("MSFerverAnime", "IS_FERVER"));
		Assert.False(Logged("[Activity] interstitial ad shown"));
		Frames(40);
		Assert.True(Logged("[Activity] interstitial ad shown"));
	}

	[Fact]
	public void StatusViewShowsDogsReached()
	{
		// At level 2 the status pages go no further than the second, so the second next below
		// leaves the name unchanged.
		Play(1, 2, 20);
		Tap("Main_status_button");
		Fire("Main_status_button", "MSBtStatusViewFinish");
		Assert.True(Bool("MSStatusMenuBlock", "ON_CLICK"));
		Fire("MSStatusMenuBlock", "MSBtStatusAnimeFinish");
		GUIText name = Text("MSStatusName");
		Assert.Equal("胎儿", name.text);
		Assert.True(name.enabled && Text("MSStatusDescription").enabled);
		Assert.Equal(30, name.fontSize);
		Assert.True(Active("1(Clone)"));
		foreach (string button in new[] { "Status_1_on", "Status_2_off", "Status_3_off", "Status_4_off" })
			Assert.True(Active(button + "(Clone)"));
		Tap("Status_btn_next");
		Assert.Equal("婴儿", name.text);
		Tap("Status_btn_next");
		Assert.Equal("婴儿", name.text);
		Tap("Status_btn_prev");
		Assert.Equal("胎儿", name.text);
		Tap("Status_btn_next");
		// Status_1_on jumps straight back to page one from page two.
		Tap("Status_1_on(Clone)");
		Assert.Equal("胎儿", name.text);
		// Back hides the texts and removes the page buttons and the dog image. After that the
		// status button responds again.
		Tap("Status_btn_back");
		Assert.False(name.enabled || Bool("MSStatusMenuBlock", "ON_CLICK"));
		Assert.False(Active("Status_1_on(Clone)") || Active("Status_2_off(Clone)") || Active("1(Clone)"));
		Tap("Main_status_button");
		Assert.True(Bool("Main_status_button", "ON_CLICK"));
	}

	[Fact]
	public void CollectionShowsCollectedDogs()
	{
		// The two collected dogs lie on different pages: dog1 on the first and dog13 on the
		// second, as the next and prev checks show.
		PlayerPrefs.SetInt("get_dog1", 1);
		PlayerPrefs.SetInt("get_dog13", 1);
		Play();
		Tap("Main_collection_button");
		Fire("Main_collection_button", "MSBtCollectionViewFinish");
		Assert.True(Bool("MSCollectionBlock", "ON_CLICK"));
		Assert.True(Active("Collction1") && !Active("Collction13"));
		Assert.True(Bool("Collction1", "IS_GET"));
		Assert.False(Bool("Collction2", "IS_GET"));
		Tap("collection_btn_next");
		Assert.True(Active("Collction13") && !Active("Collction1"));
		Assert.True(Bool("Collction13", "IS_GET"));
		Assert.False(Bool("Collction14", "IS_GET"));
		Tap("collection_btn_prev");
		Assert.True(Active("Collction1"));
		// An entry that has not been collected opens no detail. A collected one opens it with its
		// name and description texts.
		Tap("Collction2");
		Assert.False(Active("detail_target_dog"));
		Tap("Collction1");
		Assert.True(Active("detail_target_dog"));
		Assert.Equal("寻常白色犬", Text("MSCollectionName").text);
		Assert.Equal(30, Text("MSCollectionName").fontSize);
		Assert.Equal(26, Text("MSCollectionDescription").fontSize);
		Tap("Collection_popup_close_button");
		Assert.False(Active("detail_target_dog") || Active("MSCollectionSubBlock"));
		Tap("collection_btn_back");
		Assert.False(Bool("MSCollectionBlock", "ON_CLICK"));
		Tap("Main_collection_button");
		Assert.True(Bool("Main_collection_button", "ON_CLICK"));
	}

	[Fact]
	public void GirlCaughtLeadsToMarriageAndBirth()
	{
		// The marriage below resets this level 8, 240 exp profile to level 1 and exp 0.
		Play(1, 8, 240);
		GameObject girl = Girl();
		// The kind is the number after the first three characters of the name, minus 11. A name
		// ending in 13 gives kind 2, UserCharaId 3 and Marriage_2(Clone).
		int kind = int.Parse(girl.name.Substring(3)) - 11;
		Assert.InRange(kind, 1, 3);
		Assert.True(Active("MSGirlsTimeStart") && Bool("MSGialDogTime", "IS_START"));
		// Girls time moves from its start animation to its loop only on this event.
		Fire("MSGialDogTime", "GirlsTimeAnimeStartFinish");
		Assert.True(Active("MSGirlsTimeLoop") && !Active("MSGirlsTimeStart") && Bool("MSGialDogTime", "IS_LOOP"));
		GameObject dog = Find("MyChara");
		// The drop at world 3, 7 leads to the marriage: CLEAR_1 is set, the profile is reset to
		// the new id, and the old MyChara is replaced by a new one.
		Drag(girl, 3, 7);
		Assert.Equal(1, Pref("CLEAR_1"));
		Assert.Equal(kind + 1, Pref("UserCharaId"));
		Assert.Equal(1, Pref("UserCharaLevel"));
		Assert.Equal(0, Pref("UserCharaExp"));
		Assert.True(Active("Marriage_" + kind + "(Clone)"));
		Assert.False(dog);
		Assert.True(Active("MyChara"));
		Assert.True(Active("MSGirlsTimeEnd"));
		Fire("MSGialDogTime", "GirlsTimeAnimeEndFinish");
		Assert.True(!Active("MSGirlsTimeEnd") && Bool("MSGialDogTime", "IS_RESET"));
		// Main music stays off while the marriage popup is open. Closing the popup starts both the
		// music and the night animation.
		Assert.False(Logged("[Audio] GameManager plays main_bgm"));
		Tap("Marriage_popup_close_button");
		Assert.True(Active("MSNightAnime"));
		Assert.True(Logged("[Audio] GameManager plays main_bgm"));
		Fire("MSNightAnime", "NightAnimeFinish");
		Assert.True(Active("Born_pop(Clone)"));
		Assert.False(Active("MSNightAnime"));
		// The ad comes between 50 and 70 frames after the birth popup appears.
		Frames(50);
		Assert.False(Logged("[Activity] interstitial ad shown"));
		Frames(20);
		Assert.True(Logged("[Activity] interstitial ad shown"));
		Tap("Main_status_button");
		Assert.True(Bool("Main_status_button", "ON_CLICK"));
		Assert.False(Logged("[Engine] exception"));
	}

	[Fact]
	public void PauseSchedulesPushAndResumeMakesEnemies()
	{
		Play();
		// Pausing saves the last touch and schedules alarm #2 for 780 s ahead.
		EngineHost.Pause(true);
		Assert.InRange(Pref("last_touch_now"), Now - 1, Now);
		Assert.True(Logged("[Alarm] scheduled #2 in 780 s"));
		// Resuming four minutes later removes alarms 1 to 3 and adds one enemy per minute, 2 + 4 =
		// 6, both in prefs and on screen.
		Away(4);
		EngineHost.Pause(false);
		Assert.True(Logged("[Alarm] removed #1") && Logged("[Alarm] removed #2") && Logged("[Alarm] removed #3"));
		Assert.Equal(6, Pref("EnemysCount"));
		Assert.Equal(6, Dogs().Length);
	}

	[Fact]
	public void MusicStopsAndStartsAndVolumeButtonsClick()
	{
		Play();
		Fire("GameManager", "stopMusic");
		Assert.True(Logged("[Audio] GameManager stopped"));
		Fire("GameManager", "startMusic");
		Assert.True(Logged("[Audio] GameManager plays main_bgm"));
		// The two volume buttons are tapped in turn, and each keeps its own ON_CLICK set.
		Tap("Main_volume_button_on");
		Tap("Main_volume_button_off");
		Assert.True(Bool("Main_volume_button_on", "ON_CLICK") && Bool("Main_volume_button_off", "ON_CLICK"));
	}

	[Fact]
	public void HomeAndOthersButtonsLeave()
	{
		Play();
		// 130 frames plus the two from Play make about 2.2 s at 60 frames a second, logged as a
		// stay of 2, so the interval is in whole seconds.
		Frames(130);
		Tap("Main_others_button");
		Assert.True(Bool("Main_others_button", "ON_CLICK"));
		Fire("Main_others_button", "MSBtRecommendSceneMovieFinish");
		Assert.Equal("Recomend_scene", EngineHost.CurrentScene);
		Assert.True(Logged("[Analytics] timing category=Stay interval=2 name=Play label=Play"));
		// Main_scene is loaded again because the step before left it.
		Load("Main_scene");
		Frames(2);
		Tap("Main_home_button");
		Assert.True(Bool("Main_home_button", "ON_CLICK"));
		Fire("Main_home_button", "MSBtTitleSceneMovieFinish");
		Assert.Equal("Title_scene", EngineHost.CurrentScene);
	}

	[Fact]
	public void AdsAddedAndBannerDropped()
	{
		// The interstitial ad and its targeting lines are logged at start, and the banner is added
		// only once.
		Play();
		foreach (string line in new[] { "interstitial ad added: publisher YOUR_PUBLISHER_ID, placement YOUR_INTERSTITIAL_PPID, size 300x250", "ad keyword game", "ad user gender male", "ad user birthday 2000-08-08", "ad user postcode 123456" })
			Assert.True(Logged("[Activity] " + line));
		string banner = "[Activity] banner ad added: publisher YOUR_PUBLISHER_ID, placement YOUR_INLINE_PPID, size 320x50, isBottom";
		Assert.Single(EngineHost.Lines, banner);
		// A failed banner adds the same banner again, so its line now appears twice.
		Fire("DomobController", "onDomobAdFailed");
		Assert.Equal(2, EngineHost.Lines.Count(l => l == banner));
		Fire("DomobController", "onInterstitialAdReady");
		Fire("DomobController", "onInterstitialAdFailed");
		Assert.True(Logged("onInterstitialAdReady") && Logged("[Error] onInterstitialAdFailed"));
		// Firing the home button's finish event leaves the scene, which destroys the banner.
		Fire("Main_home_button", "MSBtTitleSceneMovieFinish");
		Assert.True(Logged("[Activity] banner ad destroyed"));
	}
}
