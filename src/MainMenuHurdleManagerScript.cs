using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Pools the menu background hurdles and stacks them 15 units apart upward. A hurdle leaves the
/// pool while it is shown.
/// </summary>
public class MainMenuHurdleManagerScript : MonoBehaviour {

	//Reference List Of all the hurdle available
	public List<GameObject> hurdlesPrefabsRef;

	//Reference of Speed Up Line Prefab
	public GameObject speedIncreasingLineRef;
	
	// Access a static reference of the Script
	public static MainMenuHurdleManagerScript instance;
	
	//Pool, from where all hurdles are contained..Or will be continued to use.
	List<GameObject> hurdlesPool;
	
	//used to store the position of the last hurdle
	Vector3 lastHurdlePosition = Vector3.zero;
	
	//This variable represents number of hurdles passed till now.
	int lastHurdleNum;
	
	//unit distance between the two hurdles.
	Vector3 normalHurdleDistance = new Vector3(0,15f,0);
	
	GameObject currentHurdle;
	
	void Start()
	{
		instance = this;
		
		hurdlesPool = new List<GameObject>();
		
		generateInitialHurdles (hurdlesPrefabsRef.Count, 8);
		
		// Places the first five hurdles at y 10, 25, 40, 55 and 70.
		reInitializeHurdles ();
	}
	
	void FixedUpdate()
	{
		
	}
	
	public void reInitializeHurdles()
	{
		deactivateAllChildren ();
		// Resetting the count restarts the every-fourth-hurdle speed-up.
		lastHurdleNum = 0;
		lastHurdlePosition = new Vector3 (0, -5, 0);
		getObjectsFromPool (5);
	}
	
	//Function to Create the Game Ojects Initially, to be put in the pool
	void generateInitialHurdles(int numOfHurdlesToGenerate,int hurdlesToActivate)
	{
		for (int i =0; i < numOfHurdlesToGenerate; i++) 
		{
			currentHurdle = generateHurdleAtIndex(i);
			currentHurdle.SetActive(false);
			currentHurdle.transform.parent = this.transform;
			hurdlesPool.Add(currentHurdle);
		}
	}
	
	void getObjectsFromPool(int hurdlesToActivate)
	{
		for(int i = 0; i< hurdlesToActivate ; i++)
		{
			activeHurdleFromPool();
		}
	}
	
	void activeHurdleFromPool()
	{
		// Each hurdle goes 15 units above the previous one and keeps its own x.
		lastHurdlePosition += normalHurdleDistance;
		currentHurdle = getHurdleFromPool();	
		currentHurdle.SetActive(true);
		lastHurdlePosition.x = currentHurdle.transform.position.x;
		currentHurdle.transform.position = lastHurdlePosition;
		// Shown hurdles are removed from the pool so they cannot be picked again until
		// replaceHurdle returns them.
		hurdlesPool.Remove(currentHurdle);
		lastHurdleNum++;
		// Every fourth placed hurdle speeds up the menu player, at counts 4, 8, 12 and so on.
		if(lastHurdleNum% 4 == 0)
		{
			MainMenuPlayerScript.instance.increaseSpeed();			
		}
	}
	
	GameObject generateHurdleAtIndex(int index)
	{
		currentHurdle = (GameObject)Instantiate (hurdlesPrefabsRef [index]);
		return currentHurdle;
	}
	
	/// <summary>
	/// Returns one hurdle and places another, so the number shown stays the same. The returned
	/// hurdle may be picked again at once.
	/// </summary>
	public void replaceHurdle(GameObject hurdleToAdd)
	{
		hurdleToAdd.SetActive (false);
		hurdlesPool.Add (hurdleToAdd);
		activeHurdleFromPool ();
	}
	
	GameObject getHurdleFromPool()
	{
		// When the pool is empty, a new hurdle is built from a random prefab.
		if (hurdlesPool.Count > 0) {
			return hurdlesPool [Random.Range (0, hurdlesPool.Count)];
		} else {
			currentHurdle = generateHurdleAtIndex(Random.Range(0,hurdlesPrefabsRef.Count));
			currentHurdle.SetActive(false);
			hurdlesPool.Add(currentHurdle);
			return currentHurdle;
		}
	}
	
	void placeSpeedIncreasingLine()
	{
		lastHurdlePosition.x = speedIncreasingLineRef.transform.position.x;
		lastHurdlePosition += normalHurdleDistance;
		speedIncreasingLineRef.transform.position = lastHurdlePosition;
		speedIncreasingLineRef.SetActive (true);
	}
	
	void deactivateAllChildren()
	{
		foreach (Transform child in transform) 
		{
			// Speed lines are hidden but never join the hurdle pool.
			if(!child.tag.Equals("SpeedLine"))
			{
				if(!hurdlesPool.Contains(child.gameObject))
				{
					hurdlesPool.Add(child.gameObject);
				}
			}
			child.gameObject.SetActive(false);
		}
	}
}
