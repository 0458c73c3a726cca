using UnityEngine;
using System.Collections;
using GooglePlayGames;

/// <summary>
/// Moves the menu player upward in a loop. At start it signs in to Google Play Games when an
/// earlier sign-in was stored.
/// </summary>
public class MainMenuPlayerScript : MonoBehaviour {

	//To Access the Script.
	public static MainMenuPlayerScript instance;

	public GameObject wallparticle_blue;
	public GameObject wallParticle_pink;
	int i;
	Vector3 speedCount = new Vector3 (0, 0.25f, 0);
	Vector3 tempPosition;
	// Use this for initialization
	void Start () {

		instance = this;
		AndroidJavaClass jc = new AndroidJavaClass("com.lormera.JigsawValentine.MainActivity");
		// The sign-in callback stores the result either way, so the next check sees the latest
		// outcome.
		int isConnected = PlayerPrefs.GetInt("userConnected", 0);
		if(isConnected == 1)
		{
			PlayGamesPlatform.DebugLogEnabled = true;
			// Activate the Google Play Games platform
			PlayGamesPlatform.Activate ();
			
			// Authenticate and register a ProcessAuthentication callback
			// This will prompt the user for permission to access their Google Play Games account
			Social.localUser.Authenticate ((bool success) => {
				if(!success)
				{
					PlayerPrefs.SetInt("userConnected", 0);
					PlayerPrefs.Save();
				}
				else
				{
					PlayerPrefs.SetInt("userConnected", 1);
					PlayerPrefs.Save();
				}
			});
		}

	}
	
	void OnEnable()
	{
		StartCoroutine (waitForMainAnimationToComplete ());
	}
	
	IEnumerator waitForMainAnimationToComplete()
	{
		// Waits one second for the menu intro before moving.
		yield return new WaitForSeconds (1);
		startMoveAnimation ();
	}
	
	void startMoveAnimation()
	{
		wallparticle_blue.SetActive (true);
		wallParticle_pink.SetActive (true);
		StartCoroutine (moveObject ());
	}
	
	IEnumerator moveObject()
	{
		tempPosition = transform.position;
		tempPosition += speedCount;
		// Lerp at 0.5 covers half the step each tick, e.g. 0.125 units when speedCount.y is 0.25.
		transform.position = Vector3.Lerp (transform.position, tempPosition, 0.5f);
		yield return new WaitForSeconds (0.01f);
		// Each run starts the next one, so movement continues until the object is disabled or
		// destroyed.
		StartCoroutine (moveObject ());
	}

	public void increaseSpeed()
	{
		// Adds 0.1 while the speed is at most 0.6: 0.25, 0.35, 0.45, 0.55, then about 0.65 at
		// most.
		if(speedCount.y <= 0.6f)
			speedCount.y = speedCount.y + 0.1f;
	}
}
