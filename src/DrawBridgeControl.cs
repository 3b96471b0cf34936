/*
 * Lowers a drawbridge once control is set. It turns the pivot one degree per physics step from
 * 270° until it reaches 360°, and plays the sound clip at most every 0.12 s while it moves.
 */
using UnityEngine;

public class DrawBridgeControl : MonoBehaviour
{
    public bool control;
    public GameObject pivot;
    private float angle = 270f;
    public AudioSource soundFxSource;
    public AudioClip soundClip;
    private float vol;
    private float interval = 0.12f;
    private float _nextPlayTime;

    bool startSound;
    
	void Start ()
    {
        pivot.transform.rotation = Quaternion.Euler(0f, 0f, angle); 
        vol = PlayerPrefs.GetFloat("FXVol");

        soundFxSource = GetComponent<AudioSource>();
	}

    void FixedUpdate()
    {
        // The first step with control true sets the next play time to now, so the first sound
        // plays at once.
        if(control == true && startSound == false)
        {
            _nextPlayTime = Time.time;
            startSound = true;
        }
        
        soundFxSource.volume = vol;

        if (control == true && angle >= 270 && angle <= 359)
        {
            angle = angle + 1f;
            pivot.transform.rotation = Quaternion.Euler(0f, 0f, angle);

   
            if (Time.time >= _nextPlayTime)
            {
                soundFxSource.PlayOneShot(soundClip);
                _nextPlayTime = Time.time + interval;
            }
            
        }
    }
}
