/*
 * Callback targets that log and play the attached AudioSource at a volume parsed from a numeric
 * string, or turn the renderer yellow.
 */
using UnityEngine;

public class CallbackExample : MonoBehaviour {
	
	void PlaySound(string volume) {
		Debug.Log ("called back");
		GetComponent<AudioSource>().volume = float.Parse(volume);
		GetComponent<AudioSource>().Play();
	}
	
	void ChangeToYellow() {
		renderer.material.color = Color.yellow;
	}
}
