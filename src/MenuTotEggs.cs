/*
 * On Awake, sums egg counts from GlobalVars.Eggs and writes the sum into the label, followed by a
 * fixed total. It runs only once, so eggs found later are not shown until the object is recreated.
 */
using UnityEngine;

[System.Serializable]
public class MenuTotEggs : MonoBehaviour {
	
	public UILabel lblTotEgssFound;
	public bool IsGrandTotal = true;
	
	// Use this for initialization
	public virtual void Start () {
	}
	
	// Update is called once per frame
	public virtual void Update () {
	}
	
	public virtual void Awake() {
		int totEggs = 0;
		
		// The grand total sums over both levels and sub-levels; otherwise only the sub-levels of
		// CurrentLevel are added.
		if (this.IsGrandTotal) {
			for(int i=0; i<GlobalVars.MaxNbrOfLevel; i++) {
				for(int j=0;j<GlobalVars.MaxNbrfSubLevel;j++) {
					totEggs+= GlobalVars.Eggs[i,j];
				}
			} 

			this.lblTotEgssFound.text = totEggs.ToString() + "/90";
			
		} else {	
			for(int j=0;j<GlobalVars.MaxNbrfSubLevel;j++) {
				totEggs+= GlobalVars.Eggs[GlobalVars.CurrentLevel,j];
			}			
			this.lblTotEgssFound.text = totEggs.ToString() + "/18";
		}
	}
}
