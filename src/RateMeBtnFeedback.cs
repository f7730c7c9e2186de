/*
 * When clicked, marks the rating prompt as answered with feedback, which makes RateMeModule hide
 * it, saves the params, then opens the support URL.
 */
using UnityEngine;

[System.Serializable]
public class RateMeBtnFeedback : MonoBehaviour {

	// Use this for initialization
	public virtual void Start () {

	}
	
	// Update is called once per frame
	public virtual void Update () {
		
	}
	
	public virtual void OnClick()
	{		
		GlobalVars.IsRateMeFeedback = true;
		GlobalVars.instance.SaveParams();
		
		Application.OpenURL(GlobalVars.SupportURL);
		
	}
}
