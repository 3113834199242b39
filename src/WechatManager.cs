/*
 * Keeps one tagged manager alive, registers a logging callback with the WeChat singleton and
 * initializes it. ShareText posts a fixed message, ending in the app-list page link, to the
 * timeline.
 */
using UnityEngine;

public class WechatManager : MonoBehaviour {
	void Awake()
	{	
		// The count includes this object, so any extra copy destroys itself.
		if (GameObject.FindGameObjectsWithTag("Wechat").Length > 1)
		{
			Destroy(this.gameObject);
		}
	}
	// Use this for initialization
	void Start () {
		WeChat.Instance.OnCallback += OnCallback;
		WeChat.Instance.Init ();
		Debug.LogError ("Init Wechat");
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	private void OnCallback(WeChat.ReturnCode code, string msg)
	{
		switch (code) 
		{
		case WeChat.ReturnCode.SUCCESS:
			Debug.Log ("Success " + msg);
			break;

		default:
			Debug.LogError ("Error : " + code + ", error msg : " + msg);
			break;
		}
	}

	public static void ShareText(){
		WeChat.Instance.ShareTextContent("在聚拢过来的狗群中，期待邂逅着自己可爱的另一半。结婚、生孩子、小狗的生活，比想象要忙！ http://apps.example/applist/android.html",true);   
	}
}
