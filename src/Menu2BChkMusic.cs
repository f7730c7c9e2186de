using UnityEngine;

public class Menu2BChkMusic : MonoBehaviour 
{
	public UISlider vSlider;
	public GameObject vMusic;

	// Use this for initialization
	void Start () 
	{
	}
	// Use this for initialization
	void Awake () 
	{
		// Set in Awake so the saved level is in place before the slider reports its first change.
		vSlider.sliderValue = GlobalVars.MusicLevel;	
	}

	
	// Update is called once per frame
	void Update () 
	{
		
	}

	void OnSliderChange(float val)
	{
		GlobalVars.MusicLevel = val;
 		// Music volume applies at once, and every drag step saves the settings.
 		vMusic.audio.volume = GlobalVars.MusicLevel;	
		GlobalVars.instance.SaveParams();	
	}
}
