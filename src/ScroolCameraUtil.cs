/*
 * Fits the camera once at startup and then removes this component.
 */
using UnityEngine;

public class ScroolCameraUtil : MonoBehaviour {

	// Use this for initialization
	void Awake () {
		Camera cam = gameObject.GetComponent<Camera>();
		
		float baseW = 320f;
		float baseH = 568f;
		
		var aspectStandard = baseH/baseW;
		var aspectDevice = (float)Screen.height / (float)Screen.width;
		
		float ortho;
		
		float orthoSize = 8.7f;

		// Chooses the orthographic size from the height-to-width ratio. A ratio of 1.77 or more
		// gives 10.3, the size steps down to 9.3 as the ratio falls to 1.6, and below 1.6 the
		// default 8.7 stays.
		if(aspectDevice >= 1.77){//100% 16:9
			orthoSize = 10.3f;
		}else if(aspectDevice < 1.78 && aspectDevice >= 1.71){//96% 5:3
			orthoSize = 9.9f;
		}else if(aspectDevice < 1.71 && aspectDevice >= 1.67){//94% 16:10
			orthoSize = 9.6f;
		}else if(aspectDevice < 1.67 && aspectDevice >= 1.6){//90% 3:2
			orthoSize = 9.3f;
		}
		
		// The viewport height is the 568/320 ratio divided by the device ratio, centred
		// vertically. A 1920x1080 screen gives 1.775/1.778, about 0.998.
		ortho = aspectStandard / aspectDevice;



		camera.orthographic = true;
		cam.orthographicSize = orthoSize;

		cam.rect = new Rect(0, (1f-ortho)*0.5f, 1f, ortho);//for iPhone

		Destroy(this);
	}
	
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
