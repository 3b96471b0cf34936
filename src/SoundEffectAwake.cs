/*
 * Plays the assigned clip through SoundFXManager as soon as the object wakes.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class SoundEffectAwake : MonoBehaviour {

public AudioClip soundFX;
	void Awake () {
		SoundFXManager.instance.PlaySingle(soundFX);
	}
}
