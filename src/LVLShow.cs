using UnityEngine;

public class LVLShow : MonoBehaviour
{

	public GameObject vLVLWarning;

	// Update is called once per frame
	void Update () 
	{
		if (GlobalVars.ShowInvalidLicense == true)
		{
			vLVLWarning.SetActiveRecursively(true);
		}
		else
			vLVLWarning.SetActiveRecursively(false);
	}
	
	void OnLVLCheckCompleted(string LicenseValue)
	{
#if UNITY_ANDROID && !NO_LVL && !UNITY_EDITOR
CheckLVL.instance.allowAccess();
#endif
		
		if (LicenseValue != "0") 
		{
			GlobalVars.ShowInvalidLicense = true;
			GlobalVars.Params3[1] = "1";
			GlobalVars.instance.SaveParams3();
		}
		else
		{
			GlobalVars.ShowInvalidLicense = false;
			if (GlobalVars.Params3[2] == "0") 
			{
				GlobalVars.Params3[1] = "0";
				GlobalVars.instance.SaveParams3();
			}
			
		}
	
	}
}
