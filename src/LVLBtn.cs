/*
 * On click, hides the license warning, but only for the GooglePlay market.
 */
using UnityEngine;

public class LVLBtn : MonoBehaviour
{
	void OnClick()
	{
		if (GlobalVars.Market == "GooglePlay")
			GlobalVars.ShowInvalidLicense = false;
	}
}
