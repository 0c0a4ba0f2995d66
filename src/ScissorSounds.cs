/*
 * Plays the scissor lift's looping sounds from keyboard and axis input, choosing between paired
 * clips by platform height. Update reads the world Y of the child platform_back into the shared
 * platformHeight field, then calls one handler per sound group, each only when its first
 * AudioSource is assigned.
 */
using UnityEngine;

public class ScissorSounds : MonoBehaviour {

	public AudioSource MoveWhileDownAudio;
	public AudioSource MoveWhileUpAudio;
	public AudioSource PlatformUpAudio;
	public AudioSource PlatformDownAudio;
	public AudioSource LiftUpAudio;
	public AudioSource LiftUpFullAudio;
	public AudioSource HornAudio;

	private float platformHeight;
	
	// Update is called once per frame
	void Update () {
		platformHeight = gameObject.transform.Find ("platform_back").position.y;
		
		if (MoveWhileDownAudio) { ProcessMovementAudio (MoveWhileDownAudio, MoveWhileUpAudio); }
		if (LiftUpAudio) { ProcessPlatformUpAudio (LiftUpAudio, LiftUpFullAudio); }
		if (PlatformDownAudio) { ProcessPlatformDownAudio (PlatformDownAudio); }
		if (HornAudio) { ProcessHornAudio (HornAudio); }
	}
	
	private void ProcessMovementAudio(AudioSource AudioDown, AudioSource AudioUp) {
		// Height 11 splits the clips: at 11 or below the down clip loops, above it the up clip
		// loops, and starting one stops the other.
		if (HasVerticalMovement () && platformHeight <= 11f) {
			if (!AudioDown.isPlaying) {
				AudioUp.Stop ();
				AudioDown.Play ();
				AudioDown.loop = true;
			}
		}
		
		else if (HasVerticalMovement () && platformHeight > 11f) {
			if (!AudioUp.isPlaying) {
				AudioDown.Stop ();
				AudioUp.Play ();
				AudioUp.loop = true;
			}
		}
		
		else if (!HasVerticalMovement ()) {
			AudioDown.Stop ();
			AudioUp.Stop ();
		}
	}
	
	private void ProcessPlatformUpAudio(AudioSource AudioUp, AudioSource AudioUpFull) {
		// Same split for the U key: e.g. at height 12 only LiftUpFullAudio loops; releasing U
		// stops both.
		if (Input.GetKey ("u") && platformHeight <= 11f) {
			if (!AudioUp.isPlaying) {
				AudioUpFull.Stop ();
				AudioUp.Play ();
				AudioUp.loop = true;
			}
		}
		
		else if (Input.GetKey ("u") && platformHeight > 11f) {
			if (!AudioUpFull.isPlaying) {
				AudioUp.Stop ();
				AudioUpFull.Play ();
				AudioUpFull.loop = true;
			}
		}
		
		else if (Input.GetKey ("u") == false) {
			AudioUpFull.Stop ();
			AudioUp.Stop ();
		}
	}

	private void ProcessPlatformDownAudio(AudioSource AudioDown) {
		// GetKeyDown is true only on the press frame, so the loop starts only if D is pressed
		// while the Vertical axis is idle; releasing D stops it.
		if (Input.GetKeyDown ("d") && (!HasVerticalMovement())) {
			if (!AudioDown.isPlaying) {
				AudioDown.Play ();
				AudioDown.loop = true;
			}
		}
		
		else if (Input.GetKeyUp ("d")) {
			AudioDown.Stop ();
		}
	}

    private void ProcessHornAudio(AudioSource AudioHorn)
    {
        if (Input.GetKey("f"))
        {
            if (!AudioHorn.isPlaying)
            {
                AudioHorn.Play();
                AudioHorn.loop = true;
            }
        }

        else if (Input.GetKeyUp("f"))
        {
            // Releasing F only clears looping, so the horn plays its current clip to the end.
            AudioHorn.loop = false;
        }
    }

    private bool HasVerticalMovement() {
		return (Mathf.Abs (Input.GetAxis ("Vertical")) > Mathf.Epsilon);
	}
}
