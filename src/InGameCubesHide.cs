/*
 * Unity callbacks with empty bodies; becoming invisible changes nothing.
 */
using System;
using UnityEngine;

[Serializable]
public class InGameCubesHide : MonoBehaviour
{
	public virtual void OnBecameInvisible()
	{
	}
	public virtual void Main()
	{
	}
}
