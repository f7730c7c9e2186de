/*
 * In its first frame, and whenever GlobalVars.CurrentStatus changes, this asks for the panel of
 * that menu state: 1 for the main menu, 2 for the others. Each frame, once the camera's Menu1Anim
 * clip is not playing, it activates the menu panel chosen by GlobalVars.MenuToShow. It then
 * resets that value to 0, so a panel is activated only once per request.
 */
using UnityEngine;

[System.Serializable]
public class MenuShowingPanel : MonoBehaviour {

	public Camera vCamera;
	public GameObject vPanelMenu1;
	public GameObject vPanelMenu2;
	private bool mStatusSeen;
	private GameStatus mLastStatus;
	
	// Use this for initialization
	public virtual void Start () {
	
	}
	
	// Update is called once per frame
	public virtual void Update () {
		if (!mStatusSeen || GlobalVars.CurrentStatus != mLastStatus) {
			mStatusSeen = true;
			mLastStatus = GlobalVars.CurrentStatus;
			GlobalVars.MenuToShow = GlobalVars.CurrentStatus == GameStatus.Menu1 ? 1 : 2;
		}
		// Value 2 is checked first; resetting to 0 makes the second check fail, so at most one
		// panel is opened per frame.
		if (!vCamera.animation.IsPlaying("Menu1Anim") && GlobalVars.MenuToShow == 2) {
			vPanelMenu2.SetActiveRecursively(true);
			GlobalVars.MenuToShow = 0;
		}
		
		if (!vCamera.animation.IsPlaying("Menu1Anim") && GlobalVars.MenuToShow == 1) {
			vPanelMenu1.SetActiveRecursively(true);
			GlobalVars.MenuToShow = 0;
		}
	}
}
