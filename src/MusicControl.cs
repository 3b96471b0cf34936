/*
 * Keeps the music volume saved in PlayerPrefs under "MusicVol". Start applies the saved value to
 * the slider and the AudioSource, and each slider change updates both the source and the saved
 * value.
 */
using UnityEngine;
using UnityEngine.UI;

public class MusicControl : MonoBehaviour {

    AudioSource player;
    public Slider musicVolume;
    float vol;

	// Use this for initialization
	void Start () {
        musicVolume.onValueChanged.AddListener(delegate { ChangeMusicVolume(); });
        player = GetComponent<AudioSource>();
        // PlayerPrefs returns 0 when the key has never been saved, so a first run starts silent.
        vol = PlayerPrefs.GetFloat("MusicVol");
        musicVolume.value = vol;
        player.volume = vol;

    }

    public void ChangeMusicVolume()
    {
        player.volume = musicVolume.value;
        PlayerPrefs.SetFloat("MusicVol", musicVolume.value);
    }

}
