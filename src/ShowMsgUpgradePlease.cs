/*
 * On start, when the current sub-level number is 2 and the second entry of Params3 is "1", builds
 * an upgrade message with Upgrade and Cancel labels.
 */
using UnityEngine;

[System.Serializable]
public class ShowMsgUpgradePlease : MonoBehaviour {

	public virtual void OnEnable(){
		
	}
	
	public virtual void OnDisable(){
	}
	
	// Use this for initialization
	public virtual void Start () {
	
		if( GlobalVars.CurrentSubLevelNbr==2 && GlobalVars.Params3[1] == "1") {
			string vMsg = "If you enjoy using Dragon Eggs - 3D Maze and want to test your skills in bigger mazes what about upgrading to the full version? This will help us in developping more games. Thanks for your support!";
			string[] lbl = {"Upgrade","Cancel"};
		}
	}
}
