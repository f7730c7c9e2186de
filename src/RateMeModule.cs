/*
 * Every frame, shows the rating menu and raises the directional light to full intensity while a
 * rating is needed, no answer has been given, and the market is GooglePlay. Once any answer flag
 * is set, or no rating is needed, it hides the menu and dims the light to 0.3.
 */
using UnityEngine;

[System.Serializable]
public class RateMeModule : MonoBehaviour {

	private string vTitle = "Rate Dragon Eggs";
	private string vMessage = "If you enjoy playing Dragon Eggs, would you mind taking a moment to rate it? It won't take more than a minute. Thanks for your support!";
	
	public GameObject vDirLight;
	public GameObject vRateMeMenu;
	
	// Use this for initialization
	public virtual void Start () {
	
	}
	
	// Update is called once per frame
	public virtual void Update () {
		
		// The No Thanks, Love and Feedback buttons each set one of these flags; any one of them
		// ends the prompt.
		if (GlobalVars.IsRateMeNeeded && !GlobalVars.IsRateMeNoThanks && !GlobalVars.IsRateMeLove && !GlobalVars.IsRateMeFeedback)
		{
			if (GlobalVars.Market == "GooglePlay") {	
				vRateMeMenu.SetActiveRecursively(true);
				vDirLight.light.intensity = 1.0f;
			}
			else if (GlobalVars.Market == "Amazon") {
				
			}
		}
		else
		{
			vRateMeMenu.SetActiveRecursively(false);
			vDirLight.light.intensity = 0.3f;
		}
	}
}
