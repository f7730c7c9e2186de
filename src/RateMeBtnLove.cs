/*
 * On click, marks the rating prompt as answered with love and saves the params, which makes
 * RateMeModule hide the prompt. It then opens a store page chosen by platform: the iPhone URL on
 * iOS, and the Google Play URL on Android when Market is GooglePlay.
 */
using UnityEngine;

[System.Serializable]
public class RateMeBtnLove : MonoBehaviour {
	
	private string URLToUse = string.Empty;	

	// Use this for initialization
	public virtual void Start () {

	}

	public virtual void OnClick()
	{		
		GlobalVars.IsRateMeLove = true;
		GlobalVars.instance.SaveParams();
		URLToUse = GlobalVars.iPhoneURL;
		
		if (Application.platform == RuntimePlatform.IPhonePlayer)
		{			
			URLToUse = GlobalVars.iPhoneURL;
			Application.OpenURL(URLToUse);
		}	
		
		if (Application.platform == RuntimePlatform.Android)
		{
			if (GlobalVars.Market == "GooglePlay") {
				URLToUse = GlobalVars.GooglePlayURL;
				Application.OpenURL(URLToUse);
			}
			else if (GlobalVars.Market == "Amazon") {
			}
		}		
	}
}
