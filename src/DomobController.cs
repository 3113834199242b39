/*
 * Registers ads on the current Android activity by calling its methods by name through
 * UnityPlayer.currentActivity. On Start it adds a 320x50 banner at the bottom and a 300x250
 * interstitial, ShowInterstitialAd displays the interstitial on demand, and OnDestroy asks the
 * activity to drop the banner. Of the listener methods, onDomobAdFailed adds the banner again, the
 * interstitial ones only log, and the rest are empty.
 */
using UnityEngine;

public class DomobController : MonoBehaviour 
{
	/// <summary>
	/// Holds the first DomobController to run Awake; later instances leave it unchanged, and
	/// nothing here ever clears it.
	/// </summary>
	public static DomobController instance ;
	
	private string PUBLISHER_ID = "YOUR_PUBLISHER_ID" ;
	private string InterstitialPPID = "YOUR_INTERSTITIAL_PPID";
	private string InlinePPID = "YOUR_INLINE_PPID";
	
	/// <summary>
	/// Has no initializer, so it stays null.
	/// </summary>
	private string INTERSITIAL_SIZE_FULL_SCREEN ;
	private string INTERSITIAL_SIZE_300X250 = "300x250" ;
	private string INTERSITIAL_SIZE_600X500 = "600x500" ;
	
	private string INLINE_SIZE_300X250 = "300x250" ;
	private string INLINE_SIZE_320X50 = "320x50" ;
	private string INLINE_SIZE_600X94 = "600x94" ;
	private string INLINE_SIZE_600X500 = "600x500" ;
	private string INLINE_SIZE_728X90 = "728x90" ;
	
	private string LOCATION_TOP = "isTop" ;
	private string LOCATION_BOTTOM = "isBottom" ;
	
	
	void Awake() 
	{
		if(instance == null)
		{
			instance = this ;
		}
	}	
	
	// Use this for initialization
	void Start () 
	{
		// Runs once, after every Awake: the interstitial is added first, then the banner.
		InitInterstitialAd() ;
		InitBanner() ;
	}
	
	
	void OnGUI() 
	{
	}

	public void OnDestroy()
	{
		Debug.LogError("OnDestroy") ;
		DestroyBannerAd() ;
	}
	
	/*初始化BannerAd*/
	private void InitBanner()
	{
		// Every ad method looks the activity up again rather than keeping it in a field.
		AndroidJavaClass androidJavaClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject currentActivity = androidJavaClass.GetStatic<AndroidJavaObject>("currentActivity");
		
		// Order is publisher ID, placement ID, size, location. A string[] converts to Call's
		// params object[], so the Java method receives four separate string arguments.
		string[] bannerArgs = new string[]{ PUBLISHER_ID , InlinePPID , INLINE_SIZE_320X50 ,LOCATION_BOTTOM} ;
		
		// These targeting calls run before addBannerAd, and they run again on every retry from
		// onDomobAdFailed.
		currentActivity.Call("setKeyword" ,"game") ;
		currentActivity.Call("setUserGender" ,"male") ;
		currentActivity.Call("setUserBirthdayStr" ,"2000-08-08") ;
		currentActivity.Call("setUserPostcode" ,"123456") ;
		
		currentActivity.Call("addBannerAd", bannerArgs) ;
	}
	
	/*初始化插屏广告*/
	private void InitInterstitialAd()
	{
		AndroidJavaClass androidJavaClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject currentActivity = androidJavaClass.GetStatic<AndroidJavaObject>("currentActivity");
		
		// Only the 300x250 size is used here; the Java side again receives three separate string
		// arguments.
		string[] interstitialArgs = new string[]{ PUBLISHER_ID , InterstitialPPID , INTERSITIAL_SIZE_300X250} ;
		
		currentActivity.Call("addInterstitialAd" , interstitialArgs) ;
	}
	
	/*展示广告插屏*/
	public void ShowInterstitialAd()
	{
		AndroidJavaClass androidJavaClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject currentActivity = androidJavaClass.GetStatic<AndroidJavaObject>("currentActivity");
		
		// Only shows; the ad must already have been added by InitInterstitialAd in Start.
		currentActivity.Call("showInterstitialAd");
	}
	
	/*销毁广告*/
	private void DestroyBannerAd()
	{
		AndroidJavaClass androidJavaClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject currentActivity = androidJavaClass.GetStatic<AndroidJavaObject>("currentActivity");
		
		// The Java method is matched by its exact name, so its capitalisation here must match the
		// activity's method.
		currentActivity.Call("DestroyBanner");
	}

	//多盟Banner广告监听器
	void onDomobAdReturned()
	{
	}

	void onDomobAdOverlayPresented()
	{
	}
	
	void onDomobAdOverlayDismissed()
	{
	}
	
	void onDomobAdClicked() 
	{
	}

	void onDomobAdFailed()
	{
		// Each failure re-runs the whole banner setup, targeting calls included, with no limit on
		// the number of retries.
		InitBanner();
	} 
	
	void onDomobLeaveApplication()
	{
	} 
	
	//多盟浮动广告监听器
	void onDomobFlexibleAdReturned()
	{
	}
	
	void onDomobFlexibleAdOverlayPresented()
	{
	}
	
	void onDomobFlexiblAdOverlayDismissed()
	{
	}
		
	void onDomobFlexibleAdClicked() 
	{
	}
	
	void onDomobFlexibleAdFailed()
	{
	}
	
	void onDomobFlexibleLeaveApplication()
	{
	}
	
	//多盟插屏广告监听器
	void onInterstitialAdReady()
	{
		// The only interstitial callback that logs at normal level; the others use LogError.
		Debug.Log("onInterstitialAdReady");
	} 
	
	void onLandingPageOpen()
	{
		Debug.Log("onLandingPageOpen");
	} 
	
	void onLandingPageClose()
	{
		Debug.LogError("onLandingPageClose");
	} 
	
	void onInterstitialAdPresent()
	{
		Debug.LogError("onInterstitialAdPresent");
	} 
	
	void onInterstitialAdDismiss()
	{
		Debug.LogError("onInterstitialAdDismiss");
	} 
	
	void onInterstitialAdFailed()
	{
		Debug.LogError("onInterstitialAdFailed");
	} 
	
	void onInterstitialAdLeaveApplication()
	{
		Debug.LogError("onInterstitialAdLeaveApplication");
	} 
	
	void onInterstitialAdClicked()
	{
		Debug.LogError("onInterstitialAdClicked");
	} 
}
