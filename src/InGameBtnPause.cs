/*
 * Escape or a click leaves the level the same way: status becomes Menu3A1 and SceneMenu1 loads.
 */
using System;
using UnityEngine;

[Serializable]
public class InGameBtnPause : MonoBehaviour
{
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
	public virtual void OnClick()
	{
		LeaveLevel();
	}
	public virtual void LeaveLevel()
	{
		GlobalVars.CurrentStatus = GameStatus.Menu3A1;
		Application.LoadLevel("SceneMenu1");
	}
	public virtual void Main()
	{
	}
}
