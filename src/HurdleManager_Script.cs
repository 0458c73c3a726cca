/*
 * Keeps a pool of hurdle instances and stacks active ones up the y axis ahead of the player.
 * activeHurdleFromPool is the only path that places a hurdle. It draws a random pooled instance,
 * moves it up from the previous placement, skins it for the colour scheme and takes it out of the
 * pool. Hurdle_Script hands hurdles back through replaceHurdle, which places another at once.
 * Outside scene 0, every tenth placement is followed by the one shared speed line.
 */
using UnityEngine;
using System.Collections.Generic;

public class HurdleManager_Script : MonoBehaviour {

	public List<GameObject> hurdlesPrefabsRef;
	GameObject currentHurdle;

	/// <summary>
	/// Running position of the most recent placement. Each hurdle and speed line adds to it, so all
	/// offsets accumulate here.
	/// </summary>
	Vector3 lastHurdlePosition = Vector3.zero;

	Vector3 normalHurdleDistance = new Vector3 (0f, 10f, 0f);

	public GameObject speedIncreasingLineRef;

	public static HurdleManager_Script instance;
	
	/// <summary>
	/// Inactive hurdles ready for placement. An instance leaves it when placed and rejoins through
	/// replaceHurdle or deactivateAllChildren.
	/// </summary>
	List<GameObject> hurdlesPool;

	/// <summary>
	/// Count of hurdles placed since the last reInitializeHurdles, which decides when the speed
	/// line appears.
	/// </summary>
	int lastHurdleNum;

	public enum ColorScheme {BLACK, CYAN, YELLOW};
	int sc;

	public ColorScheme colorScheme;
	
	public tk2dCamera camera;
	public Color blackBackground;
	public Sprite blackHurdle1, blackHurdle2, blackTriangleBigLeft, blackTirangleBigRight, blackTriangleSmall, blackLine, blackBorder;
	
	public Color cyanBackground;
	public Sprite cyanHurdle1, cyanHurdle2, cyanTriangleBigLeft, cyanTirangleBigRight, cyanTriangleSmall, cyanLine, cyanBorder;
	
	public Color yellowBackground;
	public Sprite yellowHurdle1, yellowHurdle2, yellowTriangleBigLeft, yellowTirangleBigRight, yellowTriangleSmall, yellowLine, yellowBorder;

	bool isNewColorSchemeActivated = true;

	void Start () {

		// The background colour is set once here, while sprites are chosen at each placement, so a
		// later colorScheme change only affects hurdles placed afterwards.
		if(colorScheme == ColorScheme.BLACK) {
			
			camera.camera.backgroundColor = blackBackground;
			
		} else if(colorScheme == ColorScheme.CYAN) {
			
			camera.camera.backgroundColor = cyanBackground;
			
		} else if(colorScheme == ColorScheme.YELLOW) {
			
			camera.camera.backgroundColor = yellowBackground;
			
		}

		sc = 0; instance = this; hurdlesPool = new List<GameObject> ();
		// Instantiates one inactive hurdle per prefab. When the isInstructionOn preference is
		// anything but 1 (default 1), play starts now and the first five hurdles are placed here.
		generateInitialHurdles (hurdlesPrefabsRef.Count, 5);
		// in instructions off generate initial hurdle
		if (PlayerPrefs.GetInt ("isInstructionOn", 1) != 1) {

					reInitializeHurdles();
				}

	}
	
	void FixedUpdate () {
	}

	/// <summary>
	/// Returns all children to the pool, resets the counter and places five hurdles, starting 30
	/// units above the player's left object. Example: with the left object at y 2, the first hurdle
	/// lands at 42, or 45 if tagged Hurdle. Player_Script.instance must already be set.
	/// </summary>
	public void reInitializeHurdles() {

		deactivateAllChildren (); lastHurdleNum = 0;
		lastHurdlePosition = new Vector3 (0f, Player_Script.instance.leftObject.transform.position.y, 0f) + new Vector3 (0f, 30f, 0f);
		getObjectsFromPool(5);
	}

	void generateInitialHurdles(int numOfHurdlesToGenerate, int hurdlesToActivate) {
		for (int i = 0; i < numOfHurdlesToGenerate; i++) {
			currentHurdle=generateHurdleAtIndex(i);
			currentHurdle.SetActive(false);
			currentHurdle.transform.parent = this.transform;
			hurdlesPool.Add(currentHurdle);
		}
	}

	void getObjectsFromPool(int hurdlesToActivate) {
		
		for (int i = 0; i < hurdlesToActivate; i++) {
			activeHurdleFromPool ();
		}

	}

	/// <summary>
	/// Each placement adds 10 to the running y, and 3 more for objects tagged Hurdle. That extra 3
	/// also shifts every later placement. The hurdle keeps its own x, and y and z come from the
	/// running position.
	/// </summary>
	void activeHurdleFromPool() {

		lastHurdlePosition += normalHurdleDistance;
		currentHurdle = getHurdleFromPool ();

		if(currentHurdle.transform.CompareTag("Hurdle")){
			lastHurdlePosition.y += 3;
		}

		currentHurdle.SetActive (true);

		// The sprite is chosen by the name Unity gives clones of each prefab. An instance matching
		// none of the five names keeps its current sprite.
		if(currentHurdle.name.Equals("Hurdle_1(Clone)"))
		{
			if(colorScheme == ColorScheme.BLACK){
				currentHurdle.GetComponent<SpriteRenderer>().sprite = blackHurdle1;
			}
			else if(colorScheme == ColorScheme.CYAN){
				currentHurdle.GetComponent<SpriteRenderer>().sprite = cyanHurdle1;
			}
			else if(colorScheme == ColorScheme.YELLOW){
				currentHurdle.GetComponent<SpriteRenderer>().sprite = yellowHurdle1;
			}
		}
		else if(currentHurdle.name.Equals("Hurdle_2(Clone)"))
		{
			if(colorScheme == ColorScheme.BLACK){
		
				currentHurdle.GetComponent<SpriteRenderer> ().sprite = blackHurdle2;
			
			}
			else if(colorScheme == ColorScheme.CYAN){
				currentHurdle.GetComponent<SpriteRenderer>().sprite = cyanHurdle2;
			}
			else if(colorScheme == ColorScheme.YELLOW){
				currentHurdle.GetComponent<SpriteRenderer>().sprite = yellowHurdle2;
			}
		}
		else if(currentHurdle.name.Equals("Triangle_Big_Left(Clone)"))
		{
			if(colorScheme == ColorScheme.BLACK) {
				
				currentHurdle.GetComponent<SpriteRenderer>().sprite = blackTriangleBigLeft;
				
			} else if(colorScheme == ColorScheme.CYAN) {
				
				currentHurdle.GetComponent<SpriteRenderer>().sprite = cyanTriangleBigLeft;
				
			} else if(colorScheme == ColorScheme.YELLOW) {
				
				currentHurdle.GetComponent<SpriteRenderer>().sprite = yellowTriangleBigLeft;
				
			}
		}
		else if(currentHurdle.name.Equals("Triangle_Big_Right(Clone)"))
		{
			if(colorScheme == ColorScheme.BLACK) {
				
				currentHurdle.GetComponent<SpriteRenderer>().sprite = blackTirangleBigRight;
				
			} else if(colorScheme == ColorScheme.CYAN) {
				
				currentHurdle.GetComponent<SpriteRenderer>().sprite = cyanTirangleBigRight;
				
			} else if(colorScheme == ColorScheme.YELLOW) {
				
				currentHurdle.GetComponent<SpriteRenderer>().sprite = yellowTirangleBigRight;
				
			}	
		}
		else if(currentHurdle.name.Equals("Triangle_Small(Clone)"))
		{
			if(colorScheme == ColorScheme.BLACK) {
				
				currentHurdle.GetComponent<SpriteRenderer>().sprite = blackTriangleSmall;
				
			} else if(colorScheme == ColorScheme.CYAN) {
				
				currentHurdle.GetComponent<SpriteRenderer>().sprite = cyanTriangleSmall;
				
			} else if(colorScheme == ColorScheme.YELLOW) {
				
				currentHurdle.GetComponent<SpriteRenderer>().sprite = yellowTriangleSmall;
				
			}	
		}

		lastHurdlePosition.x = currentHurdle.transform.position.x;
		currentHurdle.transform.position = lastHurdlePosition;
		// getHurdleFromPool leaves the chosen instance in the pool, so it is removed here.
		hurdlesPool.Remove (currentHurdle);
		lastHurdleNum++;

		// Outside scene 0, hurdles 10, 20, 30 and so on are each followed by the speed line, which
		// pushes the running y up another 10.
		if (Application.loadedLevel != 0) {

						if (lastHurdleNum % 10 == 0) {
								placeSpeedIncreasingLine ();
						}
				}

	}

	GameObject generateHurdleAtIndex(int index) {
		currentHurdle = ((GameObject)Object.Instantiate(hurdlesPrefabsRef[index]));

		return currentHurdle;
	}
	
	/// <summary>
	/// The returned hurdle joins the pool before the draw, so it can be picked and moved again
	/// straight away.
	/// </summary>
	public void replaceHurdle(GameObject hurdleToAdd) {
		hurdleToAdd.SetActive (false);
		hurdlesPool.Add (hurdleToAdd);
		activeHurdleFromPool ();
	}

	/// <summary>
	/// Picks a random pooled instance without removing it. With an empty pool, it instantiates a
	/// random prefab and pools it so the caller's Remove still finds it.
	/// </summary>
	GameObject getHurdleFromPool() {
		
		if(hurdlesPool.Count>0){
			return (hurdlesPool[UnityEngine.Random.Range(0,hurdlesPool.Count)]);
		}
		currentHurdle = generateHurdleAtIndex (UnityEngine.Random.Range(0, hurdlesPrefabsRef.Count));
		currentHurdle.SetActive (false);
		hurdlesPool.Add (currentHurdle);
		return currentHurdle;
	}

	void placeSpeedIncreasingLine() {
		lastHurdlePosition.x = speedIncreasingLineRef.transform.position.x;
		lastHurdlePosition += normalHurdleDistance;
		speedIncreasingLineRef.transform.position = lastHurdlePosition;
		speedIncreasingLineRef.SetActive (true);
		speedIncreasingLineRef.GetComponent<SpeedLine_Script> ().isCollectionAllowed = true;

		if(colorScheme == ColorScheme.BLACK) {

			speedIncreasingLineRef.GetComponent<SpriteRenderer>().sprite = blackLine;
			
		} else if(colorScheme == ColorScheme.CYAN) {
			
			speedIncreasingLineRef.GetComponent<SpriteRenderer>().sprite = cyanLine;
			
		} else if(colorScheme == ColorScheme.YELLOW) {
			
			speedIncreasingLineRef.GetComponent<SpriteRenderer>().sprite = yellowLine;
			
		}
		
	}

	/// <summary>
	/// Deactivates every child, including the speed line, but pools only the others. The Contains
	/// check stops an already pooled instance from appearing twice.
	/// </summary>
	void deactivateAllChildren() {

		foreach(Transform tf in this.transform){
			if(!tf.tag.Equals("SpeedLine") && !hurdlesPool.Contains(tf.gameObject)) {

				hurdlesPool.Add(tf.gameObject);
			}
			tf.gameObject.SetActive(false);
		}

	}

}
