/*
 * Drives the menu, game-over and instruction panels for both scenes: Start picks behaviour by
 * scene index, where 0 shows the main menu and 1 starts gameplay music and hides labels.
 * currentPanel records which panel the show and hide helpers act on. Sound, instruction and
 * high-score state live in PlayerPrefs keys, and changes are pushed to SoundManager.instance.
 * Other scripts call in through the static instance; the leaderboard and achievement methods sign
 * in to Google Play Games on demand and cache the result in userConnected.
 */
using UnityEngine;
using System.Collections;
using GooglePlayGames;

public class UIManagerScript : MonoBehaviour {


	public static UIManagerScript instance;

	public GameObject mainMenuPanel;
	public GameObject gameOverPanel;
	public GameObject instructionPanel;
	public GameObject soundOnSprite;
	public GameObject soundOffSprite;
	public GameObject instructionOnSprite;
	public GameObject instructionOffSprite;
	public GameObject playCenterPanel;
	public Animator instructionOnAnimator;
	public Animator instructionOffAnimator;
	public GameObject particle_BluePrefeb;
	public GameObject particle_PinkPrefeb;

	private GameObject pinkParticleObject;
	private GameObject blueParticleObject;

	Vector3 particlePosition = Vector3.zero;
	public GameObject player;
	public GameObject hurdleManager;
	public GameObject transectionObject;
	

	public tk2dTextMesh highScoreLabel;
	public tk2dTextMesh currentScoreLabel;
	private GameObject currentPanel;
	private Vector3 newPosition;
	public GameObject instructionPopUp;

	// Use this for initialization
	void Start () {
		// Spawns a transition object under the camera on every scene start, so it moves with the
		// view.
		GameObject tempObject = (GameObject)Instantiate (transectionObject);
		tempObject.transform.parent = Camera.main.transform;
		instance = this;
		if(Application.loadedLevel == 0)
		{
			// Runs from Start, so SoundManager.instance must already be set by SoundManager.Start.
			showMainMenuPanel ();
		}
		else if(Application.loadedLevel == 1)
		{
			SoundManager.instance.playGameMusic();
			initializeLabelGamePlay();
		}
	}

	void Update()
	{
		// In the game with instructions on, which is also the default, Back returns to the menu.
		// Otherwise it closes the instruction panel, leaves game over, or quits from the main
		// menu, in that order.
		if (Input.GetKeyDown (KeyCode.Escape)) {
			Debug.Log("escape pressed");
			if(Application.loadedLevel == 1 && PlayerPrefs.GetInt("isInstructionOn",1) == 1)
			{
				Application.LoadLevel(0);
			}
			else if(instructionPanel.activeSelf){
				hideInstructionPanel();
			}
			else if(gameOverPanel != null && gameOverPanel.activeSelf)
			{
				Application.LoadLevel(0);
			}
			else if(mainMenuPanel.activeSelf)
			{
				Debug.Log("quit");
				Application.Quit();
			}
			else{
				// Reached, for example, in the game scene with instructions off and no panel
				// active.
				Application.LoadLevel(0);
			} 
		}
	}

	public void showMainMenuPanel()
	{

		if (currentPanel) {
			hideCurrentPanel();
		}
		// Re-enables both animators, which toggleInstruction disables.
		instructionOnAnimator.enabled = true;
		instructionOffAnimator.enabled = true;
		currentPanel = mainMenuPanel;
		showCurrentPanel ();
		if(PlayerPrefs.GetInt("isSoundOn",1) == 1)
		{
			soundOnSprite.SetActive(true);
			soundOffSprite.SetActive(false);
			// Tells SoundManager the saved state, which starts the menu track or stops the audio.
			SoundManager.instance.toggleSound(true);
		}
		else
		{
			soundOnSprite.SetActive(false);
			soundOffSprite.SetActive(true);
			SoundManager.instance.toggleSound(false);
		}
		if(PlayerPrefs.GetInt("isInstructionOn",1) == 1)
		{
			instructionOnSprite.SetActive(true);
			instructionOffSprite.SetActive(false);
		}
		else
		{
			instructionOnSprite.SetActive(false);
			instructionOffSprite.SetActive(true);
		}
		initializeLabelMainMenu ();
	}

	public void showGameOverPanel()
	{
		SoundManager.instance.playMainMenuMusic ();
		hideCurrentPanel ();
		currentPanel = gameOverPanel;
		// Labels appear one second after the panel, via Invoke by method name.
		Invoke ("initializeLabelGameOver",1);
		Vector3 temp = Camera.main.transform.position;
		// Centres the panel on the camera's x and y but keeps its own depth.
		temp.z = gameOverPanel.transform.position.z;
		gameOverPanel.transform.position = temp;
		showCurrentPanel ();
	}

	void hideCurrentPanel()
	{
		if (currentPanel) {
			currentPanel.SetActive(false);		
		}	
	}

	void showCurrentPanel()
	{
		currentPanel.SetActive (true);
	}

	public void resetGameForReplay()
	{
		SoundManager.instance.playGameMusic ();
		initializeLabelGamePlay();
		mainMenuPanel.SetActive(false);
		gameOverPanel.SetActive(false);
		Player_Script.instance.initializeObject ();
		hurdleManager.GetComponent<HurdleManager_Script> ().reInitializeHurdles ();
		// Ends the last run's high-score particles.
		StopCoroutine("generateParticleRandomly");
		// The coroutine was stopped by name above, which works only because it is started with
		// that string; both particle objects are created together, so checking the pink one covers
		// both.
		if (pinkParticleObject) {
			Destroy(pinkParticleObject);
			Destroy(blueParticleObject);
		}

	}

	void initializeLabelMainMenu()
	{
		highScoreLabel.gameObject.SetActive (true);
		highScoreLabel.text = PlayerPrefs.GetInt ("HighScore", 0).ToString ();
	}
	public void initializeLabelGamePlay(){
		// Hides both score labels during play; initializeLabelGameOver shows them again.
		currentScoreLabel.gameObject.SetActive(false);
		highScoreLabel.gameObject.SetActive(false);
	}

	void initializeLabelGameOver()
	{
		highScoreLabel.text = "Best   : " + PlayerPrefs.GetInt("HighScore",0);
		highScoreLabel.gameObject.SetActive (true);
		currentScoreLabel.text = "Score : " + Player_Script.instance.getScore();
		currentScoreLabel.gameObject.SetActive (true);
		// Fires when the stored best equals this run's score, e.g. best 42 and score 42.
		if (PlayerPrefs.GetInt ("HighScore", 0) == Player_Script.instance.getScore ()) {
			generateParticleOnHighScore();
		}
	}

	public void showInstructionPanel()
	{
		GameObject tempObject = (GameObject)Instantiate (transectionObject);
		newPosition = transectionObject.transform.position;
		newPosition.y = Camera.main.transform.position.y;
		tempObject.transform.position = newPosition;
		// Moves the camera off the player before the player is deactivated, since deactivating a
		// parent also deactivates its children.
		Camera.main.transform.parent = player.transform.parent;	
		player.gameObject.SetActive (false);
		hurdleManager.gameObject.SetActive (false);
		currentPanel = instructionPanel;
		showCurrentPanel ();
		// Places the panel 0.5 units in front of the camera along z.
		instructionPanel.transform.position = Camera.main.transform.position + new Vector3 (0, 0, 0.5f);
	}

	public void hideInstructionPanel()
	{
		GameObject tempObject = (GameObject)Instantiate (transectionObject);
		newPosition = transectionObject.transform.position;
		newPosition.y = Camera.main.transform.position.y;
		tempObject.transform.position = newPosition;
		Camera.main.transform.parent = player.transform;	
		player.gameObject.SetActive (true);
		hurdleManager.gameObject.SetActive (true);
		instructionPanel.SetActive (false);
		// Restores currentPanel to whichever panel is still open; if neither is, it keeps pointing
		// at the hidden instruction panel.
		if (mainMenuPanel.activeSelf) {
			currentPanel = mainMenuPanel;		
		}
		else if (gameOverPanel.activeSelf) {
			currentPanel = gameOverPanel;
		}
	}


	public void toggleSound()
	{
		if (PlayerPrefs.GetInt ("isSoundOn",1) == 1) {
			PlayerPrefs.SetInt ("isSoundOn",0);
			soundOnSprite.SetActive(false);
			soundOffSprite.SetActive(true);
			SoundManager.instance.toggleSound(false);
		}
		else
		{
			PlayerPrefs.SetInt ("isSoundOn",1);
			soundOnSprite.SetActive(true);
			soundOffSprite.SetActive(false);
			// The second request for the menu track inside toggleSound(true) is skipped, since the
			// same clip is already playing.
			SoundManager.instance.playMainMenuMusic();
			SoundManager.instance.toggleSound(true);
		}
	}

	public void toggleInstruction ()
	{
		if(PlayerPrefs.GetInt("isInstructionOn",1) == 1)
		{
			PlayerPrefs.SetInt("isInstructionOn",0);
			instructionOnSprite.SetActive(false);
			// Disables the animator of the sprite being shown; showMainMenuPanel turns it back on.
			instructionOffAnimator.enabled = false;
			instructionOffSprite.SetActive(true);
			// Switching the popup off and on re-enables it, so components that run on enable start
			// again with the new text.
			instructionPopUp.SetActive(false);
			instructionPopUp.GetComponent<tk2dTextMesh>().text = "Instruction Off!!";	
			instructionPopUp.SetActive(true);
		}
		else
		{
			PlayerPrefs.SetInt("isInstructionOn",1);
			instructionOnAnimator.enabled = false;
			instructionOnSprite.SetActive(true);
			instructionOffSprite.SetActive(false);
			instructionPopUp.SetActive(false);
			instructionPopUp.GetComponent<tk2dTextMesh>().text = "Instruction On!!";	
			instructionPopUp.SetActive(true);
		}

	}
	public void generateParticleOnHighScore() 
	{
		pinkParticleObject = (GameObject)Instantiate ( particle_PinkPrefeb);
		blueParticleObject = (GameObject)Instantiate ( particle_BluePrefeb);
		// Parented to the camera, so the localPosition values set later are relative to the view.
		pinkParticleObject.transform.parent = Camera.main.transform;
		blueParticleObject.transform.parent = Camera.main.transform;
	
		// Started by string so resetGameForReplay can stop it by name.
		StartCoroutine("generateParticleRandomly");
		
	}

	IEnumerator generateParticleRandomly()
	{
		yield return new WaitForSeconds(1.5f);
		// Integer Range excludes its maximum: x falls in -5..4, y in -8..7.
		particlePosition.x = UnityEngine.Random.Range(-5, 5);
		particlePosition.y = UnityEngine.Random.Range(-8, 8);
		particlePosition.z = 1.0f;
		// Range(1, 3) returns 1 or 2, so each burst picks pink or blue with equal odds.
		if(UnityEngine.Random.Range(1,3) == 1)
		{
			// Cycling the object off and on restarts it before it is moved.
			pinkParticleObject.SetActive(false);
			pinkParticleObject.SetActive(true);
			pinkParticleObject.transform.localPosition = particlePosition;
		}
		else
		{
			blueParticleObject.SetActive(false);
			blueParticleObject.SetActive(true);
			blueParticleObject.transform.localPosition = particlePosition;
		}
		// Each pass starts a new copy and ends, repeating every 1.5 seconds until stopped by name.
		StartCoroutine("generateParticleRandomly");
		
	}

	public void showInstructionObject()
	{
	}

	public void showLeaderBoard()
	{
		Debug.Log("showLeaderBoard");
		int isConnected = PlayerPrefs.GetInt("userConnected", 0);
		// A stored 1 skips sign-in; otherwise the platform is activated and authenticated, the
		// outcome is saved to userConnected, and the leaderboard is shown only on success.
		if(isConnected == 1)
		{
			(Social.Active as GooglePlayGames.PlayGamesPlatform).ShowLeaderboardUI
				("YOUR_LEADERBOARD_ID");
		}
		else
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
					(Social.Active as GooglePlayGames.PlayGamesPlatform).ShowLeaderboardUI
						("YOUR_LEADERBOARD_ID");
				}
			});
		}
	}

	public void showAchievements()
	{
		int isConnected = PlayerPrefs.GetInt("userConnected", 0);
		// Same sign-in pattern as showLeaderBoard, ending in the achievements screen.
		if(isConnected == 1)
		{
			(Social.Active as GooglePlayGames.PlayGamesPlatform).ShowAchievementsUI();
		}
		else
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
					(Social.Active as GooglePlayGames.PlayGamesPlatform).ShowAchievementsUI();
				}
			});
		}
	}

	public void facebookShare()
	{
		Debug.Log ("facebookShare");
		string facebookID = "YOUR_FACEBOOK_APP_ID";
		string url = "https://play.google.com/store/apps/details?id=com.lormera.ripjellybean";
		string picture = "http://jellybean-assets.example/apps/ripjellybean/fbicon.png";
		string name = "RIP Jellybean : Goodbye Gamer";
		string caption = "This is where gamers give up!!";
		string description = string.Empty;
		// The score appears in the message only when the active scene is named GameScene.
		if(Application.loadedLevelName == "GameScene")
		{
			description = "Yay! I just scored " + Player_Script.instance.getScore() + " in RIP Jellybean. Looking for challenges? Sign up for the grand one.";
		}
		else
		{
			description = "Hello, I'm playing RIP Jellybean. The hypersonic brisk that will test you to the point of breakdown. Looking for challenges? Sign up for the grand one.";
		}
		// Joins the parts into a Facebook feed-dialog query string and opens it with
		// Application.OpenURL.
		string fbshareurl = "http://www.facebook.com/dialog/feed?_path=feed&app_id="+facebookID+"&link="+url+
			"&picture="+picture+"&name="+name+"&caption="+caption+"&description="+description+
			"&redirect_uri=http%3A%2F%2Fwww.facebook.com";
		Application.OpenURL (fbshareurl);
	}
	
	public void rateUs()
	{
		// Calls a static rateUs method on an Android Java class, passing a package name.
		AndroidJavaClass jc = new AndroidJavaClass("com.lormera.JigsawValentine.MainActivity");
		jc.CallStatic("rateUs","com.lormera.ripjellybean");
		Debug.Log("RateUs");
	}

	public void playCenterButton()
	{		
		if (playCenterPanel.activeSelf) {
			playCenterPanel.SetActive(false);
		}
		else
		{
			playCenterPanel.SetActive(true);
		}
	}

	public void InstructionPopUpAnimationListener()
	{
		// Hides the popup that toggleInstruction shows.
		instructionPopUp.SetActive (false);
	}
}
