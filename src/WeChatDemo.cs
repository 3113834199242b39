/*
 * Test screen for the WeChat wrapper. OnGUI draws a column of buttons, and each button calls one
 * wrapper method with sample content and the current timeline-or-contact choice. OnCallback shows
 * every result in the label at the top. Positions are given on a 480 by 320 reference canvas and
 * scaled to the real screen.
 */
using UnityEngine;

public class WeChatDemo : MonoBehaviour {
    #region Ref Member

    /// <summary>
    /// This texture is the thumbnail and image for every texture-based share, so it must be
    /// assigned before those buttons are pressed.
    /// </summary>
    public Texture2D m_texToSave;

	#endregion Ref Member

	#region Primitive Member

	/// <summary>
	/// Reference canvas size that GetWidthByRatio and GetHeightByRatio scale from.
	/// </summary>
	private float m_overrideWidth  = 480;
    private float m_overrideHeight = 320;

    private string m_labelOutput = "This is message output.";
    private bool m_shareToTimeline = true;
	#endregion Primitive Member

	#region Unity Function

	void Start()
	{
		// Registers for results. If the scene has no WeChat component, Instance is null and this
		// throws.
		WeChat.Instance.OnCallback += this.OnCallback;
	}

    void OnGUI()
    {
        GUI.Label(new Rect(GetWidthByRatio(10), GetHeightByRatio(10), GetWidthByRatio(460), GetHeightByRatio(20)), m_labelOutput);

        // The buttons form an else-if chain, so in the event pass where one returns true, the
        // buttons below it are not drawn. Each button sits 20 units below the last, starting at y
        // 30.
        if (GUI.Button(new Rect(GetWidthByRatio(10), GetHeightByRatio(30), GetWidthByRatio(460), GetHeightByRatio(20)), "WeChat Init"))
		{
			WeChat.Instance.Init ();
            // Init returns nothing, so this text is set whatever the plugin does.
            m_labelOutput = "WeChat Init Success";
		}
		else if (GUI.Button(new Rect(GetWidthByRatio(10), GetHeightByRatio(50), GetWidthByRatio(460), GetHeightByRatio(20)), "Open WeChat"))
		{
			if (WeChat.Instance.OpenWXApp())
            {
                m_labelOutput = "WeChat Open Success";
            }
			else
            {
                m_labelOutput = "WeChat Open Failed";
            }
		}
        else if (GUI.Button(new Rect(GetWidthByRatio(10), GetHeightByRatio(70), GetWidthByRatio(460), GetHeightByRatio(20)), "WeChat Share News Normal"))
        {
			WeChat.Instance.ShareNewsContent("Title", "Description", m_texToSave, "http://www.engadget.com/2013/06/22/acer-aspire-p3-review/", m_shareToTimeline);
        }
        else if (GUI.Button(new Rect(GetWidthByRatio(10), GetHeightByRatio(90), GetWidthByRatio(460), GetHeightByRatio(20)), "WeChat Share News WWW"))
        {
			// This overload downloads the image first, so the share starts only after that request
			// completes.
			WeChat.Instance.ShareNewsContent("Title", "Description", "http://www.freshboxcatering.com/index/wp-content/uploads/2011/03/twittericon-100x100.png", "http://www.engadget.com/2013/06/22/acer-aspire-p3-review/", m_shareToTimeline);
        }
        else if (GUI.Button(new Rect(GetWidthByRatio(10), GetHeightByRatio(110), GetWidthByRatio(460), GetHeightByRatio(20)), "WeChat Share Text"))
        {
			WeChat.Instance.ShareTextContent("This is share text", m_shareToTimeline);
        }
        else if (GUI.Button(new Rect(GetWidthByRatio(10), GetHeightByRatio(130), GetWidthByRatio(460), GetHeightByRatio(20)), "WeChat Share Image"))
        {
			WeChat.Instance.ShareImageContent(m_texToSave, m_texToSave, m_shareToTimeline);
        }
        else if (GUI.Button(new Rect(GetWidthByRatio(10), GetHeightByRatio(150), GetWidthByRatio(460), GetHeightByRatio(20)), "WeChat Share Music"))
        {
			WeChat.Instance.ShareMusicContent("A Voice for You!", "WeChat Voice", m_texToSave, "http://voice.wechat.com/kitty.mp3", "http://voice.wechat.com/kitty.mp3", m_shareToTimeline);
        }
        else if (GUI.Button(new Rect(GetWidthByRatio(10), GetHeightByRatio(170), GetWidthByRatio(460), GetHeightByRatio(20)), "WeChat Share Video"))
        {
			WeChat.Instance.ShareVideoContent("Steve Jobs", "Stay hungry, stay foolish.", m_texToSave, "http://www.youtube.com/watch?v=UF8uR6Z6KLc", m_shareToTimeline);
        }
        else if (GUI.Button(new Rect(GetWidthByRatio(10), GetHeightByRatio(190), GetWidthByRatio(460), GetHeightByRatio(20)), "WeChat Supported?"))
        {
			// A failed check first fires OnCallback with ERROR_UNSUPPORT, which overwrites the
			// label. The else branch then replaces it with the upgrade message.
			if (WeChat.Instance.IsWXAppInstalledAndSupported())
            {
                m_labelOutput = "Yes, it is supported";    
            }
            else
            {
                m_labelOutput = "No, please upgrade wechat app and try again.";
            }
        }
        else if (GUI.Button(new Rect(GetWidthByRatio(10), GetHeightByRatio(210), GetWidthByRatio(460), GetHeightByRatio(20)), "WeChat AppStore"))
        {
			WeChat.Instance.OpenWXAppOnAppStore();
        }
        else if (GUI.Button(new Rect(GetWidthByRatio(10), GetHeightByRatio(230), GetWidthByRatio(460), GetHeightByRatio(20)), "WeChat Share Timeline/Contact Switch"))
        {
            m_shareToTimeline = !m_shareToTimeline;
            m_labelOutput = m_shareToTimeline ? "Share Timeline Now!!" : "Share Contact Now!!";
        }
    }

	#endregion Unity Function

	#region Private Call Function

	private float GetWidthByRatio(float ratio)
	{
		// Example: a 1080-pixel-wide screen gives 1080 / 480 * 10 = 22.5 pixels for a ratio of 10.
		return Screen.width / m_overrideWidth * ratio;
	}

	private float GetHeightByRatio(float ratio)
	{
		return Screen.height / m_overrideHeight * ratio;
	}

	#endregion Private Call Function

	#region Wrap Callback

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

		// This runs after the switch for every code, so the label always shows the latest result.
		m_labelOutput = "Callback return code : " + code + ", return msg : " + msg;
	}

	#endregion Wrap Callback
}
