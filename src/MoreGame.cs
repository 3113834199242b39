/*
 * Shows the publisher's app-list page in a web view over the game, choosing the page by device
 * language. Start hides the panel until ShowWebView activates it, builds a new web view, sizes it
 * and reveals it half a second later. HideWebView hides both again.
 */
using UnityEngine;
using System.Collections;

public class MoreGame : MonoBehaviour {
	public WebViewObject webview;
	string url;
	bool enabledHide;
	public Transform closeBtn;

	// Use this for initialization
	void Awake()
	{	
		CheckDeviceAndLanguage();
	}

	void Start () {
		// Hides the panel at launch so it stays invisible until ShowWebView is called.
		gameObject.SetActive(false);
	}

	// Update is called once per frame
	void Update () {
		
	}

	public void ShowWebView()
	{
		// Activation must come before StartCoroutine below, because Unity cannot start a coroutine
		// on an inactive object.
		gameObject.SetActive(true);
		enabledHide = false;
		CheckDeviceAndLanguage();

        if (webview != null) { Destroy(webview.gameObject); webview = null; } // workaround webview > close webview > open again

        if (webview == null && Application.internetReachability != NetworkReachability.NotReachable) {
            webview = new GameObject("WebViewObject").AddComponent<WebViewObject>();

            webview.Init(null);
			Debug.LogError(url);
			webview.LoadURL(url);

            // Size
            SetWebViewSize();
            StartCoroutine(WaitBeforeShowWebView());
		}
		else
		{
			enabledHide = true;
		}
	}

	public void SetWebViewSize()
	{
		if (webview != null)
		{
			SetMarginForScreenHeight();
		}
	}

	public void SetMarginForScreenHeight()
	{
		// The multiplication runs first in integer math: a 1920-pixel screen gives 1920*250/960+5
		// = 505 pixels of bottom margin, and a 960-pixel screen gives 255.
		int marginHeight = Screen.height * 250/960 + 5;
		webview.SetMargins(0, 0, 0, marginHeight);

		Vector3 pos = closeBtn.localPosition;
		pos.y = -6;
		if (Screen.height > 960)
		{
			pos.y = -7;
		}
		closeBtn.localPosition = pos;
	}

	public IEnumerator WaitBeforeShowWebView()
	{
		yield return new WaitForSeconds(0.5f);
		enabledHide = true;
		if (webview != null)
		{
			webview.SetVisibility(true);
		}
	}

	public void CheckDeviceAndLanguage()
	{
		Debug.Log("Language:" + Application.systemLanguage);
		if (Application.systemLanguage == SystemLanguage.Japanese)
		{
			url = "http://apps.example/applist/android_ja.html";
		}
		else
		{
			url = "http://apps.example/applist/android.html";
		}
	}

	public void HideWebView()
	{
        if (webview != null) webview.SetVisibility(false);
        // Deactivating also stops a pending WaitBeforeShowWebView, so hiding within half a second
        // keeps the page from appearing.
        gameObject.SetActive(false);
	}
}
