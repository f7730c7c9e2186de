/*
 * Loads another scene as soon as it starts: the first menu scene when the status is Menu3A1,
 * otherwise the current level by name.
 */
using UnityEngine;

[System.Serializable]
public class MoveToNextScene : MonoBehaviour {

	// Use this for initialization
	public virtual void Start () {
		if (GlobalVars.CurrentStatus==GameStatus.Menu3A1)
			Application.LoadLevel("SceneMenu1");
		else
			Application.LoadLevel(GlobalVars.CurrentLevelName);
	}
	
	// Update is called once per frame
	public virtual void Update () {
	
	}
}
