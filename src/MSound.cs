/*
 * Plays the AudioSource on its own object.
 */
using UnityEngine;

public class MSound : MonoBehaviour {
	public void play() {
		audio.Play();
	}
}
