/*
 * On start, copies the stored music level into this object's AudioSource volume; later changes to
 * the setting are not applied.
 */
using UnityEngine;

[System.Serializable]
public class SetMusicVolume : MonoBehaviour {

	// Use this for initialization
	public virtual void Start () {	
		this.audio.volume = GlobalVars.MusicLevel;
	}
	
	// Update is called once per frame
	public virtual void Update () {
	
	}
}
