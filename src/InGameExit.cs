/*
 * Entering the exit trigger saves a better egg count with its times, then always sets menu status
 * and loads SceneEmpty.
 */
using System;
using UnityEngine;

[Serializable]
public class InGameExit : MonoBehaviour
{
	public virtual void OnTriggerEnter(Collider other)
	{
		if (GlobalVars.CurrentEggsFound > GlobalVars.Eggs[GlobalVars.CurrentLevel, GlobalVars.CurrentSubLevelNbr])
		{
			GlobalVars.Eggs[GlobalVars.CurrentLevel, GlobalVars.CurrentSubLevelNbr] = GlobalVars.CurrentEggsFound;
			GlobalVars.CurrentEggsTime[3] = Time.timeSinceLevelLoad;
			int e = 0;
			while (e < 4)
			{
				// Level 2, sublevel 1 writes slots 52 to 55.
				GlobalVars.EggsTime[GlobalVars.CurrentLevel * 24 + GlobalVars.CurrentSubLevelNbr * 4 + e] = GlobalVars.CurrentEggsTime[e];
				++e;
			}
			GlobalVars.instance.SaveEggsTime();
			GlobalVars.instance.SaveEggs();
		}
		GlobalVars.CurrentStatus = GameStatus.Menu3A1;
		Application.LoadLevel("SceneEmpty");
	}
	public virtual void Main()
	{
	}
}
