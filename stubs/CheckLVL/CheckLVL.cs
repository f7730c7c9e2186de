// Stand-in for the Google licence-check plug-in: no licence server. It always refuses: when
// started, it sends OnLVLCheckCompleted with a refusal (never "0") to its own game object.
using UnityEngine;

public class CheckLVL : MonoBehaviour
{
	void Start()
	{
		gameObject.SendMessage("OnLVLCheckCompleted", "561");
	}
}
