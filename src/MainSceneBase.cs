/*
 * Runs the main play scene of a dog-raising game in one Unity behaviour. Each frame it moves the
 * player's dog toward random targets and spawns enemy dogs on a timer, which runs faster during
 * fever. It also rolls for a girl dog once is_girl_dog is set (the gauge check sets it at level
 * 8), drives the exp gauge and level-up, and sends mouse taps to actions by the name of the hit
 * object. Progress lives in PlayerPrefs and the Me helper, which Start reads before building the
 * dog, so Update depends on Awake and Start having run. MSIsBtClick and MSIsBtClickSub pick which
 * of three tap tables is live: main screen, open overlay or collection detail popup. Time away is
 * kept as minutes since a fixed base date and turned into catch-up spawns on start and resume.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Xml;

public class MainSceneBase : MonoBehaviour
{
    /// <summary>
    /// Cap on live enemies; MakeEnemy does nothing while enemysCount has reached it, which also
    /// bounds every catch-up spawn loop however many minutes passed.
    /// </summary>
    public const int MAX_ENEMY = 15;

    /// <summary>
    /// Copied into popup_time each time a new bubble is made; moving a bubble that is already up
    /// does not restore it.
    /// </summary>
    private float popup_time_def = 3f;		//吹き出しの表示時間（基本）
    /// <summary>
    /// Spawn interval in seconds used instead of EnemyCreateDefaultTime while IsFever is true, so
    /// fever spawns six times as often (0.5 s against 3 s).
    /// </summary>
    private const float ENEMY_CREATE_WHEN_FEVER = 0.5f;
    /// <summary>
    /// Copied into fever_time by FeverTimeStart; CheckFeverTimer then counts it down by frame time.
    /// </summary>
    private const float fever_start_time = 15f;		//Feverになる基本時間
    /// <summary>
    /// MakeEnemy with kind 1, the catch-up spawns, draws x as a float anywhere between this and
    /// MAXX_KIND_1.
    /// </summary>
    private const float MINX_KIND_1 = -9f;		//移動範囲の最小値（x　基本）
    private const float MAXX_KIND_1 = 9f;		//移動範囲の最大値（x　基本）
    /// <summary>
    /// MakeEnemy with kind 0 uses these as exact edge positions: each Range call there has equal
    /// bounds, so one side gets x = -12 and the other x = 12.
    /// </summary>
    private const float MINX_KIND_0 = -12;		//移動範囲の最小値（x　修正版）
    private const float MAXX_KIND_0 = 12;		//移動範囲の最大値（x　修正版）

    public const int minWait = 60;
    public const int maxWait = 120;

    private int social_kind = 1;

    /// <summary>
    /// Used as a divisor, not a speed: MyCharaMove adds deltaTime / MyDogSpeed per axis each frame,
    /// so 6 gives 1/6 unit per second and the value 4, set while MSGialDogTime exists, gives a
    /// faster 1/4.
    /// </summary>
    private int MyDogSpeed = 6;		//自分犬の移動速度
    /// <summary>
    /// Bounds for random wander targets; integer Random.Range excludes the max, so x comes out -1
    /// or 0 and y 0, 1 or 2.
    /// </summary>
    private int MyDogMoveMaxX = 1;		//自分犬の移動範囲X最大値
    private int MyDogMoveMinX = -1;		//自分犬の移動範囲X最小値
    private int MyDogMoveMaxY = 3;		//自分犬の移動範囲Y最大値
    private int MyDogMoveMinY = 0;		//自分犬の移動範囲Y最小値( 0に固定化）

    private float EnemyCreateDefaultTime = 3f;		//敵の出現（基本）
    /// <summary>
    /// Current spawn interval; Update rewrites it every frame from the fever state after the spawn
    /// check, so a change only takes effect at the next reset of remainingTime.
    /// </summary>
    private float EnemyCreateTime;		//敵の出現
    /// <summary>
    /// Seconds until the next timed spawn; reset to EnemyCreateTime each time it drops below zero.
    /// </summary>
    private float remainingTime;		//敵の出現残り時間

    /// <summary>
    /// Seconds of fever left; only counted down while IsFever is true.
    /// </summary>
    private float fever_time;		//Feverの残り時間

    /// <summary>
    /// Length of the attack lockout that EnemyKill starts; atk_pause_time holds the part still left
    /// and CheckEnemyAtkPause counts it down.
    /// </summary>
    private float atk_pause_start_time = 0.2f;
    private float atk_pause_time;

    /// <summary>
    /// Refreshed from the dog's transform every frame by MyCharaMove; setFukidashi places bubbles
    /// relative to it.
    /// </summary>
    public Vector2 MSMtCharPos;		//自分犬の場所
    /// <summary>
    /// Current wander target; MyCharaMove asks makeMoveRangePos for a new one whenever the dog
    /// passes it on either axis.
    /// </summary>
    private Vector2 MyObjMoveRangePos;		//自分犬の移動先の場所

    /// <summary>
    /// Character and level shown in the status panel, changed by the panel's buttons and set back
    /// to 0 when it closes.
    /// </summary>
    private int status_chara_id;		//選択された犬のID
    private int status_chara_level;		//選択された犬のLevel

    /// <summary>
    /// Saved to PlayerPrefs as EnemysCount on each spawn and kill and copied to
    /// LocalPushNotification every frame, so Start can rebuild the same number of enemies next
    /// session.
    /// </summary>
    private int enemysCount = 0;		//現在の敵の数
    private int myCharaCount = 0;		//現在の自分犬の数
    public int girlsCount = 0;		//現在のGirl犬の数

    /// <summary>
    /// Either 1 or 2; selects which half of the collection CollectionSheet refreshes and which
    /// paging button responds.
    /// </summary>
    private int collection_sheet_page_id = 1;		//現在のコンプリートシートのページ

    /// <summary>
    /// Last gauge step (0, 10 ... 100) pushed to the gauge animator; a new step is sent only when
    /// the computed one is higher.
    /// </summary>
    private int before_gauge_anime_no;		//LevelUpのアニメーション番号（実行したら種類に応じて止まる）

    private MainSceneBGM main_scene_bgm;

//	追記ここから
    public bool IsEnemyAtk = false;		//自分犬が攻撃できるかできないか
    /// <summary>
    /// CheckClear runs the marriage sequence only while this is true and sets it back to false once
    /// done.
    /// </summary>
    public bool NowBornBaby = false;		//出産になったフラグ
    /// <summary>
    /// Set by CheckLevelUpAndExpGauge at level 8 and cleared by CheckClear; Update uses it to allow
    /// girl spawns and makeMoveRangePos to aim the dog at a girl.
    /// </summary>
    public bool is_girl_dog = false;		//Girl犬が出現できるかできないか
    /// <summary>
    /// While true, Update switches to the fever spawn interval and runs CheckFeverTimer, and no
    /// girl dog can spawn.
    /// </summary>
    public bool IsFever;		//fever状態になったフラグ
//	追記ここまで

    private bool is_collection_view = false;		//コンプリートシートが開かれたらtrue
    private bool is_status_view = false;		//ステータスが開かれたらtrue

    /// <summary>
    /// Value read from Me.GetIs1stGame; anything other than 1 is treated as a first launch.
    /// </summary>
    private int is_1st_game;			//初めて進められたかどうか
    private int user_chara_id;          //使用している犬のID
    private int user_chara_level;		//使用している犬のレベル
    private int user_chara_exp;			//使用している犬の経験値

    /// <summary>
    /// Player data accessor created in Start; all level, exp and collection reads in this class go
    /// through it, so none of them may run before Start.
    /// </summary>
    private Me me;

    public GameObject MSStatusMenuBlock;
    /// <summary>
    /// Parent transform for the four status buttons built by setStatusBlockBaseObj.
    /// </summary>
    public Transform MSStatusMenuCon;
    public GameObject MSCLevelupAnime;
    public GameObject MSCClearAnime;
    public GameObject MSFerverAnime;
    public GameObject MSSocalPopup;
    /// <summary>
    /// Parent transform for the enlarged dog shown in the collection detail popup.
    /// </summary>
    public Transform MSDetailDogPanel;
    public GameObject MSNightAnime;
    public GameObject MSHuntBoxObj;

    public GUIText MSCollectionDescription;
    public GUIText MSCollectionName;
    public GUIText MSStatusDescription;
    public GUIText MSStatusName;
    public GameObject MSLevelUpChara;
    public GameObject MSStatusChara1;
    public GameObject MSStatusChara2;
    public GameObject MSStatusChara3;
    public GameObject MSStatusChara4;
    public GameObject MSCollectionBlock;
    public GameObject MSCollectionSubBlock;
    public GameObject MSCollectionSheetPage1;
    public GameObject MSCollectionSheetPage2;

    public GameObject MSLevelUpEffect;

    public GameObject MSMyObj;
    public GameObject MSDetailGog;

    public GameObject MSEnemy01Prefab;
    public GameObject MSEnemy02Prefab;
    public GameObject MSEnemy03Prefab;
    public GameObject MSEnemy04Prefab;
    public GameObject MSEnemy05Prefab;
    public GameObject MSEnemy06Prefab;
    public GameObject MSEnemy07Prefab;
    public GameObject MSEnemy08Prefab;
    public GameObject MSRareEnemy01Prefab;
    public GameObject MSRareEnemy02Prefab;
    public GameObject MSRareEnemy03Prefab;
    public GameObject MSGirl01Prefab;
    public GameObject MSGirl02Prefab;
    public GameObject MSGirl03Prefab;
    /// <summary>
    /// Its animator receives the gauge step flags IS_LEVELUP0 to IS_LEVELUP100.
    /// </summary>
    public GameObject MSExpGauge;
    public GameObject MSCollectionChara1;
    public GameObject MSCollectionChara2;
    public GameObject MSCollectionChara3;
    public GameObject MSCollectionChara4;
    public GameObject MSCollectionChara5;
    public GameObject MSCollectionChara6;
    public GameObject MSCollectionChara7;
    public GameObject MSCollectionChara8;
    public GameObject MSCollectionChara9;
    public GameObject MSCollectionChara10;
    public GameObject MSCollectionChara11;
    public GameObject MSCollectionChara12;
    public GameObject MSCollectionChara13;
    public GameObject MSCollectionChara14;
    /// <summary>
    /// Girl-time banner whose animator MakeGirlDog restarts; while this reference is set,
    /// MyCharaMove also uses the faster divisor.
    /// </summary>
    public GameObject MSGialDogTime;
    public GameObject MSGirlsTimeStart;
    public GameObject MSGirlsTimeLoop;
    public GameObject MSGirlsTimeEnd;

    /// <summary>
    /// Its web view is closed by a tap on CloseBtn.
    /// </summary>
    public MoreGame moreGame;
    private GameObject status_chara_obj;
    private GameObject alert_obj;
    public GameObject marriage_img_obj;
    /// <summary>
    /// Seconds left before CheckPopupTimer removes the current bubble.
    /// </summary>
    private float popup_time;
    private bool is_popup = false;

    /// <summary>
    /// The four status buttons, kept so the status back button can destroy them and a reopened
    /// panel starts from fresh ones.
    /// </summary>
    private GameObject status_chara_num1_bt;
    private GameObject status_chara_num2_bt;
    private GameObject status_chara_num3_bt;
    private GameObject status_chara_num4_bt;

    /// <summary>
    /// True while the main screen takes taps; opening status or collection, or a level-up, sets it
    /// false so Update sends taps to the overlay table instead.
    /// </summary>
    public bool MSIsBtClick = true;
    /* ------------------------------------------------
     * コンプリートシートから詳細画面に行くのを制限をかけるフラグ
     * タッチイベントが2クールしてるので制限をかける
     * ------------------------------------------------*/
    public bool MSIsBtClickSub = true;
    /* ------------------------------------------------
     * 自分犬の移動方向を決める
     * ------------------------------------------------*/
    private bool MyObjMoveRight = true;
    /// <summary>
    /// Set by makeMoveRangePos from whether the target lies above the dog; MyCharaMove moves up
    /// while true and down while false.
    /// </summary>
    private bool MyObjMoveTop = true;

    /// <summary>
    /// Exp needed to finish each level, with index 0 as the floor of level 1. Level 1 runs 0 to 20,
    /// level 2 runs 20 to 40, and so on; level 8, the last, runs 240 to 300 on the gauge.
    /// </summary>
    private int[] ClearExp  = { 0, 20, 40, 60, 80, 140, 200, 240, 300, 300, 300, 300, 300, 300};

    //追記
    private GameObject MSTutorialPopup;		//チュートリアル用のポップアップ
    /// <summary>
    /// Destroyed together with MSTutorialPopup when either one is tapped.
    /// </summary>
    public GameObject MSTutorialPopupOverLayer;		//チュートリアル用のポップアップを開いた時に付属するオーバーレイ

    public DateTime last_touch_time;

    // kaiseki
    private GoogleAnalyticsV3 googleAnalytic;
    /// <summary>
    /// Time.time at Awake; OnDestroy reports the rounded difference as the time spent in the scene.
    /// </summary>
    private float startTime;

    private static Dictionary<string, int> roomInformationInt;
    private static Dictionary<string, int> roomInformationBool;
    private static Dictionary<string, int> roomInformationDog;

    void Awake()
    {
        // Looks up the scene's GameManager object by name; the scene must contain it with a
        // MainSceneBGM component, since GetComponent on a null result throws.
        main_scene_bgm = GameObject.Find("GameManager").GetComponent<MainSceneBGM>();

        // EnemyCreateTime is still 0 here, so the first frame spawns and resets the timer to 0,
        // and the second frame spawns again and resets to 3 s; only then does the regular rhythm
        // start.
        remainingTime = EnemyCreateTime;

        /* -------------------------------------------------------
         * ライズフラグを初期化する
         * ------------------------------------------------------*/
        PlayerPrefs.SetInt( "CLEAR" , 0 );
        // Cleared on every scene load together with CLEAR, before Start or any Update reads them.
        PlayerPrefs.SetString( "NewGetCharaIds" , string.Empty );
        
        /* -------------------------------------------------------
         * 結婚ポップアップを最初から表示させない
         * ------------------------------------------------------*/
        MSCClearAnime.SetActiveRecursively(false);

        // The collection block and the level-up and social popups start active so their animators
        // can be driven later; the girl-time banners stay hidden until MakeGirlDog shows the start
        // one.
        MSCollectionBlock.SetActiveRecursively(true);

        MSCLevelupAnime.SetActiveRecursively(true);
        MSSocalPopup.SetActiveRecursively(true);

        // The level-up particles stay stopped until LevelupProc plays them, and all four labels
        // stay hidden until a panel turns them on.
        MSLevelUpEffect.particleSystem.Stop();
        MSCollectionDescription.enabled = false;
        MSCollectionName.enabled = false;
        MSStatusDescription.enabled = false;
        MSStatusName.enabled = false;

        MSGirlsTimeStart.SetActiveRecursively(false);
        MSGirlsTimeLoop.SetActiveRecursively(false);
        MSGirlsTimeEnd.SetActiveRecursively(false);

        /* -------------------------------------------------------
         * 前回触った時間からここまでの間の分で敵を生み出す
         * ------------------------------------------------------*/
        System.DateTime base_line_of_time = new System.DateTime (1978, 7, 24);
        // Whole minutes since a fixed base date serve as the shared clock: OnApplicationPause
        // stores it as last_touch_now and CreateEnemyByWaitTime compares against it.
        DateTime nowDate = System.DateTime.Now;

        var timeSpan = nowDate - base_line_of_time;

        int total_mins = (int)timeSpan.TotalMinutes;
        int last_time_int = PlayerPrefs.GetInt("last_touch_now");
        int sabun_time = last_time_int - total_mins;

        if( sabun_time > 1 ){
            for (int i = 1; i <= sabun_time; i++) {
                MakeEnemy(1);
            }
        }


        // kaiseki
        googleAnalytic = GoogleAnalyticsManager.instance.googleAnalytics;
        // Start of the stay timer that OnDestroy reports to analytics.
        startTime = Time.time;
        googleAnalytic.LogScreen("Play");


    }
    /// 程序加载完成。
    void Start()
    {
        // プレイヤーの情報を取ってくる
        me = new Me();

        // 初めてのゲーム
        is_1st_game = me.GetIs1stGame();
        // On first launch marks the game as started and clears CLEAR so no marriage is pending.
        if (is_1st_game != 1) {
            me.SetIs1stGame(1);

            // 2014/10/31 Is1Stが0の時は確実にクリアしていないはずなので
            PlayerPrefs.SetInt("CLEAR", 0);
        }

        // Must be read before CreateMyCharaObj, which builds the prefab path from id and level.
        user_chara_id = me.GetUserCharaID();
        user_chara_level = me.GetUserCharaLevel();
        user_chara_exp = me.GetUserCharaExp();
		
        CreateMyCharaObj();
        MyDogData();

        // true adds the saved enemy count to the minutes away, so the enemies of the last session
        // come back along with the catch-up spawns.
        CreateEnemyByWaitTime(true);
        LocalPushNotification.enemysCount = enemysCount;
    }

    /// <summary>
    /// On pause stores the minute clock; on resume spawns for the minutes away only, without the
    /// saved count, because the current enemies still exist.
    /// </summary>
    void OnApplicationPause(bool pauseStatus) {
        if(pauseStatus) {
            DateTime base_line_of_time = new DateTime (1978, 7, 24);
            DateTime nowDate = DateTime.Now;
            var timeSpan = nowDate - base_line_of_time;
            int total_mins = (int)timeSpan.TotalMinutes;
            PlayerPrefs.SetInt("last_touch_now", total_mins);
        } else {
            Debug.LogError("OnApplicationPause:Create Enemy");
            CreateEnemyByWaitTime(false);
        }
    }

    /// <summary>
    /// Turns time away into spawns: whole minutes since last_touch_now, plus the saved enemy count
    /// when isStart is true, each become one MakeEnemy(1) call. Example: 5 minutes away with 3
    /// saved enemies gives 8 calls, and MakeEnemy ignores any past MAX_ENEMY. A total of 0 or 1
    /// spawns nothing, since the loop only runs above 1.
    /// </summary>
    void CreateEnemyByWaitTime(bool isStart){
        /* -------------------------------------------------------
         * 前回触った時間からここまでの間の分で敵を生み出す
         * ------------------------------------------------------*/
        System.DateTime base_line_of_time = new System.DateTime (1978, 7, 24);

        DateTime nowDate = System.DateTime.Now;
        var timeSpan = nowDate - base_line_of_time;
        int total_mins = (int)timeSpan.TotalMinutes;

        int last_time_int = PlayerPrefs.GetInt("last_touch_now");

        Debug.LogError ("keika_time:" + last_time_int);
        int sabun_time = total_mins - last_time_int;

        // A stored 0 means no pause was ever recorded; without this the difference would count
        // every minute since the base date.
        if(last_time_int == 0){ //最初の一回目だけ0になるから、その場合は0にする
            sabun_time = 0;
        }
        Debug.LogError ("sabun_time:" + sabun_time);

        if(isStart){
            sabun_time += PlayerPrefs.GetInt("EnemysCount");
        }

        if( sabun_time > 1 ){
            for (int i = 1; i <= sabun_time; i++) {
                MakeEnemy(1);
            }
        }
    }
    public void CreateNotification() {

    }
    /// <summary>
    /// Runs each frame in a fixed order: tutorial check, dog movement, timed spawn, bubble and
    /// collection refresh, clear and gauge checks, girl roll, fever interval, attack lockout, then
    /// tap handling, and finally publishes the enemy count.
    /// </summary>
    void Update()
    {
        // Shows the first tutorial popup only once; the flag is written straight away, so later
        // frames and later sessions skip it.
        if( PlayerPrefs.GetInt("TutorialPopup1") != 1){
            setTutorialPopup(1);
            PlayerPrefs.SetInt( "TutorialPopup1" , 1 );
        }

        MyCharaMove();
        float t = Time.deltaTime;
        remainingTime -= t;

        // The timer resets to the interval of the previous frame, because EnemyCreateTime is only
        // refreshed further down in this method.
        if (remainingTime < 0f)
        {
            remainingTime = EnemyCreateTime;
            MakeEnemy(0);
        }

        if (is_popup) {
            CheckPopupTimer();
        }

        if (is_collection_view) {
            CollectionSheet();
        }

        // Only a level 8 dog can reach the marriage check.
        if (user_chara_level == 8) {
            CheckClear();
        }

        CheckLevelUpAndExpGauge();

        // Random.Range(0, 2000) returns 0 to 1999, so at 60 frames per second a girl comes on
        // average every 33 seconds while no girl is present, fever is off and is_girl_dog is set.
        if (is_girl_dog && girlsCount == 0 && !IsFever) {
            int to_odds = UnityEngine.Random.Range(0 , 2000);
            if (to_odds == 1) {
                MakeGirlDog();
            }
        }

        // 2014/0420
        // Feverの場合敵が生まれるスピードを上げる
        if (IsFever) {
            CheckFeverTimer();
            EnemyCreateTime = MainSceneBase.ENEMY_CREATE_WHEN_FEVER;
        } else {
            EnemyCreateTime = EnemyCreateDefaultTime;
        }

        CheckEnemyAtkPause();

        // Taps are resolved by a 2D overlap test at the touched world point, and the hit object's
        // name picks the action, so renaming a prefab or its "(Clone)" instance cuts it off from
        // its handler.
        if (Input.GetMouseButtonDown(0)) {
            Vector3 pw = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            Collider2D col = Physics2D.OverlapPoint(pw);

            // A miss returns null, which Unity's implicit bool treats as false.
            if (col) {
                GameObject obj = col.transform.gameObject;
                // Fetched for every hit; the cases that use it need the hit object to carry an
                // Animator.
                Animator objAnimator = obj.GetComponent<Animator>();

                // Main screen table: the panel buttons lock this table and stop attacks before
                // their panel opens.
                if (MSIsBtClick) {
                    switch (obj.name) {
                    case "Main_volume_button_on":
                        objAnimator.SetBool("ON_CLICK" , true);
                        break;

                    case "Main_volume_button_off":
                        objAnimator.SetBool("ON_CLICK" , true);
                        break;

                    case "Main_status_button":
                        objAnimator.SetBool("ON_CLICK" , true);

                        MSIsBtClick = false;
                        IsEnemyAtk = false;
                        is_status_view = true;
                        break;

                    case "Main_collection_button":
                        objAnimator.SetBool("ON_CLICK" , true);

                        MSIsBtClick = false;
                        IsEnemyAtk = false;
                        is_collection_view = true;
                        // The collection always opens on page 1.
                        collection_sheet_page_id = 1;
                        break;

                    case "Main_others_button":
                        objAnimator.SetBool("ON_CLICK" , true);
                        break;

                    case "Main_home_button":
                        objAnimator.SetBool("ON_CLICK" , true);
                        break;
                        
                    // Tapping the popup or its dark overlay closes both.
                    case "BlackAlphaLayer(Clone)":
                        Destroy(MSTutorialPopup);
                        Destroy(MSTutorialPopupOverLayer);
                        break;

                    case "tuto_popup1(Clone)":
                        Destroy(MSTutorialPopup);
                        Destroy(MSTutorialPopupOverLayer);
                        break;
                        
                    case "tuto_popup2(Clone)":
                        Destroy(MSTutorialPopup);
                        Destroy(MSTutorialPopupOverLayer);
                        break;

                    case "CloseBtn":
                        moreGame.HideWebView();
                        break;
                    }
                } else if (MSIsBtClickSub) {
                    Debug.Log("name::::" + obj.name);
                    switch (obj.name) {
                    case "collection_btn_prev":
                        // Paging only swaps between the two sheet pages, so prev on page 1 and
                        // next on page 2 do nothing.
                        if (collection_sheet_page_id == 2) {
                            collection_sheet_page_id = 1;
                            MSCollectionSheetPage1.SetActiveRecursively(true);
                            MSCollectionSheetPage2.SetActiveRecursively(false);
                        }
                        break;

                    case "collection_btn_next":
                        if (collection_sheet_page_id == 1) {
                            collection_sheet_page_id = 2;
                            MSCollectionSheetPage1.SetActiveRecursively(false);
                            MSCollectionSheetPage2.SetActiveRecursively(true);
                        }
                        break;

                    // Closing a panel hides its labels, plays the block's closing state, gives
                    // taps back to the main table and re-enables attacks.
                    case "collection_btn_back":
                        MSCollectionDescription.enabled = false;
                        MSCollectionName.enabled = false;
                        Animator MSColBAnime = MSCollectionBlock.GetComponent<Animator>();
                        MSColBAnime.SetBool("ON_CLICK" , false);
                        MSIsBtClick = true;
                        IsEnemyAtk = true;
                        is_collection_view = false;
                        break;

                    case "Status_btn_back":
                        MSStatusDescription.enabled = false;
                        MSStatusName.enabled = false;
                        Animator MSStatusBlockAnimator = MSStatusMenuBlock.GetComponent<Animator>();
                        MSStatusBlockAnimator.SetBool("ON_CLICK" , false);
                        MSIsBtClick = true;
                        IsEnemyAtk = true;
                        MSIsBtClick = true;
                        is_status_view = false;

                        // Resets the status selection and destroys the shown dog and all four
                        // buttons, so reopening builds them again.
                        status_chara_id = 0;
                        status_chara_level = 0;
                        Destroy(status_chara_obj);

                        Destroy(status_chara_num1_bt);
                        Destroy(status_chara_num2_bt);
                        Destroy(status_chara_num3_bt);
                        Destroy(status_chara_num4_bt);
                        break;

                    // Closing the level-up popup without sharing empties the gauge; sharing goes
                    // through OnSendSocialFinish instead, which also starts fever.
                    case "Levelup_popup_close_button":
                        Animator MSSocalPopupAnimator = MSSocalPopup.GetComponent<Animator>();
                        MSSocalPopupAnimator.SetBool("IS_LEVELUP" , false);
                        Destroy(MSLevelUpChara);
                        MSIsBtClick = true;
                        MSExpGaugeReset();
                        Animator MSExpGaugeAnimator = MSExpGauge.GetComponent<Animator>();
                        MSExpGaugeAnimator.SetBool("IS_LEVELUP0" , true);
                        break;

                    // Each tile name carries its number after the Collction prefix, which
                    // CollectionDetailProc strips off.
                    case "Collction1":
                        CollectionDetailProc(obj.name);
                        break;
                    case "Collction2":
                        CollectionDetailProc(obj.name);
                        break;
                    case "Collction3":
                        CollectionDetailProc(obj.name);
                        break;
                    case "Collction4":
                        CollectionDetailProc(obj.name);
                        break;
                    case "Collction5":
                        CollectionDetailProc(obj.name);
                        break;
                    case "Collction6":
                        CollectionDetailProc(obj.name);
                        break;
                    case "Collction7":
                        CollectionDetailProc(obj.name);
                        break;
                    case "Collction8":
                        CollectionDetailProc(obj.name);
                        break;
                    case "Collction9":
                        CollectionDetailProc(obj.name);
                        break;
                    case "Collction10":
                        CollectionDetailProc(obj.name);
                        break;
                    case "Collction11":
                        CollectionDetailProc(obj.name);
                        break;
                    case "Collction12":
                        CollectionDetailProc(obj.name);
                        break;
                    case "Collction13":
                        CollectionDetailProc(obj.name);
                        break;
                    case "Collction14":
                        CollectionDetailProc(obj.name);
                        break;

                    // Swaps the marriage popup for the night animation and plays this object's
                    // AudioSource clip once.
                    case "Marriage_popup_close_button":
                        MSCClearAnime.SetActiveRecursively(false);
                        MSNightAnime.SetActiveRecursively(true);
                        AudioSource MSnightAnimeSE = this.gameObject.GetComponent<AudioSource>();
                        MSnightAnimeSE.PlayOneShot(MSnightAnimeSE.clip);
                        break;

                    case "Status_btn_prev":
                        // Steps the shown level down by one only when chkStatusBlockCharaSet
                        // allows it, so levels not yet reached or cleared are never shown.
                        bool chk1 = chkStatusBlockCharaSet(status_chara_id, status_chara_level - 1);
                        if (chk1) {
                            Destroy(status_chara_obj);
                            setStatusBlockCharaObj(status_chara_id, status_chara_level - 1);
                        }
                        break;

                    case "Status_btn_next":
                        bool chk2 = chkStatusBlockCharaSet(status_chara_id, status_chara_level + 1);
                        if (chk2) {
                            Destroy(status_chara_obj);
                            setStatusBlockCharaObj(status_chara_id, status_chara_level + 1);
                        }
                        break;

                    // Shares and then starts fever at once; the marriage share below does not
                    // start fever.
                    case "Main_levelup_sns_button_wechat":
                        this.ShareWechat();
                        OnSendSocialFinish();
                        break;

                    case "Main_marriage_sns_button_wechat":
                        this.ShareWechat();
                        break;

                    // Only the _on buttons respond, since the _off clone names have no case here;
                    // each selects level 1 of that character.
                    case "Status_1_on(Clone)":
                        Destroy(status_chara_obj);
                        status_chara_id = 1;
                        status_chara_level = 1;
                        setStatusBlockCharaObj(status_chara_id, status_chara_level);
                        break;

                    case "Status_2_on(Clone)":
                        Destroy(status_chara_obj);
                        status_chara_id = 2;
                        status_chara_level = 1;
                        setStatusBlockCharaObj(status_chara_id, status_chara_level);
                        break;

                    case "Status_3_on(Clone)":
                        Destroy(status_chara_obj);
                        status_chara_id = 3;
                        status_chara_level = 1;
                        setStatusBlockCharaObj(status_chara_id, status_chara_level);
                        break;

                    case "Status_4_on(Clone)":
                        Destroy(status_chara_obj);
                        status_chara_id = 4;
                        status_chara_level = 1;
                        setStatusBlockCharaObj(status_chara_id, status_chara_level);
                        break;
                    }
                } else {
                    // Detail popup table, live once CollectionDetailProc has cleared both flags;
                    // only its close button responds.
                    switch (obj.name) {
                    case "Collection_popup_close_button":
                        MSCollectionDescription.enabled = false;
                        MSCollectionName.enabled = false;
                        // Finds the enlarged dog by the name CollectionDetailProc gave it.
                        Destroy(GameObject.Find("detail_target_dog"));
                        MSCollectionSubBlock.SetActiveRecursively(false);
                        MSIsBtClickSub = true;
                        break;
                    }
                }
            }
        }
        //追記：レシーバーに渡す処理
        LocalPushNotification.enemysCount = enemysCount;

    }

    /// <summary>
    /// Builds the player's dog from Prefabs/Dogs/MyDogs/{id}/{level}, e.g. id 2 at level 3 loads
    /// MyDogs/2/3, places it at the origin and names it MyChara.
    /// </summary>
    void CreateMyCharaObj()
    {
        // Guards against a second dog; callers that replace it destroy MSMyObj and lower
        // myCharaCount first.
        if (myCharaCount < 1) {
            MSMyObj = (GameObject)Instantiate(Resources.Load("Prefabs/Dogs/MyDogs/" + user_chara_id + "/" + user_chara_level));
            myCharaCount = 1;
            Vector2 dog_pos = MSMyObj.transform.position;
            dog_pos.x = 0f;
            dog_pos.y = 0f;
            MSMyObj.transform.position = dog_pos;
            MSMyObj.gameObject.name = "MyChara";
            // Rolls a first wander target; on a miss the target stays at its previous value.
            makeMoveRangePos(MSMyObj);
        }
    }

    /// <summary>
    /// Starts the fever animation and timer, gives taps back to the main table and removes the
    /// level-up popup's dog; OnSendSocialFinish sets IsFever right after, and only then does
    /// CheckFeverTimer count.
    /// </summary>
    void FeverTimeStart()
    {
        Animator MSFerverAnimator = MSFerverAnime.GetComponent<Animator>();
        MSFerverAnimator.SetBool("IS_FERVER" , true);
        fever_time = MainSceneBase.fever_start_time;
        MSIsBtClickProc(true);
        Destroy(MSLevelUpChara);
    }

    void CheckFeverTimer()
    {
        if (!IsFever) {
            return;
        }

        this.fever_time -= Time.deltaTime;

        // Once the 15 seconds run out, fever ends and an interstitial ad follows two seconds
        // later.
        if (this.fever_time <= 0f) {
            IsFever = false;
            Animator MSFerverAnimator = MSFerverAnime.GetComponent<Animator>();
            MSFerverAnimator.SetBool("IS_FERVER" , false);

            StartCoroutine(ViewDomobInterstitial(2.0f));
        }
    }

    /// <summary>
    /// 犬の移動を司るメソッド
    /// </summary>
    void MyCharaMove()
    {
        // A Unity object reference tests true while assigned and not destroyed, so the faster
        // divisor 4 applies whenever this banner exists, and nothing in this class sets it back to
        // 6.
        if (MSGialDogTime) {
            MyDogSpeed = 4;
        }

        MSMtCharPos = MSMyObj.transform.position;

        // The axes move independently, so the path is diagonal; passing the target on either axis
        // asks for a new one.
        if (MyObjMoveRight) {
            MSMtCharPos.x += Time.deltaTime / MyDogSpeed;
            if (MSMtCharPos.x > MyObjMoveRangePos.x) {
                makeMoveRangePos(MSMyObj);
            }
        } else {
            MSMtCharPos.x -= Time.deltaTime / MyDogSpeed;
            if (MSMtCharPos.x < MyObjMoveRangePos.x) {
                makeMoveRangePos(MSMyObj);
            }
        }

        if (MyObjMoveTop) {
            MSMtCharPos.y += Time.deltaTime / MyDogSpeed;
            if (MSMtCharPos.y > MyObjMoveRangePos.y) {
                makeMoveRangePos(MSMyObj);
            }
        } else {
            MSMtCharPos.y -= Time.deltaTime / MyDogSpeed;
            if (MSMtCharPos.y < MyObjMoveRangePos.y) {
                makeMoveRangePos(MSMyObj);
            }
        }

        MSMyObj.transform.position = MSMtCharPos;

    }

    /// <summary>
    /// 移動範囲を決める処理
    /// </summary>
    /// <param name="target_obj"></param>
    void makeMoveRangePos(GameObject target_obj)
    {
        //3分の1の確率で特定レンジの範囲内に移動先をランダムに決める
        int randomNumber = UnityEngine.Random.Range(1, 4 );
        // Only 1 of the 3 values picks a new target; on a miss nothing changes, the dog is still
        // past its target, and MyCharaMove tries again next frame, about three frames on average.
        if(randomNumber == 1){
            // Integer Range excludes the max, so the target is x -1 or 0 and y 0, 1 or 2.
            int MoveCharaRangeX = UnityEngine.Random.Range(MyDogMoveMinX, MyDogMoveMaxX);
            int MoveCharaRangeY = UnityEngine.Random.Range(MyDogMoveMinY, MyDogMoveMaxY);

            // 2014/11/13 仕様変更 ギャルのところまであるいていく
            Vector2 target_dog_pos = target_obj.transform.position;
            Animator m_dog_ani = target_obj.GetComponent<Animator>();

            // When girls may appear, the target becomes a girl's position truncated toward zero;
            // later checks overwrite earlier ones, so dog14 wins over dog13 and dog13 over dog12.
            if (is_girl_dog) {
                MainSceneGirl girl_scene;
                if (GameObject.Find("dog12") != null) {
                    girl_scene = GameObject.Find("dog12").GetComponent<MainSceneGirl>();
                    if (girl_scene != null) {
                        Debug.Log("GIRLS!!");
                        MoveCharaRangeX = (int)girl_scene.girl_now_pos.x;
                        MoveCharaRangeY = (int)girl_scene.girl_now_pos.y;
                    }
                }

                if (GameObject.Find("dog13") != null) {
                    girl_scene = GameObject.Find("dog13").GetComponent<MainSceneGirl>();
                    if (girl_scene != null) {
                        Debug.Log("GIRLS!!");
                        MoveCharaRangeX = (int)girl_scene.girl_now_pos.x;
                        MoveCharaRangeY = (int)girl_scene.girl_now_pos.y;
                    }
                }

                if (GameObject.Find("dog14") != null) {
                    girl_scene = GameObject.Find("dog14").GetComponent<MainSceneGirl>();
                    if (girl_scene != null) {
                        Debug.Log("GIRLS!!");
                        MoveCharaRangeX = (int)girl_scene.girl_now_pos.x;
                        MoveCharaRangeY = (int)girl_scene.girl_now_pos.y;
                    }
                }
            }

            MyObjMoveRangePos = new Vector2(MoveCharaRangeX, MoveCharaRangeY);

            m_dog_ani.SetBool("R_WARK" , true);
            // The direction is fixed for the whole leg: at or right of the target means walking
            // left with the right-walk flag off.
            if (target_dog_pos.x >= MoveCharaRangeX) {
                MyObjMoveRight = false;
                m_dog_ani.SetBool("R_WARK" , false);
            } else {
                MyObjMoveRight = true;
                m_dog_ani.SetBool("R_WARK" , true);
            }

            if (target_dog_pos.y >= MoveCharaRangeY) {
                MyObjMoveTop = false;
            } else {
                MyObjMoveTop = true;
            }
        }

    }

    void MyDogData()
    {
        TextAsset texts = Instantiate(Resources.Load("Xml/MyDogs")) as TextAsset;
        XmlDocument doc = new XmlDocument();
        doc.LoadXml(texts.text);
        XmlNodeList MyDogs = doc.GetElementsByTagName("MyDog");

        foreach (XmlNode MyDog in MyDogs) {
            XmlNode MyDogNode = MyDog.FirstChild;
            int SaveCount = 0;
            while (true) {
                if (++SaveCount > 10) {
                    break;
                }
                XmlNode MyDogNodeNext = MyDogNode.NextSibling;

                MyDogNode = MyDogNodeNext;
                if (MyDogNode == null) {
                    break;
                }
            }
        }
    }

    // 敵を生む処理
    void MakeEnemy(int kind)
    {
        // Counts and saves before creating, so the saved value already includes this enemy.
        if (enemysCount < MainSceneBase.MAX_ENEMY) {
            enemysCount++;
            //追記：敵の数を保存
            PlayerPrefs.SetInt("EnemysCount", enemysCount);
            GameObject newEnemyDog;
            // Range(1, 30) gives 1 to 29, so about one spawn in 29 is rare.
            int rareRandomNum = UnityEngine.Random.Range(1, 30);	//レアの出現確立を下げる
            if (rareRandomNum == 1) {
                // 1 to 14: 10 gives dog11, 14 gives dog10 and the rest give dog9.
                int rareKindRandomNum = UnityEngine.Random.Range(1, 15);

                if (rareKindRandomNum == 10) {
                    newEnemyDog = (GameObject)Instantiate(MSRareEnemy03Prefab);
                    newEnemyDog.name = "dog11";
                } else if (rareKindRandomNum <= 13) {
                    newEnemyDog = (GameObject)Instantiate(MSRareEnemy01Prefab);
                    newEnemyDog.name = "dog9";
                } else {
                    newEnemyDog = (GameObject)Instantiate(MSRareEnemy02Prefab);
                    newEnemyDog.name = "dog10";
                }
            } else {
                // The normal kind is 1 to level - 1, or 1 at level 1 where both bounds are equal,
                // so a level 4 dog meets dog1 to dog3; the kind also names the clone.
                int kindRandomNum = UnityEngine.Random.Range(1, user_chara_level);
                if (kindRandomNum == 1) {
                    newEnemyDog = (GameObject)Instantiate(MSEnemy01Prefab);
                } else if (kindRandomNum == 2) {
                    newEnemyDog = (GameObject)Instantiate(MSEnemy02Prefab);
                } else if (kindRandomNum == 3) {
                    newEnemyDog = (GameObject)Instantiate(MSEnemy03Prefab);
                } else if (kindRandomNum == 4) {
                    newEnemyDog = (GameObject)Instantiate(MSEnemy04Prefab);
                } else if (kindRandomNum == 5) {
                    newEnemyDog = (GameObject)Instantiate(MSEnemy05Prefab);
                } else if (kindRandomNum == 6) {
                    newEnemyDog = (GameObject)Instantiate(MSEnemy06Prefab);
                } else if (kindRandomNum == 7) {
                    newEnemyDog = (GameObject)Instantiate(MSEnemy07Prefab);
                } else {
                    newEnemyDog = (GameObject)Instantiate(MSEnemy08Prefab);
                }

                newEnemyDog.name = "dog" + kindRandomNum;
            }
            // Coin flip between the two spawn sides; the branches differ only in the x used for
            // kind 0.
            int sideRandomNum = UnityEngine.Random.Range(0, 2);
            if (sideRandomNum == 1) {
                Vector3 newEnemyPos = newEnemyDog.transform.position;
                // Catch-up spawns (kind 1) land anywhere between x -9 and 9; timed spawns (kind 0)
                // appear at x = 12 on this side.
                if (kind == 1) {
                    newEnemyPos.x = UnityEngine.Random.Range(MINX_KIND_1, MAXX_KIND_1);
                } else {
                    newEnemyPos.x = UnityEngine.Random.Range(MAXX_KIND_0, MAXX_KIND_0);
                }

                // y is a float from -3.4 to 5.5; MainSceneEnemy is added only after positioning.
                newEnemyPos.y = UnityEngine.Random.Range(-3.4f, 5.5f);
                newEnemyDog.transform.position = newEnemyPos;
                newEnemyDog.AddComponent<MainSceneEnemy>();
                Animator newEnemyAnimator = newEnemyDog.GetComponent<Animator>();
                // Enemies at x >= 0 face left and the others right, so edge spawns walk into the
                // screen.
                if (newEnemyPos.x >= 0) {
                    newEnemyAnimator.SetBool("R_WALK" , false);
                } else {
                    newEnemyAnimator.SetBool("R_WALK" , true);
                }
            } else {
                Vector3 newEnemyPos = newEnemyDog.transform.position;
                if (kind == 1) {
                    newEnemyPos.x = UnityEngine.Random.Range(MINX_KIND_1, MAXX_KIND_1);
                } else {
                    // Timed spawns on this side appear at x = -12.
                    newEnemyPos.x = UnityEngine.Random.Range(MINX_KIND_0, MINX_KIND_0);
                }

                newEnemyPos.y = UnityEngine.Random.Range(-3.4f, 5.5f);
                newEnemyDog.transform.position = newEnemyPos;
                newEnemyDog.AddComponent<MainSceneEnemy>();
                Animator newEnemyAnimator = newEnemyDog.GetComponent<Animator>();
                if (newEnemyPos.x >= 0) {
                    newEnemyAnimator.SetBool("R_WALK" , false);
                } else {
                    newEnemyAnimator.SetBool("R_WALK" , true);
                }
            }
        }
    }

    /// <summary>
    /// Range(0, 20) gives 0 to 19: 0 to 9 makes dog12 (10 in 20), 10 to 18 dog13 (9 in 20) and 19
    /// dog14 (1 in 20). The girl always starts at the same point, the girl-time banner restarts and
    /// a hunt box is loaded from Resources.
    /// </summary>
    public void MakeGirlDog()
    {
        girlsCount++;

        GameObject girl;
        int girlKindRandomNum = UnityEngine.Random.Range(0, 20);
        if (girlKindRandomNum > 18) {
            girl = (GameObject)Instantiate(MSGirl03Prefab);
            girl.name = "dog14";
        } else if (girlKindRandomNum <= 9) {
            girl = (GameObject)Instantiate(MSGirl01Prefab);
            girl.name = "dog12";
        } else {
            girl = (GameObject)Instantiate(MSGirl02Prefab);
            girl.name = "dog13";
        }

        if (girl != null) {
            Vector3 girl_pos = girl.transform.position;
            girl_pos.x = 8.3f;
            girl_pos.y = -3.171247f;
            girl.transform.position = girl_pos;
            girl.AddComponent<MainSceneGirl>();
        }

        MSGirlsTimeStart.SetActiveRecursively(true);
        Animator MSGialDogTimeAnimator = MSGialDogTime.GetComponent<Animator>();
        // Clearing every flag before setting IS_START again restarts the banner from its start
        // state even if an earlier run left one on.
        MSGialDogTimeAnimator.SetBool("IS_RESET" , false);
        MSGialDogTimeAnimator.SetBool("IS_LOOP" , false);
        MSGialDogTimeAnimator.SetBool("IS_END" , false);
        MSGialDogTimeAnimator.SetBool("IS_START" , false);
        MSGialDogTimeAnimator.SetBool("IS_START" , true);

        MSHuntBoxObj = (GameObject)Instantiate(Resources.Load("Prefabs/GUI/MSHuntBox"));

        if (MSHuntBoxObj != null) {
            MSHuntBoxObj.transform.position = new Vector2(3.895954f, 10f);
        }
    }

    /// <summary>
    /// Recreates a girl by name at a given point; any name other than dog14 or dog12 gives dog13.
    /// Unlike MakeGirlDog it shows no banner and tags the girl EscapeGog.
    /// </summary>
    public void MakeGirlDogTargetPos(string target_name, Vector2 target_pos)
    {
        girlsCount ++;

        GameObject girl = null;
        if (target_name == "dog14") {
            girl = (GameObject)Instantiate(MSGirl03Prefab);
            girl.name = "dog14";
        } else if (target_name == "dog12") {
            girl = (GameObject)Instantiate(MSGirl01Prefab);
            girl.name = "dog12";
        } else {
            girl = (GameObject)Instantiate(MSGirl02Prefab);
            girl.name = "dog13";
        }

        if (girl != null) {
            Vector3 girl_pos = girl.transform.position;
            girl_pos.x = target_pos.x;
            girl_pos.y = target_pos.y;
            girl.transform.position = girl_pos;
            girl.AddComponent<MainSceneGirl>();
            girl.tag = "EscapeGog";
        }
    }

    /// <summary>
    /// Maps exp inside the current level to a gauge step from 0 to 100 in tens. Level 5 spans
    /// ClearExp[4] = 80 to ClearExp[5] = 140, so exp 110 gives 30 / 60 * 10 = 5, then 50, setting
    /// IS_LEVELUP50. Level 1 with exp 7 gives 3.5, truncated to 3, so 30. The indexing needs
    /// user_chara_level between 1 and 13.
    /// </summary>
    public void CheckLevelUpAndExpGauge()
    {
        user_chara_exp = me.GetUserCharaExp();

        int newGaugeAnimeNo = 0;
        int c_exp = this.ClearExp[user_chara_level - 1];
        int n_exp = this.ClearExp[user_chara_level];
        int diff_exp = user_chara_exp - c_exp;

        newGaugeAnimeNo = (int)((float)diff_exp / (float)(n_exp - c_exp) * 10);
        newGaugeAnimeNo *= 10;

        // Only rising steps reach the animator; MSExpGaugeReset clears the flags when a new level
        // starts.
        if (newGaugeAnimeNo > before_gauge_anime_no) {
            Animator MSExpGaugeAnimator = MSExpGauge.GetComponent<Animator>();
            MSExpGaugeAnimator.SetBool("IS_LEVELUP" + newGaugeAnimeNo , true);
        }

        before_gauge_anime_no = newGaugeAnimeNo;

        if (user_chara_level == 8) {
            is_girl_dog = true;
        }

        // A level-up needs exp exactly equal to the next threshold and a level below 8; it then
        // locks taps and attacks and plays the level-up animation.
        if (user_chara_exp == ClearExp[user_chara_level] && user_chara_level < 8) {
            MSIsBtClick = false;
            IsEnemyAtk = false;

            Animator MSCLevelupAnimator = MSCLevelupAnime.GetComponent<Animator>();
            MSCLevelupAnimator.SetBool("IS_LEVELUP" , true);
        }
    }

    /* -------------------------------------------------------
     * 対象の犬が結婚成功かどうかをチェックする
     * ------------------------------------------------------*/
    public void CheckClear()
    {
        // Any value other than "0" is treated as a target girl name.
        string clearTargetName = PlayerPrefs.GetString("CLEAR");

        if (clearTargetName != "0") {
            if (NowBornBaby) {
                MSCClearAnime.SetActiveRecursively(true);

                //目標と対象犬を決める

                string image_name; // 結婚アニメ画像名
                // The image picks a row by character (ids 1 to 3, anything else the fourth) and a
                // column by girl (dog12, dog13, anything else the third), giving Marriage_1 to
                // Marriage_12; e.g. id 2 with dog13 gives Marriage_5.
                if (user_chara_id == 1) {
                    if (clearTargetName == "dog12") {
                        image_name = "Marriage_1";
                    } else if (clearTargetName == "dog13") {
                        image_name = "Marriage_2";
                    } else {
                        image_name = "Marriage_3";
                    }
                } else if (user_chara_id == 2) {
                    if (clearTargetName == "dog12") {
                        image_name = "Marriage_4";
                    } else if (clearTargetName == "dog13") {
                        image_name = "Marriage_5";
                    } else {
                        image_name = "Marriage_6";
                    }
                } else if (user_chara_id == 3) {
                    if (clearTargetName == "dog12") {
                        image_name = "Marriage_7";
                    } else if (clearTargetName == "dog13") {
                        image_name = "Marriage_8";
                    } else {
                        image_name = "Marriage_9";
                    }
                } else {
                    if (clearTargetName == "dog12") {
                        image_name = "Marriage_10";
                    } else if (clearTargetName == "dog13") {
                        image_name = "Marriage_11";
                    } else {
                        image_name = "Marriage_12";
                    }
                }
                // Loaded from Prefabs/Dogs/Marriage_fab and drawn on the Ui_button layer at order
                // 5.
                marriage_img_obj = (GameObject)Instantiate(Resources.Load("Prefabs/Dogs/Marriage_fab/" + image_name));
                if (marriage_img_obj != null) {
                    Vector2 marriageImgPos;
                    marriageImgPos.x = -0.01573658f;	//最初の犬に合わせたとき
                    marriageImgPos.y = 2.630265f;
                    marriage_img_obj.transform.position = marriageImgPos;
                    marriage_img_obj.renderer.sortingLayerName = "Ui_button";
                    marriage_img_obj.renderer.sortingOrder = 5;
                }

                // Resets progress to no pending target, exp 0 and level 1, and records CLEAR_{id}
                // so chkStatusBlockCharaSet and setStatusBlockBaseObj open every level of that
                // character.
                PlayerPrefs.SetInt( "CLEAR" , 0 );

                me.SetUserCharaExp(0);
                me.SetUserCharaLevel(1);

                PlayerPrefs.SetInt("CLEAR_" + user_chara_id, 1);

                // The fields are reloaded through Me so the rebuilt dog uses the stored values.
                user_chara_id = me.GetUserCharaID();
                user_chara_level = me.GetUserCharaLevel();
                user_chara_exp = me.GetUserCharaExp();
                
                // Destroying and lowering the count lets CreateMyCharaObj build the level 1 dog.
                Destroy(MSMyObj);
                myCharaCount -- ;

                CreateMyCharaObj();
                MyDogData();

                MSExpGaugeReset();
                Animator MSExpGaugeAnimator = MSExpGauge.GetComponent<Animator>();
                MSExpGaugeAnimator.SetBool("IS_LEVELUP0" , true);

                // MSIsBtClick false keeps taps in the overlay table, where the marriage close and
                // share buttons are handled; girls stop spawning until level 8 again.
                NowBornBaby = false;
                MSIsBtClick = false;
                IsEnemyAtk = false;

                is_girl_dog = false;
            }
        }
    }

    /// <summary>
    /// Lowers and saves the enemy count and starts a 0.2 second lockout during which IsEnemyAtk
    /// stays false.
    /// </summary>
    public void EnemyKill()
    {
        enemysCount--;
        PlayerPrefs.SetInt("EnemysCount", enemysCount);
        atk_pause_time = atk_pause_start_time;
        IsEnemyAtk = false;
    }

    /// <summary>
    /// Counts the lockout down only while attacks are off, and turns them back on once it reaches
    /// 0.
    /// </summary>
    void CheckEnemyAtkPause()
    {
        if (IsEnemyAtk) {
            return;
        }

        atk_pause_time -= Time.deltaTime;

        if (atk_pause_time <= 0f) {
            IsEnemyAtk = true;
        }
    }

    /// <summary>
    /// レベルアップを司る
    /// </summary>
    public void LevelupProc()
    {
        // The old dog is destroyed and the count lowered so CreateMyCharaObj can build the next
        // level's prefab.
        Destroy(MSMyObj);
        myCharaCount--;

        // レベルあっぷeffect
        MSLevelUpEffect.transform.position = new Vector2(0, -1);
        MSLevelUpEffect.particleSystem.Play();

        Animator MSSocalPopupAnimator = MSSocalPopup.GetComponent<Animator>();
        MSSocalPopupAnimator.SetBool("IS_LEVELUP" , true);

        // Writes the new level straight to PlayerPrefs, then reads it back through Me into the
        // field.
        PlayerPrefs.SetInt("UserCharaLevel", user_chara_level + 1);

        user_chara_level = me.GetUserCharaLevel();

        CreateMyCharaObj();
        MyDogData();

        // Empties the gauge for the new level.
        MSExpGaugeReset();
        Animator MSExpGaugeAnimator = MSExpGauge.GetComponent<Animator>();
        MSExpGaugeAnimator.SetBool("IS_LEVELUP0" , true);
    }

    public void MSIsBtClickProc(bool val)
    {
        MSIsBtClick = val;
    }

    public void LevelupPopupCharaSet()
    {
        // Shows the current dog in the level-up popup on the Ui_button2 layer; FeverTimeStart and
        // the popup's close button destroy it.
        MSLevelUpChara = (GameObject)Instantiate(Resources.Load("Prefabs/Dogs/MyDogs/" + user_chara_id + "/" + user_chara_level));
        MSLevelUpChara.transform.position = new Vector2(0, 2.2f);
        MSLevelUpChara.renderer.sortingLayerName = "Ui_button2";
        MSLevelUpChara.renderer.sortingOrder = 5;
    }

    /// <summary>
    /// Clears all eleven step flags from 0 to 100; callers then set IS_LEVELUP0 to show an empty
    /// gauge.
    /// </summary>
    public void MSExpGaugeReset()
    {
        Animator MSExpGaugeAnimator = MSExpGauge.GetComponent<Animator>();
        MSExpGaugeAnimator.SetBool("IS_LEVELUP0" , false);
        MSExpGaugeAnimator.SetBool("IS_LEVELUP10" , false);
        MSExpGaugeAnimator.SetBool("IS_LEVELUP20" , false);
        MSExpGaugeAnimator.SetBool("IS_LEVELUP30" , false);
        MSExpGaugeAnimator.SetBool("IS_LEVELUP40" , false);
        MSExpGaugeAnimator.SetBool("IS_LEVELUP50" , false);
        MSExpGaugeAnimator.SetBool("IS_LEVELUP60" , false);
        MSExpGaugeAnimator.SetBool("IS_LEVELUP70" , false);
        MSExpGaugeAnimator.SetBool("IS_LEVELUP80" , false);
        MSExpGaugeAnimator.SetBool("IS_LEVELUP90" , false);
        MSExpGaugeAnimator.SetBool("IS_LEVELUP100" , false);
    }

    public void CollectionSheet()
    {
        // Runs every frame while the sheet is open and only ever turns IS_GET on, so tiles never
        // revert within a session; page 2 holds dogs 13 and 14, page 1 dogs 1 to 12.
        if (collection_sheet_page_id == 2) {
            if (me.GetCollectionDogsByPPrefs("get_dog13") == 1) {
                Animator MSCollectionChara13Animator = MSCollectionChara13.GetComponent<Animator>();
                MSCollectionChara13Animator.SetBool("IS_GET", true);
            }

            if (me.GetCollectionDogsByPPrefs("get_dog14") == 1) {
                Animator MSCollectionChara14Animator = MSCollectionChara14.GetComponent<Animator>();
                MSCollectionChara14Animator.SetBool("IS_GET", true);
            }
        } else {
            if (me.GetCollectionDogsByPPrefs("get_dog1") == 1) {
                Animator MSCollectionChara1Animator = MSCollectionChara1.GetComponent<Animator>();
                MSCollectionChara1Animator.SetBool("IS_GET", true);
            }

            if (me.GetCollectionDogsByPPrefs("get_dog2") == 1) {
                Animator MSCollectionChara2Animator = MSCollectionChara2.GetComponent<Animator>();
                MSCollectionChara2Animator.SetBool("IS_GET", true);
            }

            if (me.GetCollectionDogsByPPrefs("get_dog3") == 1) {
                Animator MSCollectionChara3Animator = MSCollectionChara3.GetComponent<Animator>();
                MSCollectionChara3Animator.SetBool("IS_GET", true);
            }

            if (me.GetCollectionDogsByPPrefs("get_dog4") == 1) {
                Animator MSCollectionChara4Animator = MSCollectionChara4.GetComponent<Animator>();
                MSCollectionChara4Animator.SetBool("IS_GET", true);
            }

            if (me.GetCollectionDogsByPPrefs("get_dog5") == 1) {
                Animator MSCollectionChara5Animator = MSCollectionChara5.GetComponent<Animator>();
                MSCollectionChara5Animator.SetBool("IS_GET", true);
            }

            if (me.GetCollectionDogsByPPrefs("get_dog6") == 1) {
                Animator MSCollectionChara6Animator = MSCollectionChara6.GetComponent<Animator>();
                MSCollectionChara6Animator.SetBool("IS_GET", true);
            }

            if (me.GetCollectionDogsByPPrefs("get_dog7") == 1) {
                Animator MSCollectionChara7Animator = MSCollectionChara7.GetComponent<Animator>();
                MSCollectionChara7Animator.SetBool("IS_GET", true);
            }

            if (me.GetCollectionDogsByPPrefs("get_dog8") == 1) {
                Animator MSCollectionChara8Animator = MSCollectionChara8.GetComponent<Animator>();
                MSCollectionChara8Animator.SetBool("IS_GET", true);
            }

            if (me.GetCollectionDogsByPPrefs("get_dog9") == 1) {
                Animator MSCollectionChara9Animator = MSCollectionChara9.GetComponent<Animator>();
                MSCollectionChara9Animator.SetBool("IS_GET", true);
            }

            if (me.GetCollectionDogsByPPrefs("get_dog10") == 1) {
                Animator MSCollectionChara10Animator = MSCollectionChara10.GetComponent<Animator>();
                MSCollectionChara10Animator.SetBool("IS_GET", true);
            }

            if (me.GetCollectionDogsByPPrefs("get_dog11") == 1) {
                Animator MSCollectionChara11Animator = MSCollectionChara11.GetComponent<Animator>();
                MSCollectionChara11Animator.SetBool("IS_GET", true);
            }

            if (me.GetCollectionDogsByPPrefs("get_dog12") == 1) {
                Animator MSCollectionChara12Animator = MSCollectionChara12.GetComponent<Animator>();
                MSCollectionChara12Animator.SetBool("IS_GET", true);
            }
        }
    }

    /* -------------------------------------------------------
     * コンプリートシートの犬をタッチしたとき犬が拡大して見れる機能
     * ------------------------------------------------------*/
    void CollectionDetailProc(string target_dog_name)
    {
        // A tile named Collction7 becomes 7, which forms both the get_dog7 key and the branch
        // chosen below.
        target_dog_name = target_dog_name.Replace("Collction", string.Empty);

        // Tiles not yet collected do nothing.
        if (me.GetCollectionDogsByPPrefs("get_dog" + target_dog_name) != 1) {
            return;
        }

        MSCollectionSubBlock.SetActiveRecursively(true);

        MSCollectionDescription.enabled = true;
        MSCollectionName.enabled = true;
        // Clearing both flags moves taps to the detail table, whose only handler is the close
        // button.
        MSIsBtClick = false;
        MSIsBtClickSub = false;
        IsEnemyAtk = false;

        // Description at base size 20 and name at 23, both scaled to screen width by
        // changeFontSize.
        int setCalcSize = this.changeFontSize(20);
        MSCollectionDescription.fontSize = setCalcSize;
        MSCollectionDescription.enabled = true;

        setCalcSize = this.changeFontSize(23);

        MSCollectionName.fontSize = setCalcSize;
        MSCollectionName.enabled = true;

        // Numbers 1 to 8 load normal prefabs, 9 to 11 rare ones and 12 to 14 girls, matching the
        // clone names MakeEnemy and MakeGirlDog give.
        if (target_dog_name == "1") {
            Debug.Log("target_dog_name:::" + target_dog_name);
            MSDetailGog = (GameObject)Instantiate(Resources.Load("Prefabs/Dogs/Normal_fab/1"));
            MSCollectionName.text = "寻常白色犬";
            MSCollectionDescription.text = "雪白雪白的。可爱吧。\n是吧？可爱吧…。";
        }
        if (target_dog_name == "2") {
            MSDetailGog = (GameObject)Instantiate(Resources.Load("Prefabs/Dogs/Normal_fab/2"));
            MSCollectionName.text = "寻常黄色犬";
            MSCollectionDescription.text = "为什么呢。到底为什么呢。\n连我自己也很在意呦。\n说实话，太黄了吧？\n没事吧？我。";
        }
        if (target_dog_name == "3") {
            MSDetailGog = (GameObject)Instantiate(Resources.Load("Prefabs/Dogs/Normal_fab/3"));
            MSCollectionName.text = "寻常黑色犬";
            MSCollectionDescription.text = "它原来可是白色的哦。\n给它洗个澡你就知道了。\n不信你试试…";
        }
        if (target_dog_name == "4") {
            MSDetailGog = (GameObject)Instantiate(Resources.Load("Prefabs/Dogs/Normal_fab/4"));
            MSCollectionName.text = "柴犬";
            MSCollectionDescription.text = "你以为我会跟着谁都走吗。\n我可是有主人的哦。";
        }
        if (target_dog_name == "5") {
            MSDetailGog = (GameObject)Instantiate(Resources.Load("Prefabs/Dogs/Normal_fab/5"));
            MSCollectionName.text = "土佐犬";
            MSCollectionDescription.text = "打架怕什么。\n我从来就没输过…\n没有要吓唬你的意思哦。";
        }
        if (target_dog_name == "6") {
            MSDetailGog = (GameObject)Instantiate(Resources.Load("Prefabs/Dogs/Normal_fab/6"));
            MSCollectionName.text = "北海道犬";
            MSCollectionDescription.text = "啊～狩猎啊。最近没再去过诶。\n原来对我还是这样的印象呐\n唉。\n思想也太老套了吧？。";
        }
        if (target_dog_name == "7") {
            MSDetailGog = (GameObject)Instantiate(Resources.Load("Prefabs/Dogs/Normal_fab/7"));
            MSCollectionName.text = "秋田犬";
            MSCollectionDescription.text = "天然纪念品？嗯…好像是这样？\n虽然我自己本身对这种评价根本没有兴趣。";
        }
        if (target_dog_name == "8") {
            MSDetailGog = (GameObject)Instantiate(Resources.Load("Prefabs/Dogs/Normal_fab/8"));
            MSCollectionName.text = "琉球犬";
            MSCollectionDescription.text = "认识我吗？\n我就是大家常说的南亚系犬哦\n而且是那种虎毛的。";
        }
        if (target_dog_name == "9") {
            MSDetailGog = (GameObject)Instantiate(Resources.Load("Prefabs/Dogs/Rare_fab/1"));
            MSCollectionName.text = "长卷毛犬";
            MSCollectionDescription.text = "长卷毛。就是这种\n身体巨大的。\n没骗你哦。\n真没骗你…。";
        }
        if (target_dog_name == "10") {
            MSDetailGog = (GameObject)Instantiate(Resources.Load("Prefabs/Dogs/Rare_fab/2"));
            MSCollectionName.text = "蓬蓬犬";
            MSCollectionDescription.text = "全是乱蓬蓬的\n不知道是个什么东西\n经常被这么说来着。\n欸，大概是杂种吧。";
        }
        if (target_dog_name == "11") {
            MSDetailGog = (GameObject)Instantiate(Resources.Load("Prefabs/Dogs/Rare_fab/3"));
            MSCollectionName.text = "僵尸犬";
            MSCollectionDescription.text = "好好地走在路上\n突然被咬了一口\n从那以后，脉搏没了身体不知怎么的\n也是冰冰冷的了。";
        }
        if (target_dog_name == "12") {
            MSDetailGog = (GameObject)Instantiate(Resources.Load("Prefabs/Dogs/Girl_fab/1"));
            MSCollectionName.text = "日本狆";
            MSCollectionDescription.text = "不知不觉就会伸出舌头来，\n别介意哦。\n因为我是个大小姐！\n自己说的可能没人信。";
        }
        if (target_dog_name == "13") {
            MSDetailGog = (GameObject)Instantiate(Resources.Load("Prefabs/Dogs/Girl_fab/2"));
            MSCollectionName.text = "机器犬";
            MSCollectionDescription.text = "哐当哐当，嘎嘎嘎嘎嘎…。\n我，我，结婚…。";
        }
        if (target_dog_name == "14") {
            MSDetailGog = (GameObject)Instantiate(Resources.Load("Prefabs/Dogs/Girl_fab/3"));
            MSCollectionName.text = "日本狐狸犬";
            MSCollectionDescription.text = "声音尖尖的，很烦人！？\n没品味呀。\n你，太可怜了。";
        }

        Vector2 vGogPosition = MSDetailGog.transform.position;
        vGogPosition.x = 0;
        vGogPosition.y = 2.4f;
        MSDetailGog.transform.position = vGogPosition;
        // Parented to the detail panel; its collider is switched off so the overlap test in Update
        // does not hit the enlarged dog.
        MSDetailGog.transform.parent = MSDetailDogPanel;
        MSDetailGog.GetComponent<PolygonCollider2D>().enabled = false;
        MSDetailGog.renderer.sortingLayerName = "Ui_button2";
        MSDetailGog.renderer.sortingOrder = 5;
        // The close handler finds it by this name.
        MSDetailGog.name = "detail_target_dog";
    }

    /// <summary>
    /// ステータスブロックに設置する犬をセットする
    /// </summary>
    private bool chkStatusBlockCharaSet(int select_chara_id, int select_chara_level)
    {
        // 確認用の処理
        if (select_chara_id <= 0) {
            // Ids outside 1 to 4 and levels outside 1 to 8 are refused.
            return false;
        }

        if (select_chara_id > 4) {
            return false;
        }

        if (select_chara_level <= 0) {
            return false;
        }

        if (select_chara_level > 8) {
            return false;
        }

        // A character is open at every level once cleared (CLEAR_n == 1); otherwise only the
        // current character up to its current level. E.g. current dog 2 at level 5 with nothing
        // cleared: (2, 4) passes, (2, 6) and (1, 1) fail.
        if (select_chara_id == 1) {
            int check_cnt1 = PlayerPrefs.GetInt("CLEAR_1");
            if (check_cnt1 == 1) {
                return true;
            } else {
                if (user_chara_id == 1) {
                    if (user_chara_level >= select_chara_level) {
                        return true;
                    }
                    return false;
                } else {
                    return false;
                }
            }
        }

        if (select_chara_id == 2) {
            int check_cnt2 = PlayerPrefs.GetInt("CLEAR_2");
            if (check_cnt2 == 1) {
                return true;
            } else {
                if (user_chara_id == 2) {
                    if (user_chara_level >= select_chara_level) {
                        return true;
                    }
                    return false;
                } else {
                    return false;
                }
            }
        }

        if (select_chara_id == 3) {
            int check_cnt3 = PlayerPrefs.GetInt("CLEAR_3");
            if (check_cnt3 == 1) {
                return true;
            } else {
                if (user_chara_id == 3) {
                    if (user_chara_level >= select_chara_level) {
                        return true;
                    }
                    return false;
                } else {
                    return false;
                }
            }
        }

        // Only id 4 can reach this point after the checks above.
        int check_cnt4 = PlayerPrefs.GetInt("CLEAR_4");
        if (check_cnt4 == 1) {
            return true;
        } else {
            if (user_chara_id == 4) {
                if (user_chara_level >= select_chara_level) {
                    return true;
                }
                return false;
            } else {
                return false;
            }
        }
    }

    /// <summary>
    /// Builds the four character buttons of the status panel, choosing _on for cleared or current
    /// characters and _off otherwise, and selects dog 1 at level 1.
    /// </summary>
    public void setStatusBlockBaseObj()
    {
        // 最初の表記　
        status_chara_id = 1;
        status_chara_level = 1;

        int check_cnt1 = PlayerPrefs.GetInt("CLEAR_1");
        int check_cnt2 = PlayerPrefs.GetInt("CLEAR_2");
        int check_cnt3 = PlayerPrefs.GetInt("CLEAR_3");
        int check_cnt4 = PlayerPrefs.GetInt("CLEAR_4");

        if (check_cnt1 == 1 || user_chara_id == 1) {
            status_chara_num1_bt = (GameObject)Instantiate(Resources.Load("Prefabs/GUI/Button/Status_1_on"));
            // The buttons sit at y = 5 about 2 units apart, from x -2.98 to 3.03, under
            // MSStatusMenuCon.
            status_chara_num1_bt.transform.position = new Vector2((-2.984999f), 5);
            status_chara_num1_bt.transform.parent = MSStatusMenuCon;
        } else {
            status_chara_num1_bt = (GameObject)Instantiate(Resources.Load("Prefabs/GUI/Button/Status_1_off"));
            status_chara_num1_bt.transform.position = new Vector2((-2.984999f), 5);
            status_chara_num1_bt.transform.parent = MSStatusMenuCon;
        }

        if (check_cnt2 == 1 || user_chara_id == 2) {
            status_chara_num2_bt = (GameObject)Instantiate(Resources.Load("Prefabs/GUI/Button/Status_2_on"));
            status_chara_num2_bt.transform.position = new Vector2(-0.9998147f, 5);
            status_chara_num2_bt.transform.parent = MSStatusMenuCon;
        } else {
            status_chara_num2_bt = (GameObject)Instantiate(Resources.Load("Prefabs/GUI/Button/Status_2_off"));
            status_chara_num2_bt.transform.position = new Vector2(-0.9998147f, 5);
            status_chara_num2_bt.transform.parent = MSStatusMenuCon;
        }

        if (check_cnt3 == 1 || user_chara_id == 3) {
            status_chara_num3_bt = (GameObject)Instantiate(Resources.Load("Prefabs/GUI/Button/Status_3_on"));
            status_chara_num3_bt.transform.position = new Vector2(0.9933825f, 5);
            status_chara_num3_bt.transform.parent = MSStatusMenuCon;
        } else {
            status_chara_num3_bt = (GameObject)Instantiate(Resources.Load("Prefabs/GUI/Button/Status_3_off"));
            status_chara_num3_bt.transform.position = new Vector2(0.9933825f, 5);
            status_chara_num3_bt.transform.parent = MSStatusMenuCon;
        }

        if (check_cnt4 == 1 || user_chara_id == 4) {
            status_chara_num4_bt = (GameObject)Instantiate(Resources.Load("Prefabs/GUI/Button/Status_4_on"));
            status_chara_num4_bt.transform.position = new Vector2(3.026126f, 5);
            status_chara_num4_bt.transform.parent = MSStatusMenuCon;
        } else {
            status_chara_num4_bt = (GameObject)Instantiate(Resources.Load("Prefabs/GUI/Button/Status_4_off"));
            status_chara_num4_bt.transform.position = new Vector2(3.026126f, 5);
            status_chara_num4_bt.transform.parent = MSStatusMenuCon;
        }
    }

    /// <summary>
    /// Scales a size from a 480 pixel wide base and truncates; on a 720 pixel screen 20 becomes 30
    /// and 23 becomes 34 (34.5 cut down).
    /// </summary>
    private int changeFontSize(int default_size)
    {
        float base_scale = 480.0f;
        float wStandardRate = Screen.width / base_scale;
        int font_size = (int)(default_size * wStandardRate);
        return font_size;
    }

    /// <summary>
    /// Shows one character at one level in the status panel: ids outside 1 to 4 or levels below 1
    /// are ignored, levels above 8 become 8, the prefab loads from the same path as the player's
    /// dog, and the texts are set per id and level.
    /// </summary>
    public void setStatusBlockCharaObj(int select_chara_id, int select_chara_level)
    {
        // 確認用の処理
        if (select_chara_id <= 0) {
            return;
        }

        if (select_chara_id > 4) {
            return;
        }

        if (select_chara_level <= 0) {
            return;
        }

        if (select_chara_id > 4) {
            select_chara_id = 4;
        }

        if (select_chara_level > 8) {
            select_chara_level = 8;
        }

        status_chara_obj = (GameObject)Instantiate(Resources.Load("Prefabs/Dogs/MyDogs/" + select_chara_id + "/" + select_chara_level));

        int setCalcSize = this.changeFontSize(23);
        MSStatusName.fontSize = setCalcSize;

        setCalcSize = this.changeFontSize(20);
        MSStatusDescription.fontSize = setCalcSize;

        if (select_chara_id == 1) {
            if (select_chara_level == 1) {
                MSStatusName.text = "胎儿";
                MSStatusDescription.text = "预产期还没到，\n就糊里糊涂地溜了出来。\n对不起哦～长得那么瘦小。";
            }
            if (select_chara_level == 2) {
                MSStatusName.text = "婴儿";
                MSStatusDescription.text = "不是毛毛虫哦。\n期待成长的结果吧。\n一定会越长越可爱的…。";
            }
            if (select_chara_level == 3) {
                MSStatusName.text = "保育园儿童";
                MSStatusDescription.text = "因为父母的原因进了保育园。\n呜呜，在这里能交到很多很多朋友吗。";
            }
            if (select_chara_level == 4) {
                MSStatusName.text = "小学生";
                MSStatusDescription.text = "我就住在学园区附近，\n到学校却意外的有点远。\n虽然只隔了一条马路道。";
            }
            if (select_chara_level == 5) {
                MSStatusName.text = "中学生";
                MSStatusDescription.text = "最近开始学玩足球。\n教练，像是只菜鸟，\n靠热情奋斗的热血青年";
            }
            if (select_chara_level == 6) {
                MSStatusName.text = "高中生";
                MSStatusDescription.text = "滚，离我远点！！\n我的心\n没有人会懂!!!";
            }
            if (select_chara_level == 7) {
                MSStatusName.text = "社会人一年生";
                MSStatusDescription.text = "我要努力工作～！\n前辈们，等着瞧吧。\n我，一定会做出成绩的！";
            }
            if (select_chara_level == 8) {
                MSStatusName.text = "结婚适龄期";
                MSStatusDescription.text = "啊～好想结婚哦。\n如果结了婚，\n我非要在郊外买幢梦想中的别墅不可！";
            }
        }

        if (select_chara_id == 2) {
            if (select_chara_level == 1) {
                MSStatusName.text = "胎儿";
                MSStatusDescription.text = "预产期还没到，\n就糊里糊涂地溜了出来。\n对不起哦～长得那么瘦小。";
            }
            if (select_chara_level == 2) {
                MSStatusName.text = "婴儿";
                MSStatusDescription.text = "不是毛毛虫哦。\n期待成长的结果吧。\n一定会越长越可爱的…。";
            }
            if (select_chara_level == 3) {
                MSStatusName.text = "保育园儿童";
                MSStatusDescription.text = "因为父母的原因进了保育园。\n呜呜，在这里能交到很多很多朋友吗。";
            }
            if (select_chara_level == 4) {
                MSStatusName.text = "小学生";
                MSStatusDescription.text = "前几天差点跟着不认识的人\n走了。\n太喜欢肉干也危险啊。";
            }
            if (select_chara_level == 5) {
                MSStatusName.text = "中学生";
                MSStatusDescription.text = "刚学会了踩球～！\n现在开始目标要把球\n越滚越大哦。";
            }
            if (select_chara_level == 6) {
                MSStatusName.text = "高中生";
                MSStatusDescription.text = "用我的手技去闯荡世界！\n父亲，我一定可以做到的！\n成为世界第一的手技师！";
            }
            if (select_chara_level == 7) {
                MSStatusName.text = "社会人一年生。";
                MSStatusDescription.text = "我成为了实业集团的竹马大会的一名选手哦。\n父亲，\n我是接力赛中的最后一棒哦！\n 最后一棒哦…。";
            }
            if (select_chara_level == 8) {
                MSStatusName.text = "结婚适龄期";
                MSStatusDescription.text = "上班真无聊。\n好想有个家啊。\n有了家，肯定也就会有上进心了…。";
            }
        }

        if (select_chara_id == 3) {
            if (select_chara_level == 1) {
                MSStatusName.text = "胎儿";
                MSStatusDescription.text = "预产期还没到，\n就糊里糊涂地溜了出来。\n对不起哦～长得那么瘦小。";
            }
            if (select_chara_level == 2) {
                MSStatusName.text = "婴儿";
                MSStatusDescription.text = "不是毛毛虫哦。\n期待成长的结果吧。\n一定会越长越可爱的…。";
            }
            if (select_chara_level == 3) {
                MSStatusName.text = "保育园儿童";
                MSStatusDescription.text = "因为父母的原因进了保育园。\n呜呜，在这里能交到很多很多朋友吗。";
            }
            if (select_chara_level == 4) {
                MSStatusName.text = "小学生";
                MSStatusDescription.text = "诶，突然机器色彩增强了！\n我，能飞了哦～。";
            }
            if (select_chara_level == 5) {
                MSStatusName.text = "中学生";
                MSStatusDescription.text = "我能在天上飞了耶。\n这证明我已经长大了？？？\n请告诉我！伟人 。";
            }
            if (select_chara_level == 6) {
                MSStatusName.text = "高中生";
                MSStatusDescription.text = "哐当，哐当，嘎嘎嘎嘎嘎…。\n一不留神，\n就会从嘴里喷出火来呦。";
            }
            if (select_chara_level == 7) {
                MSStatusName.text = "社会人一年生";
                MSStatusDescription.text = "不错啊。\n就是像裸体一样有点难为情。\n穿的东西，需要吗…。";
            }
            if (select_chara_level == 8) {
                MSStatusName.text = "结婚适龄期";
                MSStatusDescription.text = "结・结・结…婚、婚、婚\n结・结・结…婚、婚、婚\n结・结・结…婚、婚、婚";
            }
        }

        if (select_chara_id == 4) {
            if (select_chara_level == 1) {
                MSStatusName.text = "胎儿";
                MSStatusDescription.text = "预产期还没到，\n就糊里糊涂地溜了出来。\n对不起哦～长得那么瘦小。";
            }
            if (select_chara_level == 2) {
                MSStatusName.text = "婴儿";
                MSStatusDescription.text = "不是毛毛虫哦。\n期待成长的结果吧。\n一定会越长越可爱的…。";
            }
            if (select_chara_level == 3) {
                MSStatusName.text = "保育园儿童";
                MSStatusDescription.text = "因为父母的原因进了保育园。\n呜呜，在这里能交到很多很多朋友吗。";
            }
            if (select_chara_level == 4) {
                MSStatusName.text = "小学生";
                MSStatusDescription.text = "常在附近公园里扎堆的那些\n大哥哥们，真帅气啊。\n啊啊，\n应该说叫危险。";
            }
            if (select_chara_level == 5) {
                MSStatusName.text = "中学生";
                MSStatusDescription.text = "不知道大家在不在常去的公园…。\n今天肯定、必须学到新的拿手活。";
            }
            if (select_chara_level == 6) {
                MSStatusName.text = "高中生";
                MSStatusDescription.text = "凭我这样超级无敌的本事\n一定能夺得天下！\n我，真的很厉害。\nYo! check it out";
            }
            if (select_chara_level == 7) {
                MSStatusName.text = "社会人一年生";
                MSStatusDescription.text = "坏家伙大体都是朋友！\n一起开爱车压马路，\n当然是最强的。";
            }
            if (select_chara_level == 8) {
                MSStatusName.text = "结婚适龄期";
                MSStatusDescription.text = "像我这样的，能结得了婚吗。\n嗯，\n还是先改变一下外观吧。";
            }
        }

        // The selection changes only when the prefab loaded, so prev and next step from the last
        // level actually shown.
        if (status_chara_obj != null) {
            status_chara_id = select_chara_id;
            status_chara_level = select_chara_level;

            Vector2 vScoPos;
            vScoPos.x = 0f;
            vScoPos.y = 2.68f;
            status_chara_obj.transform.position = vScoPos;
            status_chara_obj.renderer.sortingLayerName = "Ui_button2";
            status_chara_obj.renderer.sortingOrder = 5;
        }
    }

    /// <summary>
    /// Opening form: shows dog 1 at level 1 and turns on both labels, which the level overload
    /// leaves as they are.
    /// </summary>
    public void setStatusBlockCharaObj()
    {
        status_chara_obj = (GameObject)Instantiate(Resources.Load("Prefabs/Dogs/MyDogs/1/1"));
        if (status_chara_obj != null) {
            MSStatusDescription.enabled = true;
            MSStatusName.enabled = true;

            int setCalcSize = this.changeFontSize(23);
            MSStatusName.fontSize = setCalcSize;

            setCalcSize = this.changeFontSize(20);
            MSStatusDescription.fontSize = setCalcSize;

            MSStatusName.text = "胎儿";
            MSStatusDescription.text = "预产期还没到，\n就糊里糊涂地溜了出来。\n对不起哦～长得那么瘦小。";

            status_chara_id = 1;
            status_chara_level = 1;

            Vector2 vScoPos;

            vScoPos.x = 0f;
            vScoPos.y = 2.68f;
            status_chara_obj.transform.position = vScoPos;
            status_chara_obj.renderer.sortingLayerName = "Ui_button2";
            status_chara_obj.renderer.sortingOrder = 5;
        }
    }

    void sendSocialProc(int social_kind)
    {
    }

    /// <summary>
    /// Runs after the level-up share: starts 15 seconds of fever, closes the level-up popup, gives
    /// taps back to the main table and empties the gauge.
    /// </summary>
    public void OnSendSocialFinish()
    {
        Debug.Log("FEVER!!!!!!!!!");
        FeverTimeStart();
        IsFever = true;

        Animator MSSocalPopupAnimator = MSSocalPopup.GetComponent<Animator>();
        MSSocalPopupAnimator.SetBool("IS_LEVELUP" , false);

        MSIsBtClick = true;
        MSExpGaugeReset();
        Animator MSExpGaugeAnimator = MSExpGauge.GetComponent<Animator>();
        MSExpGaugeAnimator.SetBool("IS_LEVELUP0" , true);
    }

    string imagePath {
        get {
            return "Assets/Resources/img/SocailImage/1_1.png";
        }
    }

    /// <summary>
    /// Shows a bubble up and to the left of the dog (offset -1.7, +2.2): kind 1 loads Born_pop and
    /// also schedules an interstitial ad one second later, kind 2 loads Nigeta_pop.
    /// </summary>
    public void setFukidashi(int kind)
    {
        // While a bubble is up, further calls only move it to follow the dog; popup_time is not
        // restarted, so it still disappears 3 seconds after it first showed.
        if (is_popup) {
            Vector2 fkdsPos;
            fkdsPos.x = MSMtCharPos.x + -1.7f;
            fkdsPos.y = MSMtCharPos.y + 2.2f;
            alert_obj.transform.position = fkdsPos;
        } else {
            popup_time = popup_time_def;
            is_popup = true;

            if (kind == 1) {
                alert_obj = (GameObject)Instantiate(Resources.Load("Prefabs/GUI/Born_pop"));

                if (alert_obj != null) {
                    Vector2 fkdsPos;
                    fkdsPos.x = MSMtCharPos.x + -1.7f;
                    fkdsPos.y = MSMtCharPos.y + 2.2f;
                    alert_obj.transform.position = fkdsPos;
                    alert_obj.renderer.sortingLayerName = "Ui_button2";
                    alert_obj.renderer.sortingOrder = 5;
                }

                StartCoroutine(ViewDomobInterstitial(1.0f));
            } else if (kind == 2) {
                alert_obj = (GameObject)Instantiate(Resources.Load("Prefabs/GUI/Nigeta_pop"));

                if (alert_obj != null) {
                    Vector2 fkdsPos;
                    fkdsPos.x = MSMtCharPos.x + -1.7f;
                    fkdsPos.y = MSMtCharPos.y + 2.2f;
                    alert_obj.transform.position = fkdsPos;
                    alert_obj.renderer.sortingLayerName = "Ui_button2";
                    alert_obj.renderer.sortingOrder = 5;
                }
            }
        }
    }

    /// <summary>
    /// Counts the bubble down and destroys it when time runs out, which lets the next setFukidashi
    /// create a new one.
    /// </summary>
    void CheckPopupTimer()
    {
        if (!is_popup) {
            return;
        }

        popup_time -= Time.deltaTime;
        if (popup_time <= 0f) {
            is_popup = false;
            Destroy(alert_obj);
        }

    }

    //tutorialの起動
    public void setTutorialPopup(int popup_kind)
    {
        // Does nothing while a tutorial popup exists; kind 1 or 2 picks the prefab, and the dark
        // overlay is added in both cases.
        if (MSTutorialPopup == null) {
            Debug.Log("Proc01");
            if (popup_kind == 1) {
                Debug.Log("Proc02");
                MSTutorialPopup = (GameObject)Instantiate(Resources.Load("Prefabs/GUI/Popup/tuto_popup1"));
                if (MSTutorialPopup != null) {
                    Debug.Log("Proc03");
                    MSTutorialPopup.transform.position = new Vector2(0, 0);
                }
            }

            if (popup_kind == 2) {
                Debug.Log("Proc04");
                MSTutorialPopup = (GameObject)Instantiate(Resources.Load("Prefabs/GUI/Popup/tuto_popup2"));
                if (MSTutorialPopup != null) {
                    Debug.Log("Proc05");
                    MSTutorialPopup.transform.position = new Vector2(0, 0);
                }
            }

            MSTutorialPopupOverLayer = (GameObject)Instantiate(Resources.Load("Prefabs/GUI/Popup/BlackAlphaLayer"));
            if (MSTutorialPopupOverLayer != null) {
                Debug.Log("Proc06");
                MSTutorialPopupOverLayer.transform.position = new Vector2(0, 0);
            }
        }
    }

    public void ShareWechat()
    {
        Debug.LogError("ShareWechat");
        // The native share is skipped when running in the editor.
        if (Application.isEditor) {
            return;
        }
        WechatManager.ShareText();
    }

    /// <summary>
    /// Coroutine: waits waitTime seconds of scaled time, then asks the ad controller's single
    /// instance for an interstitial.
    /// </summary>
    public IEnumerator ViewDomobInterstitial(float waitTime)
    {
        yield return new WaitForSeconds(waitTime);

        DomobController.instance.ShowInterstitialAd();
    }

    // kaiseki
    void OnDestroy(){
        // Rounds the seconds since Awake and logs them as a timing under Play, provided analytics
        // was obtained.
        long showTime = (long)Math.Round(Time.time - startTime);

        if (googleAnalytic != null) {
            googleAnalytic.LogTiming("Stay", showTime, "Play", "Play");
        }
    }

}
