/*
 * Stand-in for the web view plugin (not the real plugin): no page is drawn; the view keeps the
 * address it was given, its margins and its visibility, and prints each change.
 */
using System;
using UnityEngine;

public class WebViewObject : MonoBehaviour
{
	public string url { get; private set; }
	public int marginLeft { get; private set; }
	public int marginTop { get; private set; }
	public int marginRight { get; private set; }
	public int marginBottom { get; private set; }
	public bool visibility { get; private set; }

	public void Init(Action<string> cb)
	{
		EngineHost.Print("[WebView] created (hidden)");
	}

	public void LoadURL(string url)
	{
		this.url = url;
		EngineHost.Print("[WebView] loads " + url);
	}

	public void SetMargins(int left, int top, int right, int bottom)
	{
		marginLeft = left; marginTop = top; marginRight = right; marginBottom = bottom;
		EngineHost.Print("[WebView] margins left=" + left + " top=" + top + " right=" + right + " bottom=" + bottom);
	}

	public void SetVisibility(bool v)
	{
		visibility = v;
		EngineHost.Print("[WebView] " + (v ? "shown" : "hidden") + ": " + url);
	}
}
