/*
 * Plays a random clip from vSounds once the audio source has been silent for more than vPauseTime
 * seconds, at the GlobalVars.SoundLevel volume.
 */
using UnityEngine;

public class InGameSound : MonoBehaviour 
{
	public float vPauseTime = 5;
	public AudioClip[] vSounds;
	
	private float vTimer = 0.0f;

    // Use this for initialization
    void Start()
    {
        audio.volume = GlobalVars.SoundLevel;
    }
    
	// Update is called once per frame
	void Update () 
	{
		AudioClip lAudioClip = null;
		
		if (!audio.isPlaying)
		{
			// The pause is counted only after playback ends.
			vTimer += Time.deltaTime;
			if (vSounds.Length > 0 && vTimer > vPauseTime)
			{
				vTimer = 0;
				lAudioClip = vSounds[Random.Range(0, vSounds.Length)];
				audio.clip = lAudioClip;
				audio.Play();
			}
		}
	}
	
}
