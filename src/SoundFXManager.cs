using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Plays the one-shot sound effects of the scene through its AudioSource and keeps the effects
/// volume in PlayerPrefs FXVol, the way MusicControl keeps MusicVol.
/// </summary>
public class SoundFXManager : MonoBehaviour {

    public static SoundFXManager instance;
    public Slider fxVolume;
    AudioSource efxSource;

    // Set up in Awake, since SoundEffectAwake plays through it from its own Awake.
    void Awake () {
        instance = this;
        efxSource = GetComponent<AudioSource>();
        efxSource.volume = PlayerPrefs.GetFloat("FXVol");
    }

    void Start () {
        if (fxVolume != null) {
            fxVolume.onValueChanged.AddListener(delegate { ChangeFXVolume(); });
            fxVolume.value = efxSource.volume;
        }
    }

    public void PlaySingle (AudioClip clip) {
        efxSource.clip = clip;
        efxSource.Play();
    }

    public void ChangeFXVolume () {
        efxSource.volume = fxVolume.value;
        PlayerPrefs.SetFloat("FXVol", fxVolume.value);
    }
}
