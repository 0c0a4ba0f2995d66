/*
 * Coroutine shows the attached GUIText with a given message and hides it again four seconds later.
 */
using UnityEngine;
using System.Collections;

public class ShowCollisionText : MonoBehaviour {

	private IEnumerator HandleShowCollisionText(string message) {
		GUIText guiCollisionText = GetComponent<GUIText>();
		guiCollisionText.text = message;
		if (!guiCollisionText.enabled) {
			guiCollisionText.enabled = true;
		}
		yield return new WaitForSeconds(4);
		guiCollisionText.enabled = false;
	}
}
