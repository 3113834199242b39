/*
 * Checks the WeChat share path: the main scene's ShareButton, the mapping of OnResp codes on the
 * Wechat object, and the buttons of the WeChatDemo scene, with the plugin installed and, in the
 * last test, not installed. The demo is clicked through its GUI layout, and Click turns canvas
 * coordinates into screen taps.
 */
using System.IO;
using System.Text;
using UnityEngine;
using Xunit;

public class WeChatTests : GameTest
{
	[Fact]
	public void ShareButtonSharesFixedText()
	{
		Load("Main_scene");
		Frames(2);
		Assert.True(Logged("[WeChat plugin] init app YOUR_WECHAT_APP_ID, listener Wechat"));
		GameObject share = Find("ShareButton");
		EngineHost.Press(EngineHost.ScreenPointOf(share));
		Frames(1);
		// While pressed, the button's x scale is 1.4. On release its y scale is 1.6 and the share
		// goes out.
		Assert.Equal(1.4f, share.transform.localScale.x);
		EngineHost.Release();
		Frames(1);
		Assert.Equal(1.6f, share.transform.localScale.y);
		Assert.True(Logged("[WeChat plugin] shares to timeline: text \"在聚拢过来的狗群中，期待邂逅着自己可爱的另一半。结婚、生孩子、小狗的生活，比想象要忙！ http://apps.example/applist/android.html\""));
		Assert.True(Logged("Success Success."));
		Assert.False(Logged("[Engine] exception"));
	}

	[Fact]
	public void OnRespCodesMapToReturnCodes()
	{
		Load("Title_scene");
		Frames(1);
		string[,] cases = {
			{ "0", "Success Success." },
			{ "-1", "ERROR_COMMON, error msg : Error code common." },
			{ "-2", "ERROR_USER_CANCEL, error msg : Error code cancel." },
			{ "-3", "ERROR_SENT_FAIL, error msg : Error code sent fail." },
			{ "-4", "ERROR_AUTH_DENY, error msg : Error code auth deny." },
			{ "-5", "ERROR_UNSUPPORT, error msg : Error code unsupport." },
			{ "7", "ERROR_COMMON, error msg : Error code unknow." },
		};
		// Code 0 is logged plainly and every other code is logged as an error. An unknown code
		// such as 7 falls back to ERROR_COMMON.
		for (int i = 0; i < cases.GetLength(0); i++) {
			Fire("Wechat", "OnResp", cases[i, 0]);
			Assert.True(Logged(i == 0 ? cases[i, 1] : "[Error] Error : " + cases[i, 1]), cases[i, 0]);
		}
	}

	/// <summary>Clicks the demo's GUI button whose rect starts at y on the 480x320 canvas.</summary>
	static void Click(int y)
	{
		// Canvas y runs down from the top while screen y runs up, so y + 10 is flipped. On a 960
		// by 640 screen, Click(30) taps x 480, y 640 - 2 * 40 = 560.
		EngineHost.Tap(new Vector2(Screen.width / 480f * 240, Screen.height - Screen.height / 320f * (y + 10)));
		Frames(1);
	}

	[Fact]
	public void DemoButtons()
	{
		Load("WeChatDemo");
		Frames(1);
		Click(30);
		Assert.True(Logged("[WeChat plugin] init app YOUR_WECHAT_APP_ID, listener WeChat") && Logged("[GUI] label: WeChat Init Success"));
		Click(50);
		Assert.True(Logged("[WeChat plugin] opens WeChat") && Logged("[GUI] label: WeChat Open Success"));
		Click(70);
		Assert.True(Logged("[WeChat plugin] shares to timeline: news \"Title\" (Description), thumbnail wechat_thumbnail.png ("));
		Assert.True(Logged("[GUI] label: Callback return code : SUCCESS, return msg : Success."));
		Click(190);
		Assert.True(Logged("[GUI] label: Yes, it is supported"));
		Click(110);
		Assert.True(Logged("[WeChat plugin] shares to timeline: text \"This is share text\""));
		Click(230);
		Assert.True(Logged("[GUI] label: Share Contact Now!!"));
		Click(130);
		Assert.True(Logged("[WeChat plugin] shares to chat: image, thumbnail wechat_thumbnail.png ("));
		// Bytes 1 to 3 of a PNG file read PNG, so both images were written out as PNG files.
		foreach (string file in new[] { "wechat_thumbnail.png", "wechat_content.png" })
			Assert.Equal("PNG", Encoding.ASCII.GetString(File.ReadAllBytes(Path.Combine(Application.persistentDataPath, file)), 1, 3));
		Click(150);
		Assert.True(Logged("[WeChat plugin] shares to chat: music \"A Voice for You!\""));
		Click(170);
		Assert.True(Logged("[WeChat plugin] shares to chat: video \"Steve Jobs\""));
		Click(210);
		Assert.True(Logged("[WeChat plugin] opens the store page of WeChat"));
		// Its error label appears only after some frames, so the test runs frames until it shows.
		Click(90);
		FramesUntil(() => Logged("[GUI] label: Callback return code : ERROR_COMMON, return msg : Image url texture not found"));
		Assert.False(Logged("(missing)") || Logged("[Engine] exception"));
	}

	[Fact]
	public void WithoutWeChatSharesReportUnsupported()
	{
		// installed is static, so finally sets it back for the other tests.
		com.galtato.wechat.WechatPlugin.installed = false;
		try {
			Load("WeChatDemo");
			Frames(1);
			Click(30);
			Click(110);
			Assert.True(Logged("[GUI] label: Callback return code : ERROR_UNSUPPORT, return msg : WXApp not install and not supported api"));
			Assert.False(Logged("[WeChat plugin] shares"));
			Click(190);
			Assert.True(Logged("[GUI] label: No, please upgrade wechat app and try again."));
		} finally {
			com.galtato.wechat.WechatPlugin.installed = true;
		}
	}
}
