/*
 * Switches a level between the first-person view and an overhead map view, changing cameras, fog,
 * the map panel and the in-game buttons together.
 */
using System;
using UnityEngine;

[Serializable]
public class InGameBtnMap : MonoBehaviour
{
	public Camera firstCam;
	public Camera flyCam;
	public Camera topCam;
	public GameObject vBtnExit;
	public GameObject vBtnMap;
	public GameObject vBtnSol;
	public GameObject vPanelMap;
	public virtual void Start()
	{
		// Only a button outside the map panel resets the view: the panel is hidden and firstCam
		// left as the sole enabled camera.
		if (transform.parent.name != vPanelMap.name)
		{
			vPanelMap.SetActiveRecursively(false);
			firstCam.enabled = true;
			flyCam.enabled = false;
			topCam.enabled = false;
		}
	}
	public virtual void OnClick()
	{
		if (GlobalVars.CurrentStatus == GameStatus.Playing)
		{
			// While playing, ActiveView alternates 0 and 1: view 1 enables topCam and the map
			// panel with fog off, and view 0 restores the solution button only while CanUseSol is
			// true.
			GlobalVars.ActiveView = (GlobalVars.ActiveView + 1) % 2;
			switch (GlobalVars.ActiveView)
			{
				case 0:
				{
					firstCam.enabled = true;
					vBtnExit.SetActiveRecursively(true);
					vBtnMap.SetActiveRecursively(true);
					if (GlobalVars.CanUseSol)
					{
						vBtnSol.SetActiveRecursively(true);
					}
					vPanelMap.SetActiveRecursively(false);
					flyCam.enabled = false;
					RenderSettings.fog = true;
					topCam.enabled = false;
					break;
				}
				case 1:
				{
					firstCam.enabled = false;
					vBtnExit.SetActiveRecursively(false);
					vBtnSol.SetActiveRecursively(false);
					vPanelMap.SetActiveRecursively(true);
					flyCam.enabled = false;
					RenderSettings.fog = false;
					topCam.enabled = true;
					vBtnMap.SetActiveRecursively(false);
					break;
				}
				case 2:
				{
					firstCam.enabled = false;
					flyCam.enabled = true;
					topCam.enabled = false;
					break;
				}
			}
		}
	}
	public virtual void Main()
	{
	}
}
