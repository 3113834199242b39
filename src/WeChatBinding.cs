/*
 * Static bridge to the Java-side messaging plugin. One AndroidJavaObject is created on first use
 * and reused, and each method forwards its arguments by Java method name. Share and init calls do
 * nothing off Android. The query methods return the plugin's answers directly.
 */
using UnityEngine;

public class WeChatBinding {
	/// <summary>
	/// Shared by every call, created lazily in GetWechatJavaObject and never released.
	/// </summary>
	private static AndroidJavaObject _wechatPlugin = null;
	private static AndroidJavaObject GetWechatJavaObject()
	{
		// Create object once and cache it for reuse
		if (_wechatPlugin == null) {
			Debug.Log ("New WechatPlugin");
			_wechatPlugin = new AndroidJavaObject("com.galtato.wechat.WechatPlugin");
		}

		return _wechatPlugin;
	}

	#region Share
	public static void ShareTextContent(string text, bool timeline) {
		Debug.Log("WeChat Share Text Content");
		if(Application.platform == RuntimePlatform.Android)
		{
			// The string names the Java method, and the arguments go in this order, so both must
			// match the plugin's signature or the call fails at run time.
			GetWechatJavaObject().Call("shareTextContent", text, timeline);
		}
	}

	/// <summary>
	/// From WeChat, thumbnailPath and contentPath are the bare file names it writes under
	/// persistentDataPath.
	/// </summary>
	public static void ShareImageContent(string thumbnailPath, string contentPath, bool timeline) {
		Debug.Log("WeChat Share Image Content");
		if(Application.platform == RuntimePlatform.Android)
		{
			GetWechatJavaObject().Call("shareImageContent", thumbnailPath, contentPath, timeline);
		}
	}

	public static void ShareMusicContent(string title, string description, string thumbnailPath, string musicUrl, string musicDataUrl, bool timeline) {
		if(Application.platform == RuntimePlatform.Android)
		{
			GetWechatJavaObject().Call("shareMusicContent", title, description, thumbnailPath, musicUrl, musicDataUrl, timeline);
		}
	}

	public static void ShareVideoContent(string title, string description, string thumbnailPath, string videoUrl, bool timeline) {
		Debug.Log("WeChat Share Video Content");
		if(Application.platform == RuntimePlatform.Android)
		{
			GetWechatJavaObject().Call("shareVideoContent", title, description, thumbnailPath, videoUrl, timeline);
		}
	}

	public static void ShareNewsContent(string title, string description, string thumbnailPath, string webpageUrl, bool timeline) {
		Debug.Log("WeChat Share New Content");
		if(Application.platform == RuntimePlatform.Android)
		{
			GetWechatJavaObject().Call("shareNewsContent", title, description, thumbnailPath, webpageUrl, timeline);
		}
	}

	public static void ShareNonGifContent(string thumbnailPath, string contentPath, bool timeline) {
		Debug.Log("WeChat Share Non Gif Content");
		if(Application.platform == RuntimePlatform.Android)
		{
			GetWechatJavaObject().Call("shareNonGifContent", thumbnailPath, contentPath, timeline);
		}
	}

	public static void ShareGifContent(string thumbnailPath, string contentPath, bool timeline) {
		Debug.Log("WeChat Share Gif Content");
		if(Application.platform == RuntimePlatform.Android)
		{
			GetWechatJavaObject().Call("shareGifContent", thumbnailPath, contentPath, timeline);
		}
	}
	#endregion Share

	#region System

	public static void Init(string wechatAppId, string listenerGameObject) {
		Debug.Log("WeChat Init");
		if(Application.platform == RuntimePlatform.Android)
		{
			Debug.Log("WeChat Init android");
			// WeChat.Init calls this with its own object name as listenerGameObject, along with
			// the app id.
			GetWechatJavaObject().Call("InitObject", wechatAppId, listenerGameObject);
		}
	}


	public static bool IsWXAppInstalled() {
		Debug.Log ("isWXAppInstalled " + GetWechatJavaObject().Call<bool>("isWXAppInstalled"));
		// Each query goes to the plugin on every call, and nothing is cached.
		return GetWechatJavaObject().Call<bool>("isWXAppInstalled");
	}

	public static bool IsWXAppSupportApi() {
		Debug.Log ("isWXAppSupportApi " + GetWechatJavaObject().Call<bool>("isWXAppSupportApi"));
		return GetWechatJavaObject().Call<bool>("isWXAppSupportApi");
	}

	public static void OpenWXAppOnAppStore() {
		if(Application.platform == RuntimePlatform.Android)
		{
			// Called directly, or by WeChat when a prompt to install is requested.
			GetWechatJavaObject().Call("openWXAppOnAppStore");
		}
	}

	public static bool OpenWXApp() {
		// Returns the plugin's own boolean, which WeChatDemo shows as open success or failure.
		return GetWechatJavaObject().Call<bool>("openWXApp");
	}

	#endregion System
}
