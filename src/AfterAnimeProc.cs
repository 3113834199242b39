/*
 * Holds handlers named for the end of button and effect animations on the object this is attached
 * to. Most of them reset the animator bool that started the animation, then load a scene, open a
 * menu block or call into the MainSceneBase, HelpSceneBase or RecomendSceneBase on GameManager.
 * Awake finds WebviewGUI and Start fetches the three components. A component that is absent from
 * the current scene stays null, so only the handlers for that scene's objects may run.
 */
using UnityEngine;

public class AfterAnimeProc : MonoBehaviour
{
	private GameObject moreGame ;
	private MainSceneBase main_scene_base ;
	private	HelpSceneBase help_scene_base ;
	private RecomendSceneBase recomend_scene_base ;
	// Use this for initialization
	void Awake ()
	{
		// GameObject.Find returns null when no active object has this name, which ShowWebView
		// checks for.
		moreGame = GameObject.Find("WebviewGUI");
	}

	void Start ()
	{
		// If GameManager is missing, GetComponent on the null result throws; a missing component
		// just leaves that field null.
		main_scene_base = GameObject.Find("GameManager").GetComponent<MainSceneBase>();	
		help_scene_base = GameObject.Find("GameManager").GetComponent<HelpSceneBase>();	
		recomend_scene_base = GameObject.Find("GameManager").GetComponent<RecomendSceneBase>();	
	}
	
	// Update is called once per frame
	void Update ()
	{
		
	}

	void TSBtGuideFinish()
	{
		Animator playerAnime = gameObject.GetComponent<Animator>();	
		playerAnime.SetBool("ON_CLICK",false);	

		Application.LoadLevel("Help_scene");
	}
	
	void TSBtPlayFinish()
	{
		Animator playerAnime = gameObject.GetComponent<Animator>();	
		playerAnime.SetBool("ON_CLICK",false);	
		
		Application.LoadLevel("Main_scene");
	}

	 void TSBtRecommendFinish()
    {
        Animator playerAnime = gameObject.GetComponent<Animator>();
        playerAnime.SetBool("ON_CLICK", false);
		
        // The only button handler that stays in the current scene; it opens the web view instead.
        ShowWebView();
    }

	void MSLevelupAnimeFinish()
	{
		Animator playerAnime = gameObject.GetComponent<Animator>();	
		// IS_LEVELUP is cleared before LevelupProc runs.
		playerAnime.SetBool("IS_LEVELUP",false);	

		main_scene_base.LevelupProc();
	}
	
	void MSBtStatusViewFinish()
	{
		Animator playerAnime = gameObject.GetComponent<Animator>();	
		playerAnime.SetBool("ON_CLICK",false);	

		// Hands over from the button to the status menu: ON_CLICK goes false here and true on
		// MSStatusMenuBlock, and MSIsBtClick is turned off.
		Animator statusMenuAnime = main_scene_base.MSStatusMenuBlock.GetComponent<Animator>();	
		statusMenuAnime.SetBool("ON_CLICK",true);	
		main_scene_base.MSIsBtClick = false;
	}

	void MSBtStatusAnimeFinish()
	{
		main_scene_base.setStatusBlockCharaObj();
		main_scene_base.setStatusBlockBaseObj();
	}

	void MSBtCollectionViewFinish()
	{
		Animator playerAnime = gameObject.GetComponent<Animator>();	
		playerAnime.SetBool("ON_CLICK",false);	

		// The block is activated before its animator is driven, and page 1 is shown with page 2
		// hidden, so the collection always opens on the first page.
		main_scene_base.MSCollectionBlock.SetActiveRecursively(true);
		Animator MSCollectionViewAnime = main_scene_base.MSCollectionBlock.GetComponent<Animator>();	
		MSCollectionViewAnime.SetBool("ON_CLICK",true);	
		main_scene_base.MSCollectionBlock.SetActiveRecursively(true);
		main_scene_base.MSCollectionSheetPage1.SetActiveRecursively(true);
		main_scene_base.MSCollectionSheetPage2.SetActiveRecursively(false);
	}

	void MSBtTitleSceneMovieFinish()
	{
		Animator MSBtTitleSceneMovieAnime = gameObject.GetComponent<Animator>();	
		MSBtTitleSceneMovieAnime.SetBool("ON_CLICK",false);	
		
		Application.LoadLevel("Title_scene");

	}
	
	void MSBtRecommendSceneMovieFinish()
	{
		Animator MSBtRecommendSceneMovieAnime = gameObject.GetComponent<Animator>();	
		MSBtRecommendSceneMovieAnime.SetBool("ON_CLICK",false);	
		
		Application.LoadLevel("Recomend_scene");
	}
	
	void MSExpGaugeUpAnimeFinish()
	{
		main_scene_base.MSExpGaugeReset();
	}
	
	void MSLevelupAnimeFinish2()
	{
		main_scene_base.LevelupPopupCharaSet();
	}
	
	void GirlsTimeAnimeStartFinish()
	{
		// The start of the sequence sets IS_LOOP and swaps the Start object for the Loop object;
		// GirlsTimeAnimeEndFinish later sets IS_RESET and hides the End object.
		Animator girlstimeAnime = main_scene_base.MSGialDogTime.GetComponent<Animator>();	
		girlstimeAnime.SetBool("IS_LOOP",true);

		main_scene_base.MSGirlsTimeLoop.SetActiveRecursively(true);	
		main_scene_base.MSGirlsTimeStart.SetActiveRecursively(false);	
	}
	
	void GirlsTimeAnimeEndFinish()
	{
		Animator girlstimeAnime = main_scene_base.MSGialDogTime.GetComponent<Animator>();	
		girlstimeAnime.SetBool("IS_RESET",true);
		
		main_scene_base.MSGirlsTimeEnd.SetActiveRecursively(false);
	}
	
	void NightAnimeFinish()
	{
		// Unity's Destroy takes effect at the end of the frame. The lines after it hide the night
		// animation, call setFukidashi(1) and then turn clicks and enemy attacks back on.
		Destroy(main_scene_base.marriage_img_obj);
		main_scene_base.MSNightAnime.SetActiveRecursively(false);
		main_scene_base.setFukidashi(1);
		main_scene_base.MSIsBtClick = true;
		main_scene_base.IsEnemyAtk = true;
	}

	void HSBackBtFinish()
	{
		// Reads the animator from HSBackBt rather than from this object, and returns to
		// Title_scene.
		Animator playerAnime = help_scene_base.HSBackBt.GetComponent<Animator>();	
		playerAnime.SetBool("ON_CLICK",false);	
		Application.LoadLevel("Title_scene");
	}

	void RSBackBtFinish()
	{
		// The back button here returns to Main_scene, not to Title_scene.
		Animator playerAnime = recomend_scene_base.RSBackBt.GetComponent<Animator>();	
		playerAnime.SetBool("ON_CLICK",false);	
		Application.LoadLevel("Main_scene");
	}

	void ShowWebView()
	{
		Debug.LogError("ShowWebView");
        
		// Null when WebviewGUI was not active at Awake; then only the first log line runs.
		if(moreGame != null)
		{
            Debug.LogError("MoreGame");
            moreGame.GetComponent<MoreGame>().ShowWebView();
		}
	}
}
