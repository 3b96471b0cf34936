/*
 * Plays the assigned clip through SoundFXManager when a UI button calls it.
 */
using UnityEngine;

public class SoundEffectButton : MonoBehaviour {

public AudioClip soundFX;
	public void PlaySoundEffect () {
		SoundFXManager.instance.PlaySingle(soundFX);
	}
}
