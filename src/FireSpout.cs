/*
 * Runs a fire-spout particle effect on a timer: emission is on for 5 seconds, then off for 3.5
 * seconds, over and over. Each time it ignites, a clip plays at the volume stored in PlayerPrefs
 * "FXVol". fireOn and the two deadline fields form a two-state machine that Update drives from
 * Time.time.
 */
using UnityEngine;

public class FireSpout : MonoBehaviour {

    bool fireOn;
    float _timeOn;
    float _timeOff;
    private AudioSource source;
    public AudioClip clip;
    float vol;

    // Use this for initialization
    void Start () {
        fireOn = false;
        _timeOn = 0f;
        // A zero off-deadline makes the first Update ignite at once.
        _timeOff = 0f;
        source = GetComponent<AudioSource>();
        // GetFloat returns 0 when the key is unset, which leaves the spout silent.
        vol = PlayerPrefs.GetFloat("FXVol");
    }
	
	// Update is called once per frame
	void Update () {

        // Example: it ignites at t=10, goes out at 15 and ignites again at 18.5. Setting the
        // deadline 5 seconds ahead keeps the second check from firing in the same frame.
        if(!fireOn && Time.time >= _timeOff)
        {
            ParticleSystem fire = GetComponent<ParticleSystem>();
            var em = fire.emission;
            em.enabled = true;
            fireOn = true;
            _timeOn = Time.time + 5f;
            source.volume = vol;
            source.PlayOneShot(clip);
        }

        if(fireOn && Time.time >= _timeOn)
        {
            ParticleSystem fire = GetComponent<ParticleSystem>();
            var em = fire.emission;
            em.enabled = false;
            fireOn = false;
            _timeOff = Time.time + 3.5f;
        }
	}
}
