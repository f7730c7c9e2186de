using UnityEngine;

public class Menu2BChkTabRevert : MonoBehaviour 
{
	public GameObject vToggle;
	// Use this for initialization
	void Start () 
	{
	}
	
	// Use this for initialization
	void Awake () 
	{
	}
	
	// Update is called once per frame
	void Update () 
	{
		// The toggle's look is re-derived each frame from the global flag, so any change elsewhere
		// shows too.
		if (GlobalVars.IsTabRevert)
			vToggle.transform.eulerAngles = new Vector3(90,0,0);
		else
			vToggle.transform.eulerAngles = new Vector3(-90,180,0);
	}
	
	void OnClick()
	{
		// The flag is flipped and saved at once, and Update then redraws the toggle.
		GlobalVars.IsTabRevert = !GlobalVars.IsTabRevert;
		GlobalVars.instance.SaveParams();
	}
}
