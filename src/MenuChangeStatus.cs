using UnityEngine;

public class MenuChangeStatus : MonoBehaviour 
{
	public GameStatus vNewStatus;

	// Use this for initialization
	void Start () 
	{
	}
	
	// Update is called once per frame
	void Update () 
	{
	}

	/// <summary>
	/// The new status is only stored here, so the screen changes wherever CurrentStatus is read.
	/// </summary>
	void OnClick()
	{
		GlobalVars.CurrentStatus = vNewStatus;
	}
}
