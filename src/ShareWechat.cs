using UnityEngine;


public class ShareWechat : MonoBehaviour {

	// Use this for initialization
	void Start () 
    {
	}
	
	// Update is called once per frame
	void Update () 
    {	
	}

	void OnMouseDown()
	{
		// Shrinks the button to 1.4 while it is pressed, and release restores 1.6.
		transform.localScale = new Vector2 (1.4f, 1.4f);
	}

	void OnMouseUp()
	{
        //Operations that require releasing the mouse
        transform.localScale = new Vector2 (1.6f, 1.6f);

        // The share call is skipped when running in the editor.
        if (Application.isEditor)
        {
            return;
        }
        //调用微信分享（这里需要先调用WechatManager类下的init方法）
        WechatManager.ShareText();
	}



}
