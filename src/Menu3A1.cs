/*
 * Drives one sub-level button. Update calls ShowObjects each frame, which shows one to three eggs
 * for the stored count. It shows a lock when the previous sub-level has no egg, and a buy prompt
 * past sub-level 2 when Params3[1] is "1". OnClick applies the same rules to decide between
 * loading the sub-level, after resetting the per-run egg globals, and opening the purchase page.
 */
using UnityEngine;

public class Menu3A1 : MonoBehaviour
{
	public int levelSize;
	public GameObject egg1;
	public GameObject egg2;
	public GameObject egg3;
	public GameObject locker;
	public GameObject buyfull;
	
    public int SubLevelNbr;
	private int i;
	
	private string IsLLocal = GlobalVars.Params3[1];

	void OnClick()
	{
		if (GlobalVars.Params3[1] == "1")
		{
			if (SubLevelNbr <=2  )
			{
				// In this mode only sub-levels 0 to 2 play, after an interstitial ad if one is
				// ready, and the scene named by CurrentLevelName is loaded directly.
				if  (AdMobAndroid.isInterstitalReady())
     				AdMobAndroid.displayInterstital();
     			
     			GlobalVars.MaxSize = levelSize;
                GlobalVars.CurrentSubLevelNbr = SubLevelNbr;
                GlobalVars.CurrentEggsFound = 0;
                for (i=0;i<4;i++) GlobalVars.CurrentEggsTime[i] = 0;
                Application.LoadLevel(GlobalVars.CurrentLevelName);
			}	
			else
			{
				if (GlobalVars.Market == "GooglePlay")
					Application.OpenURL(GlobalVars.GooglePlayPurchaseFullVersion);
			}
		}
		else
		{
            // SubLevelNbr == 0 is tested first so the SubLevelNbr-1 index is never evaluated as
            // -1.
            if (SubLevelNbr == 0 || GlobalVars.Eggs[GlobalVars.CurrentLevel, SubLevelNbr-1] > 0 || GlobalVars.IsDebug)
            {
                //Set size of the level (xval of bush to create)
                GlobalVars.MaxSize = levelSize;
                GlobalVars.CurrentSubLevelNbr = SubLevelNbr;
                GlobalVars.CurrentEggsFound = 0;
                for (i=0;i<4;i++) GlobalVars.CurrentEggsTime[i] = 0;
                GlobalVars.CurrentStatus = GameStatus.Playing;
                Application.LoadLevel("SceneEmpty");
            }	
        }
	}
	

	public void ShowObjects()
	{
		// Everything is hidden first because this runs every frame and must undo the previous
		// frame's state.
		egg1.SetActiveRecursively(false);
		egg2.SetActiveRecursively(false);
		egg3.SetActiveRecursively(false);
		locker.SetActiveRecursively(false);
		buyfull.SetActiveRecursively(false);
		
	    if (GlobalVars.Eggs[GlobalVars.CurrentLevel, SubLevelNbr] >= 1)
			egg1.SetActiveRecursively(true);
		if (GlobalVars.Eggs[GlobalVars.CurrentLevel, SubLevelNbr] >= 2)
			egg2.SetActiveRecursively(true);
		if (GlobalVars.Eggs[GlobalVars.CurrentLevel, SubLevelNbr] >= 3)
			egg3.SetActiveRecursively(true);
		
		//if prev has no egg then lock
		if (SubLevelNbr > 0) 
			if (GlobalVars.Eggs[GlobalVars.CurrentLevel, SubLevelNbr-1] == 0) 
				if (!GlobalVars.IsDebug)
					locker.SetActiveRecursively(true);

        // Runs after the lock check so that, in this mode, the buy prompt replaces both the lock
        // and the eggs.
        if (GlobalVars.Params3[1] == "1" && SubLevelNbr > 2)
        {
			locker.SetActiveRecursively(false);
			egg1.SetActiveRecursively(false);
			egg2.SetActiveRecursively(false);
			egg3.SetActiveRecursively(false);
			buyfull.SetActiveRecursively(true);			
        }			
	}
	// Update is called once per frame
	void Update () 
	{
		ShowObjects();		
	}
	
}
