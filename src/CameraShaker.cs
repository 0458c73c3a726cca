using UnityEngine;
using System.Collections;

/// <summary>
/// Sits on the main camera. Shake jolts the camera's local position by small random offsets for a
/// fraction of a second, then puts it back where it was.
/// </summary>
public class CameraShaker : MonoBehaviour {

	bool isShaking;

	public void Shake()
	{
		// A second hit during a shake does not restart it, so the resting position is kept.
		if (!isShaking)
			StartCoroutine (shakeCamera ());
	}

	IEnumerator shakeCamera()
	{
		isShaking = true;
		Vector3 originalPosition = transform.localPosition;
		// 15 jolts of up to 0.2 units, 0.02 seconds apart: 0.3 seconds in all.
		for (int i = 0; i < 15; i++) {
			transform.localPosition = originalPosition + new Vector3 (Random.Range (-20, 21) / 100f, Random.Range (-20, 21) / 100f, 0f);
			yield return new WaitForSeconds (0.02f);
		}
		transform.localPosition = originalPosition;
		isShaking = false;
	}
}
