/*
 * Letterboxes or pillarboxes the camera to a centred 9:16 portrait area (width/height 0.5625).
 */
using UnityEngine;

public class FixedRatio : MonoBehaviour {

	// Use this for initialization
	void Start () {
		float target = 0.5625f; // 16:9
		float currentRatio = (float)Screen.width/Screen.height;
		float ratio = currentRatio / target;
		Camera camera = GetComponent<tk2dCamera>().camera;
		// E.g. 720x1440 gives ratio 0.889, so height 0.889 at y 0.056; 1200x1600 gives width 0.75
		// at x 0.125.
		if(ratio < 1)
		{
			Rect r = camera.rect;
			r.width = 1f;
			r.height = ratio;
			r.x = 0f;
			r.y = (1 - ratio) / 2;
			camera.rect = r;
		}
		else 
		{
			float inverseRatio = 1 / ratio;
			
			Rect r = camera.rect;
			r.width = inverseRatio;
			r.height = 1f;
			r.x = (1 - inverseRatio) / 2;
			r.y = 0f;
			camera.rect = r;
		}
	}
}
