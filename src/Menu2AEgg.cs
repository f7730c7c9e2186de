using UnityEngine;

public class Menu2AEgg : MonoBehaviour {

	public GameObject vGoblin;

	// Use this for initialization
	void Start () 
	{
	
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}
	
	/// <summary>
	/// Flips the goblin between facing 180 and 90 degrees and stops its walk.
	/// </summary>
	void OnClick()
	{
		vGoblin.animation.Play("idle");	
		Vector3 lRot = vGoblin.transform.eulerAngles;
		if (vGoblin.transform.eulerAngles.y < 170)
			lRot.y = 180;
		else
			lRot.y = 90;
		vGoblin.transform.eulerAngles = lRot;
	}
}
