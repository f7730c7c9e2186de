using UnityEngine;

public class Menu2BChkSound : MonoBehaviour 
{
	public UISlider vSlider;
	
	// Use this for initialization
	void Start () 
	{
	}
	// Use this for initialization
	void Awake () 
	{
		// Set in Awake so the saved level is in place before the slider reports its first change.
		vSlider.sliderValue = GlobalVars.SoundLevel;	
	}
	
	// Update is called once per frame
	void Update () 
	{
		
	}

	void OnSliderChange(float val)
	{
		// Only the stored level changes here, and every drag step saves it.
		GlobalVars.SoundLevel = val;
		GlobalVars.instance.SaveParams();	
	}
}
