/*
 * Hands the scene's GoogleAnalyticsV3 to the scene scripts. The instance is looked up lazily and
 * cached, as WeChat.Instance is, so no Awake order is needed.
 */
using UnityEngine;

public class GoogleAnalyticsManager : MonoBehaviour {

	protected static GoogleAnalyticsManager _instance;

	public static GoogleAnalyticsManager instance
	{
		get
		{
			if( _instance == null )
			{
				_instance = (GoogleAnalyticsManager) FindObjectOfType( typeof( GoogleAnalyticsManager ) );

				if( _instance == null )
				{
					Debug.LogError( "An instance of " + typeof( GoogleAnalyticsManager ) + " is needed in the scene, but there is none." );
				}
			}
			return _instance;
		}
	}

	/// <summary>Set in the scene to the GoogleAnalyticsV3 that the scene's scripts log to.</summary>
	public GoogleAnalyticsV3 googleAnalytics;
}
