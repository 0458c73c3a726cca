/*
 * Turns a collider into a tappable button: a press shrinks it, and a release restores it and runs
 * an action picked by the object's tag. Most actions play the click clip when the isSoundOn
 * preference is 1 (the default when unset). They then call a method by name through Invoke after a
 * short delay, usually forwarding to UIManagerScript.instance.
 */
using UnityEngine;

public class ButtonScript : MonoBehaviour {

	public AudioClip OnbuttonPress;				// Access to reference button press sound.

	bool leftApp;
	Vector3 originalScale;
	/// <summary>
	/// False until setOriginalScale runs, so until then presses neither shrink nor restore the
	/// button, though a release still fires ButtonClicked.
	/// </summary>
	bool isClickedAllowed;

	// Use this for initialization
	void Start () {
	}

	void OnEnable()
	{
		originalScale = transform.localScale;
	}

	void setButtons()
	{

	}

	/// <summary>
	/// Unity calls this every frame while the pointer is over the collider, so a press or release
	/// registers only over this button; a release elsewhere fires nothing.
	/// </summary>
	void OnMouseOver()
	{

		if (Input.GetMouseButtonDown (0)) 
		{
			if(isClickedAllowed)
			{
				Vector3 newScale = originalScale;
				// Shrinks by a fixed 0.05 per axis, not a ratio: a scale of (1, 1, 1) becomes
				// (0.95, 0.95, 1).
				newScale.x = newScale.x - 0.05f;	
				newScale.y = newScale.y - 0.05f;
				transform.localScale = newScale;
			}
		}
		else if(Input.GetMouseButtonUp(0))
		{
			if(isClickedAllowed)
			{
				restoreOriginalScale();
			}
			ButtonClicked();
		}
	}

	void OnMouseExit()
	{
		restoreOriginalScale ();
	}

	void restoreOriginalScale()
	{
		transform.localScale = originalScale;

	}

	void ButtonClicked()
	{
		// This check stands apart from the else-if chain below, but an object has one tag, so at
		// most one branch runs.
		if (gameObject.transform.CompareTag ("MainMenu")) {
			
			if(PlayerPrefs.GetInt ("isSoundOn",1) == 1 )
			{
				audio.PlayOneShot(OnbuttonPress);
			}

			// Invoke finds the method by its string name, so renaming an invoked method silently
			// drops the action; the 1-second delay lets the click clip start before the scene is
			// replaced.
			Invoke("menuscene",1f);
		}
		if (gameObject.transform.CompareTag ("Play") || gameObject.transform.CompareTag ("Replay")) {
			
			if(PlayerPrefs.GetInt ("isSoundOn",1) == 1 )
			{
				audio.PlayOneShot(OnbuttonPress);
			}
			Invoke("loadlevel",1f);
		} else if (gameObject.transform.CompareTag ("Instruction")) {
			UIManagerScript.instance.showInstructionPanel();

		}
		else if (gameObject.transform.CompareTag ("HideInstruction")) {
			UIManagerScript.instance.hideInstructionPanel();
		}
		else if (gameObject.transform.CompareTag ("SoundOn") || gameObject.transform.CompareTag ("SoundOff")) {
			if(PlayerPrefs.GetInt ("isSoundOn",1) == 1 )
			{
				audio.PlayOneShot(OnbuttonPress);
			}
			Invoke("ToggleSound",0.25f);
		}
		else if (gameObject.transform.CompareTag ("InstructionOff") || gameObject.transform.CompareTag ("InstructionOn")) {
			
			if(PlayerPrefs.GetInt ("isSoundOn",1) == 1 )
			{
				audio.PlayOneShot(OnbuttonPress);
			}
			Invoke ("ToggleInstruction",0.25f);
		}
		else if (gameObject.transform.CompareTag ("StartGameI")) {
			// Starts play from the instruction screen with no click sound: it hides instructions,
			// resets hurdles, hides score labels and resets player labels, in that order.
			Camera.main.GetComponent<TouchManager_Script>().hideAllInstructions();
			HurdleManager_Script.instance.reInitializeHurdles();
			UIManagerScript.instance.initializeLabelGamePlay();
			Player_Script.instance.initializeLabels();
		}

		else if (gameObject.transform.CompareTag ("Leaderboard")) {
			if(PlayerPrefs.GetInt ("isSoundOn",1) == 1 )
			{
				audio.PlayOneShot(OnbuttonPress);
			}
			Debug.Log("LeaderBoard update");
			Invoke ("LeaderBoard",0.25f);
		}
		else if (gameObject.transform.CompareTag ("FacebookShare")) {
			if(PlayerPrefs.GetInt ("isSoundOn",1) == 1 )
			{
				audio.PlayOneShot(OnbuttonPress);
			}
			Invoke ("FacebookShare",0.25f);
		}
		else if (gameObject.transform.CompareTag ("RateUs")) {
			if(PlayerPrefs.GetInt ("isSoundOn",1) == 1 )
			{
				audio.PlayOneShot(OnbuttonPress);
			}
			Invoke ("RateUs",0.25f);
		} else if (gameObject.transform.CompareTag ("PlayCenterButton")) {
			if(PlayerPrefs.GetInt ("isSoundOn",1) == 1 )
			{
				audio.PlayOneShot(OnbuttonPress);
			}
			Invoke ("PlayCenterButton",0.25f);	
		}
		else if (gameObject.transform.CompareTag ("AchievementButton")) {
			if(PlayerPrefs.GetInt ("isSoundOn",1) == 1 )
			{
				audio.PlayOneShot(OnbuttonPress);
			}
			Invoke ("AchievementButton",0.25f);
		}
		else if (gameObject.transform.CompareTag ("Back")) {
			if(PlayerPrefs.GetInt ("isSoundOn",1) == 1 )
			{
				audio.PlayOneShot(OnbuttonPress);
			}
			// Loads scene 0 at once, with no Invoke delay.
			Application.LoadLevel(0);
		}
	}

	public void setOriginalScale(Vector3 value)
	{
		isClickedAllowed = true;
		originalScale = value;
	}

	void loadlevel()
	{
		Application.LoadLevel (1);
	}

	void menuscene()
	{
		Application.LoadLevel (0);
	}

	void ToggleInstruction()
	{
		UIManagerScript.instance.toggleInstruction();
	}

	void ToggleSound()
	{
		UIManagerScript.instance.toggleSound();
	}

	void LeaderBoard()
	{
		Debug.Log("LeaderBoard func");
		UIManagerScript.instance.showLeaderBoard();
	}

	void FacebookShare()
	{
		UIManagerScript.instance.facebookShare();
	}

	void RateUs()
	{
		UIManagerScript.instance.rateUs();
	}
	
	void PlayCenterButton()
	{
		UIManagerScript.instance.playCenterButton();
	}

	void AchievementButton()
	{
		UIManagerScript.instance.showAchievements();
	}
}
