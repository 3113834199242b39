/*
 * Tests single parts outside the game flow: camera fitting, level-up particle sorting,
 * NativeMethod callbacks, PacketWriter framing and HttpWrapper requests. The camera tests set the
 * screen size before each Load because fitting happens as the scene starts. The HTTP test runs the
 * local game server from TitleTests.Serve and steps frames until each callback lands.
 */
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Builder;
using UnityEngine;
using Xunit;

public class PartsTests : GameTest
{
	static Camera CameraOf(string scene)
	{
		Load(scene);
		return Find("Main Camera").GetComponent<Camera>();
	}

	[Fact]
	public void CameraFittingLetterboxesAndRemovesItself()
	{
		// 1080 by 2340 is narrower than 640 by 1136, so the view is letterboxed. 0.4615 / 0.5634
		// gives height 0.8192, and (1 - 0.8192) / 2 gives y 0.0904. Values are rounded to four
		// places before comparing.
		Screen.SetResolution(1080, 2340, false);
		Camera cam = CameraOf("Title_scene");
		Assert.Null(cam.GetComponent<CameraUtil>());
		Assert.Equal(new[] { 10.3f, 0.0904f, 0.8192f }, new[] { cam.orthographicSize, cam.rect.y, cam.rect.height }.Select(v => (float)System.Math.Round(v, 4)));
		cam = CameraOf("Recomend_scene");
		Assert.Null(cam.GetComponent<ScroolCameraUtil>());
		Assert.Equal(new[] { 10.3f, 0.0904f, 0.8192f }, new[] { cam.orthographicSize, cam.rect.y, cam.rect.height }.Select(v => (float)System.Math.Round(v, 4)));
	}

	[Fact]
	public void CameraSizeByScreenRatioBand()
	{
		// Aspect ratios run from 0.75 down to about 0.563, and the narrower the screen, the larger
		// the orthographic size, in both scenes alike.
		int[,] sizes = { { 768, 1024 }, { 640, 1040 }, { 600, 1020 }, { 600, 1044 }, { 640, 1136 } };
		float[] expected = { 8.7f, 9.3f, 9.6f, 9.9f, 10.3f };
		foreach (string scene in new[] { "Help_scene", "Recomend_scene" }) {
			for (int i = 0; i < expected.Length; i++) {
				Screen.SetResolution(sizes[i, 0], sizes[i, 1], false);
				Assert.Equal(expected[i], CameraOf(scene).orthographicSize);
			}
		}
	}

	[Fact]
	public void LevelUpParticlesDrawOnForeground()
	{
		Load("Main_scene");
		Frames(1);
		Renderer renderer = Find("MSLevelUpEffect").GetComponent<Renderer>();
		Assert.Equal("foreground", renderer.sortingLayerName);
		Assert.Equal(2, renderer.sortingOrder);
	}

	[Fact]
	public void NativeMethodCallbacks()
	{
		Load("Title_scene");
		Fire("NativeMethod", "CallFuncA", "x");
		Fire("NativeMethod", "getDeviceToken");
		Assert.Contains("CallFuncA", EngineHost.Lines);
		Assert.Contains("CallFuncA00", EngineHost.Lines);
		Assert.Contains("getDeviceToken", EngineHost.Lines);
		Assert.Null(NativeMethod.getDeviceTokenByNative());
	}

	[Fact]
	public void PacketWriterFramesMessages()
	{
		PacketWriter writer = new PacketWriter();
		MemoryStream stream = new MemoryStream();
		// The first message is five bytes longer than its payload of 200000 bytes plus one for the
		// bool, and true ends it as a 1.
		writer.BeginMessage(RemoteMessage.Invalid);
		writer.Write(new byte[200000]);
		writer.Write(true);
		writer.EndMessage(stream);
		byte[] first = stream.ToArray();
		Assert.Equal(5 + 200001, first.Length);
		Assert.Equal(new byte[] { 0, 0x41, 0x0D, 0x03, 0 }, first.Take(5));
		Assert.Equal(1, first[^1]);

		// The stream is emptied and the writer reused, so the expected 15 bytes show that the
		// second message carries nothing from the first.
		stream.SetLength(0);
		writer.BeginMessage(RemoteMessage.Invalid);
		writer.Write(7);
		writer.Write("ab");
		writer.EndMessage(stream);
		Assert.Equal(new byte[] { 0, 10, 0, 0, 0, 7, 0, 0, 0, 2, 0, 0, 0, 97, 98 }, stream.ToArray());
	}

	[Fact]
	public async Task HttpWrapperGetAndPost()
	{
		WebApplication app = TitleTests.Serve();
		try {
			Load("Help_scene");
			HttpWrapper http = new GameObject("Http").AddComponent<HttpWrapper>();
			string url = "http://games.example/waitdogs/api/t_user.php";
			WWWForm form = new WWWForm();
			form.AddField("uuid", "wrapper-test");
			(bool ok, WWW www)? result = null;
			// The callback stores its arguments in a nullable tuple that is reset before each
			// request, so FramesUntil waits for the next call.
			HttpWrapper.OnComplete done = (ok, www) => result = (ok, www);

			http.POST(url, form, done);
			FramesUntil(() => result != null);
			Assert.True(result.Value.ok);
			Assert.Equal("registered wrapper-test", result.Value.www.text);

			result = null;
			http.GET(url, done);
			FramesUntil(() => result != null);
			Assert.False(result.Value.ok);
			Assert.StartsWith("405", result.Value.www.error);

			// With the server stopped, the POST still calls back, with ok false and an error set.
			await app.StopAsync();
			result = null;
			http.POST(url, form, done);
			FramesUntil(() => result != null);
			Assert.False(result.Value.ok);
			Assert.NotNull(result.Value.www.error);
		} finally {
			await app.StopAsync();
		}
	}
}
