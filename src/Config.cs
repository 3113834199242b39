/*
 * Holds the game's site address, fixed when the object is built, and returns it through
 * getSiteUrl; there is no setter.
 */
using UnityEngine;

/// <summary>
/// game configure
/// </summary>
public class Config {
	/// <summary>
	/// site url
	/// </summary>
	private string site_url = "http://games.example";//私たちのネット

	public Config(){

	}

	/// <summary>
	/// Gets the site url.
	/// </summary>
	/// <returns>The site url.</returns>
	public string getSiteUrl()
	{
		return this.site_url;
	}
}
