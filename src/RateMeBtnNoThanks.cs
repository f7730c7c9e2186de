/*
 * On click, marks the rating prompt as declined and saves the params; RateMeModule then keeps the
 * prompt hidden.
 */
using UnityEngine;

[System.Serializable]
public class RateMeBtnNoThanks : MonoBehaviour {

	// Use this for initialization
	public virtual void Start () {

	}
	
	// Update is called once per frame
	public virtual void Update () {
		
	}
	
	public virtual void OnClick()
	{		
		GlobalVars.IsRateMeNoThanks = true;
		GlobalVars.instance.SaveParams();
		
	}
}
