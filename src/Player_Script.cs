/*
 * Drives the two player objects. A self-restarting coroutine lifts them together, while
 * FixedUpdate eases them and the borders toward x targets set through the setters. It also shows
 * wall particles and sound when an object reaches a wall position. The score is stored as base-3
 * digits in a decimal int and converted back for display, high score and leaderboard. Game over
 * has two steps: hurdles set isGameOver directly, then setGameOver hides controls, saves the high
 * score and shows the panel.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SocialPlatforms;

public class Player_Script : MonoBehaviour {

    /// <summary>
    /// Static, so the count carries across instances until every fifth game over resets it.
    /// </summary>
    public static int gameOverCount = 0;
 
    // for static member access
	public static Player_Script instance = null;

	// public member references
	public GameObject leftObject, rightObject, leftButtonControl, rightButtonControl;

	public Vector3 speedCount;

	public GameObject particle_pink, particle_blue, wallParticle_blue, wallParticle_pink;
	public GameObject leftBorder1,leftBorder2,rightBorder1,rightBorder2;
	
	public GameObject playerFollowingParticle_blue, playerFollowingParticle_pink;

	public Vector3 leftObjectXtremeLeft, rightObjectXtremeRight, leftObjectLeftPosition, RightObjectRightPosition, leftObjectXtremeRight, rightObjectXtremeLeft, leftBorderOriginalPosition, rightBorderOriginalPosition;

	public bool isGameOver;
	bool moveLeftObject_Left, moveLeftObject_Right, moveRightObject_Left, moveRightObject_Right;

	public Vector3 leftObject_OriginalPosition , rightObject_OriginalPosition;

	Vector3 leftObjPosition, rightObjPosition, leftBorderPosition, rightBorderPosition;
	
	public tk2dTextMesh currentScoreLabel;

	/// <summary>
	/// Holds base-3 digits, e.g. decimal 5 is stored as 12, so read it through getScore.
	/// </summary>
	int score;

	public Vector3 leftBorderLeftPosition,rightBorderRightPosition;
	public Vector3 leftBorderRightPosition,rightBorderLeftPosition;
	public AudioSource wallCollisionSound;

	int midObstacleCount, sideObstacleCount;
	bool isAchievementChecked;

	// Use this for initialization
	void Start () {
		isAchievementChecked = false;
		midObstacleCount = sideObstacleCount = 0;
		lastObstacleHit = string.Empty;
		Application.targetFrameRate = 60;
		// Children tagged Left_Object and Right_Object replace any objects assigned in the
		// inspector.
		foreach (Transform tf in this.transform) {

			if(tf.CompareTag("Left_Object")){
				leftObject = tf.gameObject;
			}
			else if(tf.CompareTag("Right_Object")) {
				
				rightObject = tf.gameObject;
			}

		}

				// Border targets sit one unit on either side of each border's original position.
				leftBorderLeftPosition = leftBorderOriginalPosition - new Vector3(1,0,0);
				leftBorderRightPosition = leftBorderOriginalPosition + new Vector3(1,0,0);

				rightBorderRightPosition = rightBorderOriginalPosition + new Vector3(1,0,0);
				rightBorderLeftPosition = rightBorderOriginalPosition - new Vector3(1,0,0);


		instance = this;
		initializeObject ();
	}

	public void initializeLabels() {
		updateScoreLabel ();
	}

	/// <summary>
	/// Resets position, score, controls, particles and speed, then starts a moveObject chain. The
	/// chain restarts itself after every step, so each call adds one more chain.
	/// </summary>
	public void initializeObject() {
		
		this.transform.position = Vector3.zero;
		score = 0; isGameOver = false;
		
		// disabling and Enabling user controls
		leftButtonControl.SetActive (true);
		rightButtonControl.SetActive (true);
		particle_blue.SetActive (false); particle_pink.SetActive (false);
        wallParticle_blue.SetActive(false); wallParticle_pink.SetActive(false);
        leftObject.GetComponent<SpriteRenderer>().color = Color.white;
        rightObject.GetComponent<SpriteRenderer>().color = Color.white;

		leftObject.GetComponent<SpriteRenderer> ().enabled = true; rightObject.GetComponent<SpriteRenderer> ().enabled = true;
		
		playerFollowingParticle_blue.SetActive (true); playerFollowingParticle_pink.SetActive (true);

		if (PlayerPrefs.GetInt ("isInstructionOn", 1) != 1) {
						
						currentScoreLabel.gameObject.SetActive (true);
						
				}

		// The climb step starts at 0.6, and increaseSpeed adds 0.04 per call, so five calls make
		// it 0.8.
		speedCount = new Vector3 (0, 0.6f, 0);

		StartCoroutine (moveObject ());

		// Both objects go to local y -7, taking x and z from their world positions.
		leftObject.transform.localPosition = new Vector3 (leftObject.transform.position.x, -7, leftObject.transform.position.z);
		rightObject.transform.localPosition = new Vector3 (rightObject.transform.position.x, -7, rightObject.transform.position.z);
		
	}

	void OnDisable() {

		particle_blue.SetActive (false); particle_pink.SetActive (false);
        wallParticle_blue.SetActive(false); wallParticle_pink.SetActive(false);

	}

	void FixedUpdate () {		
			if (isGameOver) {

						// With userConnected at 1, achievements are checked once, since the flag
						// is cleared only in Start. The decimal score is reported on every fixed
						// step while the game is over.
						if (PlayerPrefs.GetInt ("userConnected", 0) == 1) {
							if(!isAchievementChecked){
								AchievementManager.CheckAchievements ();
								isAchievementChecked = true;
							}
								Social.ReportScore (ConvertFromTernary(this.score), "YOUR_LEADERBOARD_ID", success =>
						                    {
							return;
						});
						}

						resetBorders ();
				} else {

						shiftObjects ();

			// Positions are compared after truncation to int, so any x in the same whole unit as a
			// wall position counts, e.g. 3.9 matches a wall at 3.2.
			if((int)leftObject.transform.position.x == (int)leftObjectLeftPosition.x || 
			   (int)leftObject.transform.position.x == (int)leftObjectXtremeLeft.x ){
				wallParticle_blue.SetActive(true);
				if(!wallCollisionSound.isPlaying){
					wallCollisionSound.Play();
				}
			}
			else{
				wallParticle_blue.SetActive(false);
				// The shared wall sound stops only when the other side's wall particle is also
				// off.
				if(wallCollisionSound.isPlaying && !wallParticle_pink.activeSelf){
					wallCollisionSound.Stop();
				}
			}
			
			if((int)rightObject.transform.position.x == (int)RightObjectRightPosition.x ||
			   (int)rightObject.transform.position.x == (int)rightObjectXtremeRight.x) {
				wallParticle_pink.SetActive(true);
				if(!wallCollisionSound.isPlaying){
					wallCollisionSound.Play();
				}
			}
			else{
				wallParticle_pink.SetActive(false);
				if(wallCollisionSound.isPlaying && !wallParticle_blue.activeSelf){
					wallCollisionSound.Stop();
				}
			}

		}


	}

	public void setGameOver(bool value) {

		this.isGameOver = value;
		
		if (value) {

			resetBorders();
			currentScoreLabel.gameObject.SetActive(false);
			leftButtonControl.SetActive (false); rightButtonControl.SetActive (false);
			
			// getScore returns the decimal score, so HighScore holds decimal values.
			if (instance.getScore() > PlayerPrefs.GetInt ("HighScore", 0)) {

				PlayerPrefs.SetInt ("HighScore", instance.getScore());
				
			}

			wallParticle_blue.SetActive (false); wallParticle_pink.SetActive (false);
			playerFollowingParticle_blue.SetActive (false); playerFollowingParticle_pink.SetActive (false);
			StartCoroutine (showGameOverPanel ());

		}		
	}

	public void activateLeftParticle() {
		
		deactivatePlayers ();
		particle_blue.SetActive (true);
	
	}
	
	public void activateRightParticle() {
		
		deactivatePlayers ();
		particle_pink.SetActive (true);
	
	}
	
	public void deactivatePlayers() {

		leftObject.GetComponent<SpriteRenderer> ().enabled = false; rightObject.GetComponent<SpriteRenderer> ().enabled = false;
		leftObject.GetComponent<CircleCollider2D> ().isTrigger = true; rightObject.GetComponent<CircleCollider2D>().isTrigger = true;
		
	}

	/// <summary>
	/// After 0.1 seconds, shows the panel and counts the game over. On every fifth, it calls a
	/// static showAds method on an Android Java class and resets the count.
	/// </summary>
	IEnumerator showGameOverPanel() {
		yield return new WaitForSeconds (0.1f);
		UIManagerScript.instance.showGameOverPanel ();
		print ("enterrrrr");
		gameOverCount++;
		if (gameOverCount == 5)
						{
        print ("enterrrrr ads");
    	AndroidJavaClass jc = new AndroidJavaClass("com.lormera.JigsawValentine.MainActivity");
        jc.CallStatic("showAds");
        jc.Dispose();
                        gameOverCount =0;
        }
        
    }

    /// <summary>
    /// Each step waits 0.01 seconds, then lerps the left object halfway toward its position plus
    /// speedCount. The right object takes the left's y and z but keeps its own x. Example:
    /// speedCount.y 0.6 lifts both by 0.3 per step. Once isGameOver is set, this drops to 0.05.
    /// </summary>
    IEnumerator moveObject() {
		
		yield return new WaitForSeconds (0.01f);
		if (this.isGameOver) {
			speedCount = new Vector3 (0, 0.1f, 0);
				}
		tempPosition = leftObject.transform.position;
		tempPosition += speedCount;
		leftObject.transform.position = Vector3.Lerp (leftObject.transform.position, tempPosition, 0.5f);
		
		tempPosition = leftObject.transform.position;
		tempPosition.x = rightObject.transform.position.x;
		rightObject.transform.position = tempPosition;
		
		StartCoroutine (moveObject ());
    }
    
    /// <summary>
    /// Copies the current local y into every left and right target, so the easing changes only x
    /// and z. Objects close a quarter of the remaining gap per fixed step, e.g. 4 units becomes 3.
    /// Borders close 9 percent, and both pieces of a border share one target.
    /// </summary>
    void shiftObjects() {
        // the UI for both objects are same, same y is required
        leftObjectLeftPosition.y = leftObjectXtremeLeft.y = leftObject_OriginalPosition.y = leftObjectXtremeRight.y = leftObject.transform.localPosition.y;
        RightObjectRightPosition.y = rightObjectXtremeRight.y = rightObject_OriginalPosition.y = rightObjectXtremeLeft.y = rightObject.transform.localPosition.y;

        leftObjPosition.y = leftObject.transform.localPosition.y;
        rightObjPosition.y = rightObject.transform.localPosition.y;
        leftObject.transform.localPosition = Vector3.Lerp(leftObject.transform.localPosition, leftObjPosition, 0.25f);
        rightObject.transform.localPosition = Vector3.Lerp(rightObject.transform.localPosition, rightObjPosition, 0.25f);

        leftBorderPosition.y = leftBorder1.transform.position.y;
        rightBorderPosition.y = rightBorder1.transform.position.y;
        leftBorder1.transform.position = Vector3.Lerp(leftBorder1.transform.position, leftBorderPosition, 0.09f);
        rightBorder1.transform.position = Vector3.Lerp(rightBorder1.transform.position, rightBorderPosition, 0.09f);

        leftBorderPosition.y = leftBorder2.transform.position.y;
        rightBorderPosition.y = rightBorder2.transform.position.y;
        leftBorder2.transform.position = Vector3.Lerp(leftBorder2.transform.position, leftBorderPosition, 0.09f);
        rightBorder2.transform.position = Vector3.Lerp(rightBorder2.transform.position, rightBorderPosition, 0.09f);
    }

    // setter and getters
    public void setLeftObjectTargetPosition(Vector3 position) {
        leftObjPosition = position;
    }

    public void setRightObjectTargetPosition(Vector3 position) {
        rightObjPosition = position;
    }

    public void setRightBorderTargetPosition(Vector3 position) {
        rightBorderPosition = position;
    }

    public void setLeftBorderTargetPosition(Vector3 position) {
        leftBorderPosition = position;
    }

    /// <summary>
    /// Only changes the border targets, and FixedUpdate then eases the borders back.
    /// </summary>
    public void  resetBorders() {
		leftBorderPosition = leftBorderOriginalPosition;
		rightBorderPosition = rightBorderOriginalPosition;
    }

    /// <summary>
    /// Sends each Animator back toward center: 1 or 6 becomes 2, and 3 or 5 becomes 4, while other
    /// values are left as they are. Then both objects and borders get their original targets.
    /// </summary>
    public void resetObjects() {

		int leftMovementType = leftObject.GetComponent<Animator>().GetInteger("direction");
		int rightMovementType = rightObject.GetComponent<Animator>().GetInteger("direction");

		if(leftMovementType == PlayerMovementDirection.CENTER_TO_LEFT || leftMovementType == 6) {

			leftObject.GetComponent<Animator>().SetInteger("direction",PlayerMovementDirection.LEFT_TO_CENTER);
		}
		else if(leftMovementType == PlayerMovementDirection.CENTER_TO_RIGHT || leftMovementType == 5) {

			leftObject.GetComponent<Animator>().SetInteger("direction",PlayerMovementDirection.RIGHT_TO_CENTER);
		}

		if(rightMovementType == PlayerMovementDirection.CENTER_TO_LEFT || rightMovementType == 6) {
			
			rightObject.GetComponent<Animator>().SetInteger("direction",PlayerMovementDirection.LEFT_TO_CENTER);
		}
		else if(rightMovementType == PlayerMovementDirection.CENTER_TO_RIGHT || rightMovementType == 5) {
			
			rightObject.GetComponent<Animator>().SetInteger("direction",PlayerMovementDirection.RIGHT_TO_CENTER);
		}
		
		setRightObjectTargetPosition (instance.rightObject_OriginalPosition);
		setLeftObjectTargetPosition (instance.leftObject_OriginalPosition);
		resetBorders ();
		
    }

    public void increaseSpeed() {

		speedCount.y += 0.04f;
	}

	/// <summary>
	/// Converts the stored value to decimal, adds, and stores the sum back in base 3. Example:
	/// stored 12 (decimal 5) plus 1 is 6, stored as 20.
	/// </summary>
	public void addScore(int scoreToAdd) {
		score = ConvertToTernary (ConvertFromTernary (score) + scoreToAdd);
		updateScoreLabel();
	}

	public void addMidObstacle() {
		this.midObstacleCount++;
	}

	public void addSideObstacle() {
		this.sideObstacleCount++;
	}

	public void setLastObstacleHit(string obst) {
		this.lastObstacleHit = obst;
	}

	string lastObstacleHit = string.Empty;
	public int getScore() 
	{
		return ConvertFromTernary (this.score);
	}

	public int getMidObstacle() {
		return this.midObstacleCount;
	}
	
	public int getSideObstacle() {
		return this.sideObstacleCount;
	}

	public string getLastObstacleHit() {
		return this.lastObstacleHit;
	}

	/// <summary>
	/// The label is switched off and on before playanimation is set, so it is re-enabled on every
	/// score change.
	/// </summary>
	void updateScoreLabel() {
		currentScoreLabel.text = string.Empty + ConvertFromTernary(score);
		currentScoreLabel.gameObject.SetActive (false);
		currentScoreLabel.gameObject.SetActive (true);
		currentScoreLabel.gameObject.GetComponent<Animator> ().SetInteger ("playanimation", 1);
	}

	/// <summary>
	/// Writes d in base 3 using decimal digits, so 5 gives 12. Zero or negative input gives 0.
	/// </summary>
	int ConvertToTernary(int d)    
	{
		int product=0, p=1;
		
		while(d>0) {
			product+=(d%3)*p;
			d=d/3;
			p=p*10;
		}
		
		return product;
		
	}
	
	/// <summary>
	/// Reads each decimal digit as a base-3 digit, so 12 gives 5. Zero or negative input gives 0.
	/// </summary>
	int ConvertFromTernary(int t)    
	{
		int product=0, p=1;
		
		while(t>0) {
			product= product+(t%10)*p;
			t=t/10;
			p=p*3;
		}
		
		return product;
		
	}

	Vector3 tempPosition;
	float posX;
	Vector3 tempLerpPosition;
}
