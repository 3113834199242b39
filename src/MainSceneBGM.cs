using UnityEngine;

/// <summary>
/// メインシーンBGM用スクリプト
/// </summary>
public class MainSceneBGM : MonoBehaviour {

    // Use this for initialization
    void Start () {
    }

    // Update is called once per frame
    void Update () {

    }
    
    /// <summary>BGM停止</summary>
    public void stopMusic()
    {
        // Requires an AudioSource on this same GameObject.
        AudioSource audio = gameObject.GetComponent<AudioSource>();
        audio.Stop();
    }

    /// <summary>BGM開始</summary>
    public void startMusic()
    {
        AudioSource audio = gameObject.GetComponent<AudioSource>();
        // PlayOneShot plays the AudioSource's assigned clip once, without replacing the clip.
        audio.PlayOneShot(audio.clip);
    }
}
