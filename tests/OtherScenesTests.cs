/*
 * Checks the Help and Recomend scenes on their own. Each loads, logs its analytics screen or fills
 * its texts, answers taps, and moves to another scene when its back button's animation event
 * fires.
 */
using UnityEngine;
using Xunit;

public class OtherScenesTests : GameTest
{
	[Fact]
	public void HelpScreen()
	{
		Load("Help_scene");
		Frames(2);
		Assert.True(Logged("[Analytics] screen Help"));
		// A tap on an empty point changes no animator bool.
		EngineHost.Tap(new Vector2(320f, 900f));
		Assert.False(Logged("[Animator]"));
		Tap("Guid_back_button");
		Assert.True(Bool("Guid_back_button", "ON_CLICK"));
		Fire("Guid_back_button", "HSBackBtFinish");
		Assert.Equal("Title_scene", EngineHost.CurrentScene);
		Assert.True(Logged("[Animator] Guid_back_button ON_CLICK = False"));
		Assert.True(Logged("[Analytics] timing category=Stay interval=0 name=Help label=Help"));
	}

	[Fact]
	public void RecommendScreen()
	{
		Load("Recomend_scene");
		Frames(2);
		for (int i = 1; i <= 4; i++) {
			GUIText text = Find("Site" + i + "Desc").GetComponent<GUIText>();
			// 13 scaled by 640/480 in integer math is 8320 / 480 = 17.
			Assert.Equal(13 * 640 / 480, text.fontSize);
			Assert.NotEmpty(text.text);
		}
		string[] banners = { "p_takumi", "p_gurimo", "p_icontaps", "p_mystamp" };
		string[] apps = { "talvito.saitoutakumi", "dordazo.DropGameArc", "dordazo.icon", "dordazo.newyear" };
		for (int i = 0; i < 4; i++) {
			Tap(banners[i]);
			Assert.True(Logged("[Device] opens https://play.google.com/store/apps/details?id=com." + apps[i] + "&hl=ja"));
		}
		Tap("Recomend_btn_back");
		Assert.True(Bool("Recomend_btn_back", "ON_CLICK"));
		Fire("Recomend_btn_back", "RSBackBtFinish");
		Assert.Equal("Main_scene", EngineHost.CurrentScene);
	}
}
