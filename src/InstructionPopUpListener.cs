using UnityEngine;

public class InstructionPopUpListener : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Animation event. It only hides the object named SpeedUpObject; any other object ignores it.
	/// </summary>
	public void InstructionPopUpEventListener()
	{
		if (gameObject.name == "SpeedUpObject") {
			gameObject.SetActive(false);
		}
	}
}
