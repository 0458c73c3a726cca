/*
 * Keeps a particle object two units further along z than its target and turned toward it. The x
 * rotation stays as it was at Start, and y and z rotation come from LookAt.
 */
using UnityEngine;

public class ParticleObjectScript : MonoBehaviour {
	public Transform targetObject;
	Vector3 currentPosition, currentRotation;
	// Use this for initialization
	void Start () {
		currentPosition = this.transform.position;
		currentRotation = this.transform.eulerAngles;
	}
	
	void FixedUpdate () {
		// Nothing moves while no target is assigned.
		if (!targetObject)
			return;
		this.transform.LookAt (targetObject.position);
		currentRotation.y = this.transform.eulerAngles.y;
		currentRotation.z = this.transform.eulerAngles.z;
		this.transform.eulerAngles = currentRotation;
		currentPosition.x = targetObject.position.x;
		currentPosition.y = targetObject.position.y;
		currentPosition.z = targetObject.position.z + 2;
		this.transform.position = currentPosition;
	}
}
