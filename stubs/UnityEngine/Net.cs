/*
 * Stand-in for the Unity engine (not the real engine): coroutines, WWW over real HTTP through
 * System.Net.Http (which honours the standard http_proxy setting), and textures that encode to
 * real PNG bytes.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
	public class WaitForSeconds
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public class Coroutine
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal bool done;
		float resumeAt;
		WWW waitingFor;

		internal void Step()
		{
			try {
				if (!routine.MoveNext()) { done = true; return; }
			} catch (Exception e) {
				EngineHost.Print("[Engine] exception in coroutine of " + owner.GetType().Name + ": " + e);
				done = true;
				return;
			}
			// Only WaitForSeconds and WWW are waited on; any other yielded value resumes on the
			// next tick. In Unity, a yielded Coroutine or enumerator makes the caller wait until
			// it finishes.
			resumeAt = routine.Current is WaitForSeconds w ? Time.time + w.seconds : 0f;
			waitingFor = routine.Current as WWW;
		}

		/// <summary>Stops with its behaviour or when its object goes inactive, as in Unity.</summary>
		internal void Tick()
		{
			if (done) return;
			if (!owner || !owner.gameObject.activeInHierarchy) { done = true; return; }
			if ((waitingFor != null && !waitingFor.isDone) || Time.time + 1e-4f < resumeAt) return;
			Step();
		}
	}

	public class WWWForm
	{
		internal readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();
		public void AddField(string fieldName, string value) { fields.Add(new KeyValuePair<string, string>(fieldName, value)); }
	}

	public class WWW
	{
		readonly Task request;
		byte[] body = new byte[0];
		string failure;

		public WWW(string url) : this(url, null) { }
		public WWW(string url, WWWForm form)
		{
			this.url = url;
			request = Task.Run(async () => {
				try {
					using (HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(30) }) {
						HttpResponseMessage response = form == null ? await client.GetAsync(url)
							: await client.PostAsync(url, new FormUrlEncodedContent(form.fields));
						body = await response.Content.ReadAsByteArrayAsync();
						if (!response.IsSuccessStatusCode) failure = (int)response.StatusCode + " " + response.ReasonPhrase;
					}
				} catch (Exception e) {
					failure = e.Message;
				}
			});
		}

		public string url { get; private set; }
		public bool isDone { get { return request.IsCompleted; } }
		/// <summary>Null on success; otherwise says what failed.</summary>
		public string error { get { return isDone ? failure : null; } }
		public byte[] bytes { get { return isDone ? body : new byte[0]; } }
		public string text { get { return System.Text.Encoding.UTF8.GetString(bytes); } }

		/// <summary>Sized from the downloaded PNG's header; anything else gives Unity's 8x8 placeholder.</summary>
		public Texture2D texture
		{
			get {
				byte[] b = bytes;
				bool png = b.Length >= 24 && b[1] == 'P' && b[2] == 'N' && b[3] == 'G';
				// Only the width and height are read from the PNG header and no pixels are
				// decoded; JPEG data also gets the 8x8 placeholder, though Unity decodes JPEG too.
				return png ? new Texture2D(BigEndian(b, 16), BigEndian(b, 20)) : new Texture2D(8, 8);
			}
		}

		static int BigEndian(byte[] b, int at) { return (b[at] << 24) | (b[at + 1] << 16) | (b[at + 2] << 8) | b[at + 3]; }
	}

	public class Texture2D : Object
	{
		public int width { get; private set; }
		public int height { get; private set; }
		public Texture2D(int width, int height) { this.width = width; this.height = height; name = ""; }

		/// <summary>A real PNG of the texture's size, every pixel blank (transparent).</summary>
		public byte[] EncodeToPNG()
		{
			MemoryStream png = new MemoryStream();
			png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 });
			MemoryStream header = new MemoryStream();
			header.Write(BigEndian(width)); header.Write(BigEndian(height));
			header.Write(new byte[] { 8, 6, 0, 0, 0 });
			Chunk(png, "IHDR", header.ToArray());
			MemoryStream pixels = new MemoryStream();
			using (ZLibStream z = new ZLibStream(pixels, CompressionLevel.Optimal, true)) {
				for (int row = 0; row < height; row++) z.Write(new byte[1 + width * 4]);
			}
			Chunk(png, "IDAT", pixels.ToArray());
			Chunk(png, "IEND", new byte[0]);
			return png.ToArray();
		}

		static byte[] BigEndian(int v) { return new[] { (byte)(v >> 24), (byte)(v >> 16), (byte)(v >> 8), (byte)v }; }

		static void Chunk(Stream s, string type, byte[] data)
		{
			byte[] typed = new byte[4 + data.Length];
			System.Text.Encoding.ASCII.GetBytes(type).CopyTo(typed, 0);
			data.CopyTo(typed, 4);
			s.Write(BigEndian(data.Length));
			s.Write(typed);
			uint crc = 0xFFFFFFFF;
			foreach (byte b in typed) {
				crc ^= b;
				for (int k = 0; k < 8; k++) crc = (crc & 1) != 0 ? (crc >> 1) ^ 0xEDB88320 : crc >> 1;
			}
			s.Write(BigEndian((int)~crc));
		}
	}
}
