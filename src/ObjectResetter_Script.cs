/*
 * Wraps a repeating background tile. When the camera is more than one tile height away, the tile
 * jumps numOfObjects tile heights toward it. Example: height 10, numOfObjects 3, tile at y 0 and
 * camera at 11 puts the tile at y 30.
 */
using UnityEngine;

public class ObjectResetter_Script : MonoBehaviour {

	public Transform focusedCamera;

	float unitSize;
	public int numOfObjects;
	public GameObject starPrefeb;
	Vector3 starPosition;

	// Use this for initialization
	void Start () {
		// Tile height comes from the sprite bounds, so this object needs a SpriteRenderer.
		unitSize = (GetComponent<SpriteRenderer> ().bounds.size.y);
	}
	
	// Update is called once per frame
	void Update () {

		if (focusedCamera.position.y > this.transform.position.y + unitSize) {
						transform.position = new Vector3 (this.transform.position.x, this.transform.position.y + unitSize * numOfObjects, this.transform.position.z);
			
				} 

		if (focusedCamera.position.y < this.transform.position.y - unitSize) {
						transform.position = new Vector3 (this.transform.position.x, this.transform.position.y - unitSize * numOfObjects, this.transform.position.z);
			
				}
		}
}
