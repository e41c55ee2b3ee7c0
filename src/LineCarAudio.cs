/*
 * Sets the engine sound each frame. Pitch follows LineCarControl.Revs between pitchMin and
 * pitchMax, is scaled by both multipliers, and is then offset by p. SetUpEngineAudioSource sets up
 * the looping clip and starts it.
 */
using UnityEngine;

public class LineCarAudio : MonoBehaviour {
	
	public AudioClip AudioClip;
    LineCarControl lineCarControl;
	public AudioSource source;
	float pitch;
    public float p;

	[Range(0.01f, 1)]
	public float volume = 0.1f;
	public float pitchMultiplier = 1;
	public float pitchMin = 1;
	public float pitchMax = 2;
	public float highPitchMultiplier = 0.25f;
	public float maxRolloffDistance = 500;
	public float dopplerLevel = 1;
	
	void Awake ()
	{
		lineCarControl = GetComponent <LineCarControl> ();
    }
	
	void Update ()
	{
		pitch = LineCarControl.ULerp (pitchMin, pitchMax, lineCarControl.Revs);
		pitch = Mathf.Min (pitchMax, pitch);
            source.pitch = pitch * pitchMultiplier * highPitchMultiplier + p;
	}
	public void SetUpEngineAudioSource (AudioClip clip)
	{
		source.clip = clip;
		source.volume=volume;
		source.loop = true;
		// A random start point keeps several engines from playing the clip in unison.
		source.time = Random.Range (0f, clip.length);
		source.Play ();
		source.minDistance = 5;
		source.maxDistance = maxRolloffDistance;
		// Doppler is forced to 0 here; the dopplerLevel field is not used.
		source.dopplerLevel = 0;
        source.mute = PreviewLabs.PlayerPrefs.GetBool("Mute");
    }
}
