/*
 * On start, when the current sub-level number is 2 and the second entry of Params3 is "1", builds
 * an upgrade message with Upgrade and Cancel labels, which OnGUI shows until one is clicked.
 * Upgrade asks Google Play for the in-app upgrade.
 */
using UnityEngine;

[System.Serializable]
public class ShowMsgUpgradePlease : MonoBehaviour {

	private string vMsg;
	private string[] lbl;

	public virtual void OnEnable(){
		
	}
	
	public virtual void OnDisable(){
	}
	
	// Use this for initialization
	public virtual void Start () {
	
		if( GlobalVars.CurrentSubLevelNbr==2 && GlobalVars.Params3[1] == "1") {
			vMsg = "If you enjoy using Dragon Eggs - 3D Maze and want to test your skills in bigger mazes what about upgrading to the full version? This will help us in developping more games. Thanks for your support!";
			lbl = new string[] {"Upgrade","Cancel"};
		}
	}

	public virtual void OnGUI () {
		if (vMsg == null) return;
		GUI.Label(new Rect(10, 80, 400, 100), vMsg);
		if (GUI.Button(new Rect(10, 190, 120, 40), lbl[0])) {
			if (GlobalVars.Market == "GooglePlay")
				GlobalVars.instance.PuchaseGooglePlayUpgrade();
			vMsg = null;
		}
		if (GUI.Button(new Rect(140, 190, 120, 40), lbl[1]))
			vMsg = null;
	}
}
