/*
 * Runs the title screen. Start does first-run setup, posts the stored identifier to the server and
 * logs the screen view. Update animates tapped buttons and closes the more-games web view.
 * OnDestroy reports how long the screen was shown.
 */
using UnityEngine;

public class TitleSceneBase : MonoBehaviour {
	
	public GameObject TSBtGaide;
	public GameObject TSBtPlay;
	public GameObject TSBtRecomend;

	public MoreGame	moreGame;	//←ここで参照をくっつける
	
	//アニメーション用
	private Animator	animator;
	private int			is_1st_game;
	private Me			me;
	private HttpWrapper httpWrapper;
	private string		DeviceToken;
	
	private GoogleAnalyticsV3 googleAnalytic;
	private float startTime;
	
	
	// Use this for initialization
	void Start () {
		
		me = new Me ();
		
		//１回目かのチェック
		is_1st_game = me.GetIs1stGame ();
		// On first launch (flag not 1) this creates the profile and clears the record of the last
		// caught character.
		if (is_1st_game != 1) {
			me.SetIs1stGame (1);
			PlayerPrefs.SetInt("CLEAR" , 0);
		}
		
		
		//Analytics
		WWWForm form = new WWWForm();
		// Read after the first-run check, so a new install already has its identifier to send.
		form.AddField("uuid", me.GetUuId());
		
		Config config = new Config ();
		httpWrapper = GameObject.Find ("GameManager").GetComponent<HttpWrapper> ();
		httpWrapper.POST(config.getSiteUrl() + "/waitdogs/api/t_user.php",form, OnHttpRequestFinished);
		
		//自分のUuIdチェック
		string LocalDeviceToken = me.GetDeviceToken ();
		Debug.Log ("LocalDeviceToken::::::"+LocalDeviceToken);
		// This class never assigns DeviceToken, so this branch is skipped and the local token is
		// only logged.
		if (DeviceToken != null) {
			
			Debug.Log ("DeviceToken::::::"+DeviceToken);
			me.SetDeviceToken (DeviceToken);
			// Adds to the same form, so this second post would carry both uuid and device_token.
			form.AddField("device_token", DeviceToken);
			httpWrapper.POST(config.getSiteUrl() + "/waitdogs/api/t_user.php",form, OnHttpRequestFinished);
		}
		//	GA
		googleAnalytic = GoogleAnalyticsManager.instance.googleAnalytics;
		// Start time for the Stay timing that OnDestroy sends.
		startTime = Time.time;

		googleAnalytic.LogScreen("Title");
	}
	
	// Update is called once per frame
	void Update () {
		
		if(Input.GetMouseButtonDown(0)){
			Vector3 uiPos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
			Collider2D col = Physics2D.OverlapPoint(uiPos);
			if(col){
				GameObject obj = col.transform.gameObject;
				switch(obj.name){
				case "Titile_guid_button":
					animator = TSBtGaide.GetComponent<Animator> ();
					break;
				case "Titile_play_button":
					animator = TSBtPlay.GetComponent<Animator> ();
					break;
				case "Main_others_button":
					animator = TSBtRecomend.GetComponent<Animator> ();
					break;
				// Any unlisted collider falls back to the play button's Animator, so tapping it
				// animates the play button. CloseBtn and WebviewGUI_BG are excluded below.
				default:
					animator = TSBtPlay.GetComponent<Animator> ();
					break;
				}
				if(obj.name != "CloseBtn" && obj.name != "WebviewGUI_BG") animator.SetBool("ON_CLICK", true);
			}
		}
		
		// Releases are handled apart from presses. Only CloseBtn reacts, and it hides the web
		// view.
		if(Input.GetMouseButtonUp(0)){
			Vector3 uiPos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
			Collider2D col = Physics2D.OverlapPoint(uiPos);
			if(col){
				GameObject obj = col.transform.gameObject;
				switch(obj.name){
				case "CloseBtn":
					moreGame.HideWebView();
					break;
				}
			}
		}
		
	}
	
	
	 void OnHttpRequestFinished (bool status , WWW www){
		Debug.Log("OnHttpRequestFinished");
		Debug.Log("OnHttpRequestFinished" + status);
		Debug.Log("OnHttpRequestFinished :: " + www.text);
	}
	
	 void OnDestroy() {
		// Whole seconds on screen, rounded, so 12.6 seconds reports 13.
		long duration = (long)System.Math.Round(Time.time - startTime);

		// googleAnalytic stays null if Start never got that far.
		if (googleAnalytic != null) {
			googleAnalytic.LogTiming("Stay", duration, "Title", "Title");
		}
	}
}
