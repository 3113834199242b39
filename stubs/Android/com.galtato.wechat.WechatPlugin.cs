/*
 * Stand-in for the Java side of the WeChat plugin (not the real plugin): WeChat is taken as
 * installed unless the host says the device lacks it (installed); each share prints what would be shared, then answers the listener object with OnResp
 * "0" (success) through UnityPlayer.UnitySendMessage.
 */
using System.IO;
using UnityEngine;

namespace com.galtato.wechat
{
	public class WechatPlugin
	{
		string listener;

		/// <summary>The stand-in's own setting: whether this device has WeChat.</summary>
		public static bool installed = true;

		public WechatPlugin() { }

		public void InitObject(string appId, string listenerObjectName)
		{
			listener = listenerObjectName;
			EngineHost.Print("[WeChat plugin] init app " + appId + ", listener " + listenerObjectName);
		}

		public bool isWXAppInstalled() { return installed; }
		public bool isWXAppSupportApi() { return installed; }

		public bool openWXApp()
		{
			EngineHost.Print("[WeChat plugin] opens WeChat");
			return true;
		}

		public void openWXAppOnAppStore()
		{
			EngineHost.Print("[WeChat plugin] opens the store page of WeChat");
		}

		public void shareTextContent(string text, bool timeline)
		{
			Share(timeline, "text \"" + text + "\"");
		}

		public void shareImageContent(string thumbnailPath, string contentPath, bool timeline)
		{
			Share(timeline, "image, thumbnail " + FileInfo(thumbnailPath) + ", content " + FileInfo(contentPath));
		}

		public void shareMusicContent(string title, string description, string thumbnailPath, string musicUrl, string musicDataUrl, bool timeline)
		{
			Share(timeline, "music \"" + title + "\" (" + description + "), thumbnail " + FileInfo(thumbnailPath) + ", music " + musicUrl + ", data " + musicDataUrl);
		}

		public void shareVideoContent(string title, string description, string thumbnailPath, string videoUrl, bool timeline)
		{
			Share(timeline, "video \"" + title + "\" (" + description + "), thumbnail " + FileInfo(thumbnailPath) + ", video " + videoUrl);
		}

		public void shareNewsContent(string title, string description, string thumbnailPath, string webpageUrl, bool timeline)
		{
			Share(timeline, "news \"" + title + "\" (" + description + "), thumbnail " + FileInfo(thumbnailPath) + ", page " + webpageUrl);
		}

		public void shareNonGifContent(string thumbnailPath, string contentPath, bool timeline)
		{
			Share(timeline, "emoticon, thumbnail " + FileInfo(thumbnailPath) + ", content " + FileInfo(contentPath));
		}

		public void shareGifContent(string thumbnailPath, string contentPath, bool timeline)
		{
			Share(timeline, "animated emoticon, thumbnail " + FileInfo(thumbnailPath) + ", content " + FileInfo(contentPath));
		}

		void Share(bool timeline, string what)
		{
			EngineHost.Print("[WeChat plugin] shares to " + (timeline ? "timeline" : "chat") + ": " + what);
			com.unity3d.player.UnityPlayer.UnitySendMessage(listener, "OnResp", "0");
		}

		/// <summary>A bare file name, looked up under persistentDataPath as the game writes it.</summary>
		static string FileInfo(string name)
		{
			string path = Path.Combine(Application.persistentDataPath, name ?? "");
			return File.Exists(path) ? name + " (" + new FileInfo(path).Length + " bytes)" : name + " (missing)";
		}
	}
}
