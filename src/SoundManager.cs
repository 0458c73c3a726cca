/*
 * Keeps one looping background track on this object's AudioSource, switching between menu and
 * gameplay clips, and plays collision one-shots; playback is gated on the isSoundOn preference (1
 * by default).
 */
using UnityEngine;

public class SoundManager : MonoBehaviour {

	public AudioClip menuMusic;
	public AudioClip gamePlayMusic;
	public AudioClip hurdleCollisionMusic;
	public AudioClip wallCollisionMusic;

	public static SoundManager instance;

	private bool isSoundOn = true;

	// Use this for initialization
	void Start () {

		// Stops the device screen from dimming.
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
		instance = this;
	}

	public void playMainMenuMusic()
	{
		playMusic (menuMusic);
	}

	public void playGameMusic()
	{
		playMusic (gamePlayMusic);
	}

	void stopBackGroundMusic()
	{
		if(isSoundOn)
			gameObject.GetComponent<AudioSource> ().Stop ();
	}

	void playMusic(AudioClip musicClip)
	{
		if (PlayerPrefs.GetInt ("isSoundOn",1) == 1) {
			// Returns early when the requested clip is already playing, so repeated calls don't
			// restart the track.
			if(gameObject.GetComponent<AudioSource> ().clip == musicClip && gameObject.GetComponent<AudioSource> ().isPlaying)
				return;
			stopBackGroundMusic ();
			gameObject.GetComponent<AudioSource> ().clip = musicClip;
			gameObject.GetComponent<AudioSource> ().loop = true;
			gameObject.GetComponent<AudioSource> ().Play ();
		}
	}

	public void playHurdleCollisionSound()
	{
		if (PlayerPrefs.GetInt ("isSoundOn",1) == 1) 
			gameObject.GetComponent<AudioSource> ().PlayOneShot (hurdleCollisionMusic);
	}

	public void toggleSound(bool value)
	{
		isSoundOn = value;
		if(!isSoundOn)
			gameObject.GetComponent<AudioSource> ().Stop ();
		else
		{
			// Turning sound on requests the menu track, whichever scene is loaded.
			playMainMenuMusic();
		}
	}
}
