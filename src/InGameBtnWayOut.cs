/*
 * A click runs Solve and Refresh on the InGameGenLab found on vPlane, clears CanUseSol so the map
 * view keeps the button hidden, and hides this button.
 */
using System;
using UnityEngine;

[Serializable]
public class InGameBtnWayOut : MonoBehaviour
{
	public GameObject vPlane;
	InGameGenLab vScriptLabyrinth;
	public virtual void Start()
	{
		vScriptLabyrinth = (InGameGenLab)vPlane.GetComponent(typeof(InGameGenLab));
	}
	public virtual void OnClick()
	{
		vScriptLabyrinth.Solve();
		GlobalVars.IsSolutionPlaying = true;
		GlobalVars.CanUseSol = false;
		vScriptLabyrinth.Refresh();
		gameObject.SetActiveRecursively(false);
	}
	public virtual void Main()
	{
	}
}
