/*
 * Wraps the Android sharing binding as a scene singleton. Each share method first checks that the
 * messaging app is installed and supports the API. It then writes any thumbnail or image as a PNG
 * under persistentDataPath and hands file names and text to WeChatBinding. Results arrive as
 * numeric codes in OnResp, are mapped to ReturnCode and are forwarded to OnCallback subscribers.
 * Init must run first so the plugin knows the app id and which game object receives responses.
 */
using UnityEngine;
using System.IO;
using System;
using System.Collections;

public class WeChat : MonoBehaviour {

	#region Instance

	protected static WeChat instance;

	public static WeChat Instance
	{
		get
		{
			// The instance is looked up lazily and cached. If the scene has no WeChat component
			// this returns null, so a call such as WeChat.Instance.Init() then throws.
			if( instance == null )
			{
				instance = (WeChat) FindObjectOfType( typeof( WeChat ) );

				if( instance == null )
				{
					// if you need instance but you don't put WeChat script in scene, we won't auto create one, tell developer.
					Debug.LogError( "An instance of " + typeof( WeChat ) + " is needed in the scene, but there is none." );
				}
			}
			return instance;
		}
	}

	#endregion Instance
		
	#region Define Public Params

	public enum ReturnCode
	{
		SUCCESS					= 0, 		// success
		ERROR_COMMON			= 1, 		// error but can't tell which type ex, send failed, vendor's server fail, 
		ERROR_USER_CANCEL		= 2, 		// user cancel 
		ERROR_SENT_FAIL			= 3, 		// send failed
		ERROR_AUTH_DENY			= 4, 		// this mean you need reauthorization or you app's bundle/package name and sign are invalid.
		ERROR_UNSUPPORT			= 5 		// not support
	}
		
	public static string WeChatAppId = "YOUR_WECHAT_APP_ID"; 	// http://open.weixin.qq.com/ (WeChat Open Platform) -> developer center, use your app id instead

	public System.Action<ReturnCode, string> OnCallback; 

	#endregion Define Public Params
	private string thumbnailName = "wechat_thumbnail.png";
	private string contentName = "wechat_content.png";

	#region Public Functions

	public void Init()
	{
		// Passes this object's name as the listener, which is how the plugin addresses its
		// responses back to OnResp.
		WeChatBinding.Init(WeChatAppId, gameObject.name);
	}


	public void ShareTextContent(string text, bool timeline)
	{
		if (IsWXAppInstalledAndSupported())
		{
			WeChatBinding.ShareTextContent(text, timeline);
		}
	}

	public void ShareImageContent(Texture2D thumbnail, Texture2D content, bool timeline)
	{
		if (IsWXAppInstalledAndSupported())
		{
			// Both files use fixed names and are overwritten on every share. Only the bare file
			// name, not the full path, goes to the binding.
			File.WriteAllBytes(Application.persistentDataPath + "/" + thumbnailName, thumbnail.EncodeToPNG());
			File.WriteAllBytes(Application.persistentDataPath + "/" + contentName, content.EncodeToPNG());
			WeChatBinding.ShareImageContent(thumbnailName, contentName, timeline);
		}
	}

	public void ShareMusicContent(String title, String description, Texture2D thumbnail, String musicUrl, String musicDataUrl, bool timeline)
	{
		if (IsWXAppInstalledAndSupported())
		{
			File.WriteAllBytes(Application.persistentDataPath + "/" + thumbnailName, thumbnail.EncodeToPNG());
			WeChatBinding.ShareMusicContent(title, description, thumbnailName, musicUrl, musicDataUrl, timeline);
		}
	}
		

	public void ShareVideoContent(String title, String description, Texture2D thumbnail, String videoUrl, bool timeline)
	{
		if (IsWXAppInstalledAndSupported())
		{
			File.WriteAllBytes(Application.persistentDataPath + "/" + thumbnailName, thumbnail.EncodeToPNG());
			WeChatBinding.ShareVideoContent(title, description, thumbnailName, videoUrl, timeline);
		}
	}
		
	public void ShareNewsContent(String title, String description, String imageUrl, String webpageUrl, bool timeline)
	{
		if (IsWXAppInstalledAndSupported())
		{
			// The image must be downloaded first, so the other arguments wait in these fields. A
			// second call before the download ends replaces them for both pending shares.
			m_title = title;
			m_description = description;
			m_webpageUrl = webpageUrl;
			m_timeline = timeline;

			StartCoroutine(WaitForRequest(new WWW (imageUrl)));
		}
	}

	public void ShareNewsContent(String title, String description, Texture2D thumbnail, String webpageUrl, bool timeline)
	{
		if (IsWXAppInstalledAndSupported())
		{
			File.WriteAllBytes(Application.persistentDataPath + "/" + thumbnailName, thumbnail.EncodeToPNG());
			WeChatBinding.ShareNewsContent(title, description, thumbnailName, webpageUrl, timeline);
		}
	}



	public bool IsWXAppInstalledAndSupported(bool promptToInstall = false)
	{
		// The store opens only when asked. The share methods use the default false, so they never
		// open it.
		if (!WeChatBinding.IsWXAppInstalled() && promptToInstall)
		{
			WeChatBinding.OpenWXAppOnAppStore();
		}
		bool supported = WeChatBinding.IsWXAppInstalled() && WeChatBinding.IsWXAppSupportApi();
		if (!supported)
		{
			Debug.Log ("WXApp not install and not supported api");
			// Every failed check also reports ERROR_UNSUPPORT through OnCallback, so a share that
			// returns here still notifies listeners.
			Callback (ReturnCode.ERROR_UNSUPPORT, "WXApp not install and not supported api");
		}

		return supported;
	}

	public bool OpenWXApp()
	{
		return WeChatBinding.OpenWXApp();
	}

	public void OpenWXAppOnAppStore()
	{
		WeChatBinding.OpenWXAppOnAppStore();
	}

	#endregion Public Functions

	#region Wrap Callback
	void OnResp(string msg)
	{
		Debug.Log ("WeChatObject OnResp " + msg);
		// int.Parse throws on non-numeric text. A value such as -2 becomes ERROR_USER_CANCEL, and
		// anything outside 0 to -5, such as 7, becomes ERROR_COMMON.
		switch (int.Parse(msg))
		{
		case 0:
			Callback (ReturnCode.SUCCESS, "Success.");
			break;
		case -1:
			Callback (ReturnCode.ERROR_COMMON, "Error code common.");
			break;
		case -2:
			Callback (ReturnCode.ERROR_USER_CANCEL, "Error code cancel.");
			break;
		case -3:
			Callback (ReturnCode.ERROR_SENT_FAIL, "Error code sent fail.");
			break;
		case -4:
			Callback (ReturnCode.ERROR_AUTH_DENY, "Error code auth deny.");
			break;
		case -5:
			Callback (ReturnCode.ERROR_UNSUPPORT, "Error code unsupport.");
			break;
		default:
			Callback (ReturnCode.ERROR_COMMON, "Error code unknow.");
			break;
		}
	}
		
	void Callback(ReturnCode code, string message)
	{
		// With no subscriber, the result is dropped instead of throwing.
		if (OnCallback != null)
		{
			OnCallback (code, message);
		}
	}

	#endregion Wrap Callback

	#region Class CoRoutine Section

	string m_title;
	string m_description;
	string m_webpageUrl;
	bool   m_timeline;

	private IEnumerator WaitForRequest (WWW www) 
	{  
		yield return www;
		if (www.error == null)
		{
			// Reenters the texture overload, which checks support again before writing the
			// thumbnail.
			ShareNewsContent(m_title, m_description, www.texture, m_webpageUrl, m_timeline);
		} 
		else
		{
			Callback (ReturnCode.ERROR_COMMON, "Image url texture not found");
		}
	}  

	#endregion Class CoRoutine Section
}
