/*
 * Awards one point the first time a player object enters this trigger during each activation,
 * outside scene 0 and before game over. It counts the point as a mid or side obstacle by the
 * parent hurdle's clone name.
 */
using UnityEngine;

public class PointObject_Script : MonoBehaviour {

	bool isCollectionAllowed;
	string parentObjectName;

	void Start () {
	
	}

	/// <summary>
	/// Runs on every reactivation from the pool, re-arming collection and caching the parent's
	/// name, so this object must have a parent.
	/// </summary>
	void OnEnable() {
		isCollectionAllowed = true;
		parentObjectName = this.gameObject.transform.parent.gameObject.name;
	}
	
	void OnTriggerEnter2D (Collider2D colliderInfo) {

		if (Application.loadedLevel != 0 && isCollectionAllowed && !Player_Script.instance.isGameOver && (colliderInfo.CompareTag ("Left_Object") || colliderInfo.CompareTag ("Right_Object"))) {
						isCollectionAllowed = false;
						Player_Script.instance.addScore (1);


				
						if (parentObjectName.Equals ("Hurdle_1(Clone)") || parentObjectName.Equals ("Hurdle_2(Clone)")) {
								Player_Script.instance.addMidObstacle ();
						} else {
								Player_Script.instance.addSideObstacle ();
						}
				}

	}
}
