/*
 * Letterboxes or pillarboxes the attached camera's viewport to the configured aspect ratio once at
 * start, then applies the touch-to-mouse and screen-sleep settings.
 */
using UnityEngine;

public class CameraAspectHandler : MonoBehaviour {

	public bool touchToMouse = true;
	public bool allowSleep = true;
	public float ratio = 16f/9f;

	// Use this for initialization
	void Start () {
		float targetaspect = ratio;
		float windowaspect = (float)Screen.width / (float)Screen.height;
		float scaleheight = windowaspect / targetaspect;
		Camera camera = GetComponent<Camera>();
		Rect rect = camera.rect;
		
		// A window narrower than the ratio gets bars top and bottom. For example, 4:3 against 16:9
		// gives 1.333 / 1.778 = 0.75, so the height is 0.75 and y is 0.125. A wider window gets
		// side bars instead: 21:9 gives 1.3125, so the width is about 0.762.
		if (scaleheight < 1.0f) {  
			rect.width =  1.0f;
			rect.height = scaleheight;
			rect.x = 0;
			rect.y = (1.0f - scaleheight) / 2.0f;		
		} else {
			float scalewidth = 1.0f / scaleheight;
			rect.width = scalewidth; 
			rect.height = 1.0f;
			rect.x = (1.0f - scalewidth) / 2.0f;
			rect.y = 0;
		}
		camera.rect = rect;

		if (Input.simulateMouseWithTouches != touchToMouse) {
			Input.simulateMouseWithTouches = touchToMouse;
		}

		// allowSleep false sets NeverSleep, so the screen is kept awake.
		Screen.sleepTimeout = allowSleep ? SleepTimeout.SystemSetting : SleepTimeout.NeverSleep;
	}
}
