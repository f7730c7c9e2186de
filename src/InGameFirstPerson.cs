/*
 * Touching an InGameEgg plays the sound at SoundLevel, hides the egg, records its pickup time and
 * shows the matching HUD egg.
 */
using System;
using UnityEngine;

[Serializable]
public class InGameFirstPerson : MonoBehaviour
{
	public GameObject HUDEgg1;
	public GameObject HUDEgg2;
	public GameObject HUDEgg3;
	public virtual void OnTriggerEnter(Collider other)
	{
		if (other.tag == "InGameEgg")
		{
			audio.volume = GlobalVars.SoundLevel;
			audio.Play();
			other.gameObject.SetActiveRecursively(false);
			// The count before incrementing is the slot, so eggs one to three fill
			// CurrentEggsTime[0] to [2], leaving [3] for InGameExit.
			GlobalVars.CurrentEggsTime[GlobalVars.CurrentEggsFound] = Time.timeSinceLevelLoad;
			++GlobalVars.CurrentEggsFound;
			if (GlobalVars.CurrentEggsFound == 1)
			{
				HUDEgg1.SetActiveRecursively(true);
			}
			if (GlobalVars.CurrentEggsFound == 2)
			{
				HUDEgg2.SetActiveRecursively(true);
			}
			if (GlobalVars.CurrentEggsFound == 3)
			{
				HUDEgg3.SetActiveRecursively(true);
			}
		}
	}
	public virtual void Start()
	{
		HUDEgg1.SetActiveRecursively(false);
		HUDEgg2.SetActiveRecursively(false);
		HUDEgg3.SetActiveRecursively(false);
	}
	public virtual void Update()
	{
	}
	public virtual void Main()
	{
	}
}
