using UnityEngine;
using System.Collections;

public class WinGame : MonoBehaviour {

	//Just simple references used in the script.
	public GameObject winSequence;
	public GUITexture fader;
	
	//The prize. This isn't compulsory but it adds a little something. 
	// Just trigger it using the .play(); function if you want it.
	public AudioClip winClip; 
	
	// PowerCell sends CellPickup to the player that picks up the cell; it starts the win sequence.
	void CellPickup()
	{
		StartCoroutine(GameOver());
	}

	// Use a corutine to control the playing of your scenes/sounds
	// It's best if you have either some sort of crazy space effect or
	// a proper win scene. In this case the animation plays the log off 
	// script which is handled in a separate script. 
	IEnumerator GameOver()
	{
		// PlayClipAtPoint uses its own temporary source, so the clip plays on even if this object
		// goes away.
		AudioSource.PlayClipAtPoint(winClip, transform.position);
		Instantiate(winSequence);
		// You will have to use your own values here depending on audio and animations.
		// This just delays the next event to give your sound and animation effect
		// time to play out. Don't make it too long.
		yield return new WaitForSeconds(8);
		// Added 8 s after the sequence starts, so the fade comes last.
		Instantiate(fader);
	}

}
