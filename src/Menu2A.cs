/*
 * Drives one level button in the level menu. Update calls ShowObjects every frame; it totals the
 * level's eggs into the label and decides whether the button shows a lock, a buy prompt or the
 * eggs still needed. OnClick uses the resulting isLocked to move to the sub-level menu. When
 * Params3[1] is "1", clicking any level after the first opens the purchase page instead.
 */
using UnityEngine;

public class Menu2A : MonoBehaviour
{
	public string nextMenu;
	public int levelNbr;
	public string levelName;
	public GameObject locker;
	public GameObject buyfull;
	public UILabel lblEggsFound;
 
	public GameObject[] EggNeeded;

    private bool isLocked;
    private string IsLLocal = GlobalVars.Params3[1];

	void OnClick()
	{
		if (!isLocked && levelName != string.Empty)
		{
			GlobalVars.CurrentLevel = levelNbr;
			GlobalVars.CurrentLevelName = levelName;
			GlobalVars.CurrentStatus = GameStatus.Menu3A1;
		}

        // This runs even when the button is locked, so in that mode every level after the first
        // leads to the purchase page.
        if (GlobalVars.Params3[1] == "1" && levelNbr > 0)
            if (GlobalVars.Market == "GooglePlay")
                Application.OpenURL(GlobalVars.GooglePlayPurchaseFullVersion);
	}

	public void ShowObjects()
	{
		int i = 0;
		int eggTotal = 0;
		int eggPrevTotal = 0;
		
		locker.SetActiveRecursively(false);
		// Sums every sub-level, against a fixed displayed maximum of 18.
		for (i=0; i<GlobalVars.MaxNbrfSubLevel; i++)
		   	eggTotal += GlobalVars.Eggs[levelNbr, i];
		   
		lblEggsFound.text = eggTotal  + "/18";
		
		//lock all but the first
		if (levelNbr > 0)
		{
            if (GlobalVars.Params3[1] == "1")
            {
                locker.SetActiveRecursively(false);
                buyfull.SetActiveRecursively(true);
                isLocked = true;
                // These loops count from 8 down to 1, so EggNeeded must hold at least eight
                // entries.
                for (i=8; i>0; i--)
                    EggNeeded[i-1].SetActiveRecursively(false); 
            }				
            else
            {
                buyfull.SetActiveRecursively(false);
				
				//Look how many eggs you got in the previous level
				for (i=0; i<GlobalVars.MaxNbrfSubLevel; i++)
		   			eggPrevTotal += GlobalVars.Eggs[levelNbr - 1, i];
				//Lock new level views if eggs previous level  < eggs needed
                if (eggPrevTotal < GlobalVars.EggsPrevLevelNeeded && !GlobalVars.IsDebug)
                {
                    locker.SetActiveRecursively(true);
                    isLocked = true;
                    // Hides entries 7 down to 8 - eggPrevTotal. With 3 eggs found, entries 7, 6
                    // and 5 are hidden, leaving 0 to 4 visible.
                    for (i=8; i>(8 - eggPrevTotal); i--)
                    {
                        EggNeeded[i-1].SetActiveRecursively(false);
                    }
                }

                //Hide eggs needed if prevLevelTotalEggs >= eggsPrevLevelNeeded
                if (eggPrevTotal >= GlobalVars.EggsPrevLevelNeeded)
                {
                    // Reaching a fourth level whose previous level has enough eggs requests the
                    // rate-me prompt.
                    if (levelNbr == 3) GlobalVars.IsRateMeNeeded = true;
                    for (i=8; i>0; i--)
                    {
                        EggNeeded[i-1].SetActiveRecursively(false);
                    }
                }
            }
		}
		else
		{
            buyfull.SetActiveRecursively(false);
			//Hide eggs if level 1
			for (i=8; i>0; i--)
			{
				EggNeeded[i-1].SetActiveRecursively(false);
			}
		}

		// Runs last, so debug mode overrides any lock set above.
		if (GlobalVars.IsDebug)
		{
			locker.SetActiveRecursively(false);
			isLocked = false;	
			for (i=8; i>0; i--)
			{
				EggNeeded[i-1].SetActiveRecursively(false);
			}
		}
	}
	// Update is called once per frame
	void Update () 
	{
		ShowObjects();		
	}
}
