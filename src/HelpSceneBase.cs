/*
 * Records the help screen with the analytics tracker when the scene starts and, on destroy,
 * reports the whole seconds spent here as a timing event. Each left click is tested against 2D
 * colliders under the pointer. When it hits one of three named buttons, the button's animator flag
 * is set. Start stores the tracker and start time that OnDestroy reads; if Start never ran, the
 * tracker is null and no timing is sent.
 */
using UnityEngine;

/// <summary>
/// ヘルプシーン用スクリプト
/// </summary>
public class HelpSceneBase : MonoBehaviour {
    /// <summary>戻るボタン</summary>
    public GameObject HSBackBt;
    /// <summary>Googleアナリティクス</summary>
    private GoogleAnalyticsV3 googleAnalytic;
    /// <summary>セッション時間</summary>
    private float startTime;

    /// <summary>
    /// 初期化
    /// </summary>
    void Awake() {
    }

    /// <summary>
    /// Use this for initialization
    /// </summary>
    void Start() {
        // Googleアナリティクスで画面を記録
        googleAnalytic = GoogleAnalyticsManager.instance.googleAnalytics;
        startTime = Time.time;
        googleAnalytic.LogScreen("Help");
    }

    void Update() {
        if (Input.GetMouseButtonDown(0)) {
            // Converts the pointer to world space so OverlapPoint can test it against 2D
            // colliders; only one collider is returned even if several overlap.
            Vector3 mousePos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            Collider2D col = Physics2D.OverlapPoint(mousePos);
            if (col) {
                GameObject target = col.transform.gameObject;
                // Buttons are matched by GameObject name; clicks on any other collider do nothing,
                // and the flag is never reset here.
                switch (target.name) {
                    case "Guid_back_button" :
                        Debug.Log("Guid_back_button");
                        Animator Guid_back_button = target.GetComponent<Animator>();
                        Guid_back_button.SetBool("ON_CLICK", true);
                            break;
                    case "Titile_play_button" :
                        Debug.Log("Titile_play_button");
                        Animator Titile_play_button = target.GetComponent<Animator>();
                        Titile_play_button.SetBool("ON_CLICK", true);
                            break;
                    case "Main_others_button" :
                        Debug.Log("Main_others_button");
                        Animator Main_others_button = target.GetComponent<Animator>();
                        Main_others_button.SetBool("ON_CLICK", true);
                        break;
                }
            }
        }
    }

    void OnDestroy() {
        // Rounds to whole seconds through a fixed-point string, e.g. 12.6 s becomes "13" and then
        // 13.
        long after = long.Parse((Time.time - startTime).ToString("F0"));
        // Googleアナリティクスでプレイ時間を記録
        if (googleAnalytic != null) {
            googleAnalytic.LogTiming("Stay", after, "Help", "Help");
        }
    }
}
