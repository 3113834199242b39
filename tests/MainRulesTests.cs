/*
 * Plays the main scene under fixed conditions and checks its rules. The rules covered are the
 * animator flags that the experience gauge and level-up animation raise, which status pages the
 * status menu lets the player step through, and how many dogs appear for time away, with fifteen
 * as the cap. They also cover when a tapped, held or dragged girl is lost, escapes or is kept, and
 * which marriage picture shows for each pairing. Results are read from animator bools, GUIText
 * text, saved PlayerPrefs values, active objects and the log.
 */
using UnityEngine;
using Xunit;

public class MainRulesTests : MainTest
{
	[Fact]
	public void GaugeStepsAndLevelUpOnlyAtThresholdBelowEight()
	{
		Play(1, 2, 30);
		Assert.True(Bool("MSExpGauge", "IS_LEVELUP50"));
		Assert.False(Bool("MSExpGauge", "IS_LEVELUP60"));
		Assert.False(Bool("MSCLevelupAnime", "IS_LEVELUP"));
		// With a second argument of 2, a third argument of 41 leaves the level-up animation off,
		// while 40 with 2 at the end turns it on. A 2 with 40 is the case that starts it here, not
		// any larger value.
		Play(1, 2, 41);
		Assert.False(Bool("MSCLevelupAnime", "IS_LEVELUP"));
		Play(1, 8, 240);
		Assert.False(Bool("MSCLevelupAnime", "IS_LEVELUP"));
		Play(1, 8, 270);
		Assert.True(Bool("MSExpGauge", "IS_LEVELUP50"));
		Play(1, 2, 40);
		Assert.True(Bool("MSCLevelupAnime", "IS_LEVELUP"));
		// Finishing the animation clears its flag, saves the level as 3 and raises the social
		// popup's level-up flag.
		Fire("MSCLevelupAnime", "finish");
		Assert.False(Bool("MSCLevelupAnime", "IS_LEVELUP"));
		Assert.Equal(3, Pref("UserCharaLevel"));
		Assert.True(Bool("MSSocalPopup", "IS_LEVELUP"));
		Assert.False(Logged("[Engine] exception"));
	}

	[Fact]
	public void StatusStepsOnlyThroughLevelsReachedOrCleared()
	{
		// Marks status 2 as cleared before play, so its icon shows as _on while status 3 stays
		// _off.
		PlayerPrefs.SetInt("CLEAR_2", 1);
		Play(1, 3, 40);
		Tap("Main_status_button");
		Fire("Main_status_button", "MSBtStatusViewFinish");
		Fire("MSStatusMenuBlock", "MSBtStatusAnimeFinish");
		GUIText name = Text("MSStatusName");
		Tap("Status_btn_prev");
		Assert.Equal("胎儿", name.text);
		for (int i = 0; i < 3; i++) Tap("Status_btn_next");
		Assert.Equal("保育园儿童", name.text);
		Assert.True(Active("Status_2_on(Clone)") && Active("Status_3_off(Clone)"));
		// Tapping an _off icon leaves the page as it was, while tapping an _on icon jumps to that
		// status page.
		Tap("Status_3_off(Clone)");
		Assert.Equal("保育园儿童", name.text);
		Tap("Status_2_on(Clone)");
		Assert.Equal("胎儿", name.text);
		for (int i = 0; i < 8; i++) Tap("Status_btn_next");
		Assert.Equal("结婚适龄期", name.text);
		Assert.StartsWith("上班真无聊", Text("MSStatusDescription").text);
	}

	[Fact]
	public void EnemiesForTimeAwayCappedAtFifteen()
	{
		Away(30);
		Play();
		Assert.Equal(15, Dogs().Length);
		Assert.Equal(15, Pref("EnemysCount"));
		// After 400 more frames the count is still fifteen, so time passing in play adds no dogs
		// past the cap.
		Frames(400);
		Assert.Equal(15, Dogs().Length);
		PlayerPrefs.SetInt("EnemysCount", 0);
		Away(1);
		Play();
		// From a saved count of 0, Away(1) gives 2 dogs. From a saved count of 2, Away(3) gives 7,
		// so the saved count is part of the total.
		Assert.Equal(2, Dogs().Length);
		PlayerPrefs.SetInt("EnemysCount", 2);
		Away(3);
		Play();
		Assert.Equal(7, Dogs().Length);
		// A rare dog is one spawn in 29; all three rare kinds come.
		var rare = new System.Collections.Generic.HashSet<string>();
		// The loop ends once all three rare names have been seen. The seed fixed before each test
		// makes the number of rounds repeatable.
		for (int i = 0; i < 150 && rare.Count < 3; i++) {
			PlayerPrefs.SetInt("EnemysCount", 15);
			Play();
			foreach (GameObject dog in Dogs()) if (dog.name == "dog9" || dog.name == "dog10" || dog.name == "dog11") rare.Add(dog.name);
		}
		Assert.Equal(3, rare.Count);
	}

	[Fact]
	public void GirlCaughtOnlyInZoneAndEscapesWhenLetGo()
	{
		Play(1, 8, 240);
		GameObject girl = NewGirl();
		string kind = girl.name;
		EngineHost.Tap(girl);
		Assert.False(girl);
		Assert.True(Active("Nigeta_pop(Clone)"));
		Assert.Equal(1, Pref("get_" + kind));
		GameObject runner = Girl();
		Assert.Equal("EscapeGog", runner.tag);
		Frames(20);
		Assert.False(runner);
		// Held above y 2, she may slip away: the copy runs off and the one held is gone.
		girl = NewGirl();
		EngineHost.Press(EngineHost.ScreenPointOf(girl));
		Frames(1);
		To(0f, 4f);
		for (int i = 0; i < 2000 && girl.tag != "EscapeGog"; i++) Frames(1);
		// The extra frame is needed because Destroy only takes effect at the end of a frame.
		Frames(1);
		Assert.False(girl);
		EngineHost.Release();
		runner = Girl();
		Frames(60);
		Assert.False(runner);
		girl = NewGirl();
		EngineHost.Press(EngineHost.ScreenPointOf(girl));
		Frames(1);
		// Four points 1.3 units left of, right of, below and above (3, 7) all keep the held girl
		// alive.
		foreach (var (x, y) in new[] { (1.7f, 7f), (4.3f, 7f), (3f, 5.7f), (3f, 8.3f) }) {
			To(x, y);
			Assert.True(girl);
		}
		To(2.2f, 6.2f);
		EngineHost.Release();
		Frames(1);
		Assert.False(girl);
		Assert.Equal(1, Pref("CLEAR_1"));
		Assert.NotEqual(1, Pref("UserCharaId"));
	}

	[Fact]
	public void MarriagePictureByDogAndGirl()
	{
		// Dog ids 1..4 each marry dog12, dog13 and dog14 (the girl's kind is her name).
		for (int n = 1; n <= 12; n++) {
			// For n = 5, (5 - 1) / 3 + 1 is 2 and (5 - 1) % 3 + 12 is 13, so dog id 2 with dog13
			// must show Marriage_5.
			Play((n - 1) / 3 + 1, 8, 240);
			GameObject girl = NewGirl();
			girl.name = "dog" + ((n - 1) % 3 + 12);
			Drag(girl, 3, 7);
			Assert.True(Active("Marriage_" + n + "(Clone)"), "Marriage_" + n);
		}
	}
}
