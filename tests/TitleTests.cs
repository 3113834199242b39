using UnityEngine;
using Xunit;

public class TitleTests : GameTest
{
	[Fact]
	public void PlayButtonLoadsMainScene()
	{
		Load("Title_scene");
		Frames(2);
		Tap("Titile_play_button");
		Assert.True(Bool("Titile_play_button", "ON_CLICK"));
		Fire("Titile_play_button", "TSBtPlayFinish");
		Assert.Equal("Main_scene", EngineHost.CurrentScene);
	}
}
