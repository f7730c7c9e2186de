// Stand-in for the NGUI UI kit: the label, the slider and the sound helper that the scripts use.
// Clicks and slider changes reach the scripts as OnClick and OnSliderChange, sent by the start.
using UnityEngine;

public class UILabel : MonoBehaviour
{
	public string text = "";
}

public class UISlider : MonoBehaviour
{
	public float sliderValue = 1;
}

public static class NGUITools
{
	static AudioSource mSource;

	/// <summary>Plays the clip through one AudioSource of its own.</summary>
	public static AudioSource PlaySound(AudioClip clip, float volume)
	{
		if (!mSource) mSource = new GameObject("NGUITools sound").AddComponent<AudioSource>();
		mSource.clip = clip;
		mSource.volume = volume;
		mSource.Play();
		return mSource;
	}
}
