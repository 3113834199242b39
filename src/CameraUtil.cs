/*
 * On Awake it makes the camera orthographic, picks its size from the screen's height-to-width
 * ratio and letterboxes the viewport to a 1136:640 shape. It then destroys itself, so this runs
 * once.
 */
using UnityEngine;

public class CameraUtil : MonoBehaviour {

	// Use this for initialization
	void Awake ()
	{
		Camera MainCamera = gameObject.GetComponent<Camera>();

		float canvas_ratio = (1136f/640f);
		float screen_ratio = (float)Screen.height / (float)Screen.width;

		float new_ratio = 0f;

		float orthographic_size = 8.7f;

		// Bands are tested from the top: at least 1.77 gives 10.3, then 9.9, 9.6 and 9.3 down to
		// 1.6; below 1.6 the size stays 8.7. For example, 1920x1080 gives 1.778, so the size is
		// 10.3.
		if(screen_ratio >= 1.77)
		{
			orthographic_size = 10.3f; 
		}
		else if((screen_ratio < 1.78) && (screen_ratio >= 1.71))
		{
			orthographic_size = 9.9f; 
		}
		else if((screen_ratio < 1.71) && (screen_ratio >= 1.67))
		{
			orthographic_size = 9.6f; 
		}
		else if((screen_ratio < 1.67) && (screen_ratio >= 1.6))
		{
			orthographic_size = 9.3f; 
		}
		
		// On a 2340x1080 screen the ratio is 2.167, so new_ratio is 1.775/2.167 = 0.819 and the
		// rect starts at y 0.090, leaving equal bars above and below.
		new_ratio = canvas_ratio / screen_ratio;

		// camera is this object's Camera component, the same one as MainCamera.
		camera.orthographic = true;
		
		MainCamera.orthographicSize = orthographic_size ;
		MainCamera.rect = new Rect(0f , (1 - new_ratio) * 0.5f , 1f , new_ratio);
		
		Destroy(this);
	}

	void Start ()
	{
	}

	// Update is called once per frame
	void Update ()
	{
	}
}
