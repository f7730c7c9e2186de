using System;
using UnityEngine;

[Serializable]
public class BtnBack : MonoBehaviour
{
	public string LevelName;
	public virtual void Start()
	{
	}
	public virtual void Update()
	{
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			LeaveLevel();
		}
	}
	/// <summary>
	/// Escape pressed in Update and a click both end up here, so both leave the same way.
	/// </summary>
	public virtual void OnClick()
	{
		LeaveLevel();
	}
	public virtual void LeaveLevel()
	{
		// LevelName is set in the inspector and must name a scene in the build.
		Application.LoadLevel(LevelName);
	}
	public virtual void Main()
	{
	}
}
