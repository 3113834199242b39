using UnityEngine;

/**
 * @class LocalPushNotification
 * @brief Create notification counting to final notify time.
 */
public class LocalPushNotification : MonoBehaviour
{
    private const string PRODUCT_NAME = "另类萌狗育成 免费手机宠物育成游戏";
    
    /** Text for implemetation when reaching the deadline */
    private const string PUSH_TEXT_1 = "太多人啦。挤死啦～！";
    private const string PUSH_TEXT_2 = "来了一只大的！好可怕！";
    private const string PUSH_TEXT_3 = "大家集合过来了哟～";
    private const string PUSH_TEXT_4 = "呜呜呜。撑死了";
    public static int enemysCount = 0;
    /** Maximum amount of notification reception */
    private const int MAX_NOTIFICATION_REQUEST_CODE = 4;
    private AndroidJavaObject nativeObj;
    public const int MAX_ENEMY = 15;
    private void Start () {
    }

    void Update () {
        
	}

    /// <summary>
    /// Start or remove notifications.
    /// When the application is paused, a notification is scheduled.
    /// When it resumes, all notifications are removed.
    /// </summary>
    /// <param name="pauseStatus">Pause status.</param>
    void OnApplicationPause(bool pauseStatus) {
        // Schedules an alarm on pause and clears alarms on resume, so notifications only arrive
        // while the game is in the background.
        if(pauseStatus)
        {
            CreateNotificationFull();
        }
        else
        {
            RemoveAllLocalNotification();
            Debug.LogError("OnApplicationPause:Create Enemy");
        }
    }

    /// <summary>
    /// Remove all local notifications.
    /// </summary>
    public void RemoveAllLocalNotification()
    {
        if (nativeObj == null)
        {
            // The Java object is created only on first use and is then reused by both the
            // scheduling and removal calls.
            nativeObj = new AndroidJavaObject("com.galtato.localpush.AlarmReceiver");
        }

		Debug.LogError("Android:RemoveAllLocalNotification");
        // Removes the alarms for request codes 1 up to, but not including,
        // MAX_NOTIFICATION_REQUEST_CODE.
        for (int i = 1; i < MAX_NOTIFICATION_REQUEST_CODE; ++i)
        {
            nativeObj.CallStatic("RemoveAlarm", i);
        }
    }

    public void RandomPush()
    {

    }

    public void CreateNotificationFull()
    {
        Debug.LogError("CreateNotificationFull");
        // The upper bound of the integer Range is exclusive, so the index is 0 to 3 and each text
        // is equally likely.
        int index = UnityEngine.Random.Range(0, 4);
        string content = string.Empty;
        if (index == 0)
        {
            content = PUSH_TEXT_1;
        }
        else if (index == 1)
        {
            content = PUSH_TEXT_2;
        }
        else if (index == 2)
        {
            content = PUSH_TEXT_3;
        }
        else
        {
            content = PUSH_TEXT_4;
        }
        // Each missing enemy adds one minute of delay. With 10 enemies, the delay is 5 minutes, or
        // 300 seconds.
        int diff = MAX_ENEMY - enemysCount;
        int sec = diff * 60;
        if (nativeObj == null)
        {
            nativeObj = new AndroidJavaObject("com.galtato.localpush.AlarmReceiver");
        }
        Debug.LogError("RandomPush");
        nativeObj.CallStatic("startAlarm", PRODUCT_NAME, PRODUCT_NAME, content, sec , (int)PUSH_REQUEST_CODE.FULL);
    }
}
