/*
 * Ends the run when a player object hits this hurdle, and hands the hurdle back to the scene's
 * manager when it reaches a resetter.
 */
using UnityEngine;

public class Hurdle_Script : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
		
	void OnCollisionEnter2D(Collision2D collisionInfo) {
		
	    
	    
		if (collisionInfo.transform.CompareTag ("Left_Object")) {
			Player_Script.instance.activateLeftParticle ();
		} else if (collisionInfo.transform.CompareTag ("Right_Object")) {
			Player_Script.instance.activateRightParticle ();
		}

		// isGameOver is set at once, which stops Player_Script's sideways easing and slows its
		// climb. setGameOver and its UI work follow 0.1 seconds later through Invoke.
		if(collisionInfo.transform.CompareTag ("Left_Object") || collisionInfo.transform.CompareTag ("Right_Object")) {
			Player_Script.instance.setLastObstacleHit (this.gameObject.name);
			Camera.main.GetComponent<CameraShaker> ().Shake ();
			Player_Script.instance.isGameOver = true;
			SoundManager.instance.playHurdleCollisionSound ();
			Invoke ("loadGameOverScene",0.1f);
		}



	}

	void OnTriggerEnter2D(Collider2D colliderInfo) {
				if (colliderInfo.transform.CompareTag ("Hurdle_Resetter")) {
						// Scene 1 uses HurdleManager_Script, and any other scene uses
						// MainMenuHurdleManagerScript.
						if (Application.loadedLevel == 1) {
								HurdleManager_Script.instance.replaceHurdle (this.gameObject);
			}
			else
						{
							MainMenuHurdleManagerScript.instance.replaceHurdle (this.gameObject);
						}
				}
	}

	void loadGameOverScene() {

		Player_Script.instance.setGameOver(true);
	}

}
