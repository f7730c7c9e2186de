/*
 * Plays one of three short menu sequences when the dragon is clicked. OnClick picks zzAnim at
 * random, and InitAnim places the gnome and starts the dragon's fireBreath or aerialattack clip.
 * Update then calls Anim1, Anim2 or Anim3 every frame. These set the gnome's position and rotation
 * as straight-line functions of that clip's normalizedTime, and they switch the fire and egg on
 * and off. When the clip stops, the running Anim method resets the scene and clears
 * isAlreadyPlaying so the next click is accepted.
 */
using UnityEngine;

public class Menu1Dragon : MonoBehaviour 
{
	public GameObject vDragonFire;
	public GameObject vGnomeLeft;
	public GameObject vGoblinLeft;
	public GameObject vEgg1;	
	public AudioClip audioClip;

	/// <summary>
	/// Starts at 1, so Update runs Anim1 from the first frame, before any click.
	/// </summary>
	private int zzAnim = 1; 
	/// <summary>
	/// Cleared by InitAnim and set when the fire sound starts, so each sequence plays the sound at
	/// most once.
	/// </summary>
	private bool isSoundPlaying;
	/// <summary>
	/// Set by OnClick and cleared when the Anim method sees its clip stop; clicks in between are
	/// ignored.
	/// </summary>
	private bool isAlreadyPlaying;
	
	/// <summary>
	/// Puts fireBreath and aerialattack on layer 1 as one-shot clips so they play over the looping
	/// idle, then starts both the dragon and the goblin on idle.
	/// </summary>
	public void Main()
	{
		animation.wrapMode = WrapMode.Loop;
		vGoblinLeft.animation.wrapMode = WrapMode.Loop;
		animation["fireBreath"].wrapMode = WrapMode.Once;
		animation["fireBreath"].layer = 1;
		animation["aerialattack"].wrapMode = WrapMode.Once;
		animation["aerialattack"].layer = 1;
		animation.Stop();
		vGoblinLeft.animation.Stop();
		animation.CrossFade("idle");
		vGoblinLeft.animation.CrossFade("idle");
	}	

	// Update is called once per frame
	void Update () 
	{
		if (zzAnim == 1) this.Anim1();
		if (zzAnim == 2) this.Anim2();
		if (zzAnim == 3) this.Anim3();
	}

	public void OnClick () 
	{
		if (isAlreadyPlaying) return;
		isAlreadyPlaying = true;
		// The integer Random.Range excludes its upper bound, so this yields 1, 2 or 3.
		zzAnim = Random.Range(1,4);
		this.InitAnim();
	}	

	public void InitAnim()
	{
		isSoundPlaying = false;
		if (zzAnim == 1)
		{
			//set position gnome left to start points 1 (-2,-0.85)
			Vector3 lPos = vGnomeLeft.transform.position;
			lPos.x = -2;
			lPos.y = -0.85f;
			vGnomeLeft.transform.position = lPos;
			Vector3 lRot = vGnomeLeft.transform.eulerAngles;
			lRot.y = 0;
			vGnomeLeft.transform.eulerAngles = lRot;
			vGoblinLeft.animation.CrossFade("run");
			//set position dragon to end points -- always the same for each anim
			Vector3 lDragonPos = transform.position;
			lDragonPos.y = -0.75f;
			transform.position = lDragonPos;
			animation.CrossFade("fireBreath");			
		}		
		// Case 3 starts the gnome at x -0.2, turned to 90 degrees, with the goblin stopped; Anim3
		// then moves the gnome in y first.
		if (zzAnim == 3)
		{
			//set position gnome left to start points 1 (-0.2,-0.85)
			Vector3 lPos = vGnomeLeft.transform.position;
			lPos.x = -0.2f;
			lPos.y = -0.85f;
			vGnomeLeft.transform.position = lPos;
			Vector3 lRot = vGnomeLeft.transform.eulerAngles;
			lRot.y = 90;
			vGnomeLeft.transform.eulerAngles = lRot;
			vGoblinLeft.animation.Stop();
			//set position dragon to end points -- always the same for each anim
			Vector3 lDragonPos = transform.position;
			lDragonPos.y = -0.75f;
			transform.position = lDragonPos;
			animation.CrossFade("fireBreath");	
		}
		// Case 2 plays aerialattack and, unlike the other cases, leaves the dragon's height as it
		// is.
		if (zzAnim == 2)
		{
			//set position gnome left to start points 1 (-2,-0.85)
			Vector3 lPos = vGnomeLeft.transform.position;
			lPos.x = -2;
			lPos.y = -0.85f;
			vGnomeLeft.transform.position = lPos;
			Vector3 lRot = vGnomeLeft.transform.eulerAngles;
			lRot.y = 0;
			vGnomeLeft.transform.eulerAngles = lRot;
			vGoblinLeft.animation.CrossFade("run");
			animation.CrossFade("aerialattack");
			
		}
		
	}

	/// <summary>
	/// Maps aerialattack's normalizedTime onto the gnome in three segments: x goes from -2 to -0.2
	/// up to 0.5, the gnome turns from 0 to 180 degrees up to 0.55, then x goes from -0.2 back to
	/// -2 at 1.0.
	/// </summary>
	public void Anim2 ()
	{
		if (animation["aerialattack"].normalizedTime < 0.5f)
		{
			float lV1 = -2;
			float lV2 = 0;
			float lR1 = -0.2f;
			float lR2 = 0.5f;
			
			// Each segment is the line through (lV2, lV1) and (lR2, lR1) as (time, value). Here
			// the ratio is 1.8/0.5 = 3.6, so t 0.25 gives 3.6 * 0.25 - 2 = -1.1.
			float lRatio = (lR1 - lV1) / (lR2 - lV2);
			
			float lVal = lRatio * animation["aerialattack"].normalizedTime + (lV1 - lRatio * lV2);
			
			Vector3 lPos = vGnomeLeft.transform.position;
			lPos.x = lVal;
			vGnomeLeft.transform.position = lPos;
		}

		// Ratio 180/0.05 = 3600, so t 0.525 gives 90 degrees; the egg is hidden within this
		// window.
		if (animation["aerialattack"].normalizedTime >= 0.5f && animation["aerialattack"].normalizedTime < 0.55f)
		{
			vEgg1.SetActiveRecursively(false);
			
			float lV1 = 0;
			float lV2 = 0.5f;
			float lR1 = 180;
			float lR2 = 0.55f;
			
			float lRatio = (lR1 - lV1) / (lR2 - lV2);
			
			float lVal = lRatio * animation["aerialattack"].normalizedTime + (lV1 - lRatio * lV2);
			
			Vector3 lRot = vGnomeLeft.transform.eulerAngles;
			lRot.y = lVal;
			vGnomeLeft.transform.eulerAngles = lRot;
		}
		
		// Ratio -1.8/0.45 = -4 with offset 2.0, so t 0.775 gives -1.1 and t 1 gives -2.
		if (animation["aerialattack"].normalizedTime >= 0.55f)
		{
			float lV1 = -0.2f;
			float lV2 = 0.55f;
			float lR1 = -2;
			float lR2 = 1;
			
			float lRatio = (lR1 - lV1) / (lR2 - lV2);
			
			float lVal = lRatio * animation["aerialattack"].normalizedTime + (lV1 - lRatio * lV2);
			
			Vector3 lPos = vGnomeLeft.transform.position;
			lPos.x = lVal;
			vGnomeLeft.transform.position = lPos;
					
		}
		
		// From 0.8 on, this block and the next both run each frame, turning the fire on and
		// straight off again; isSoundPlaying keeps that from restarting the sound.
		if (animation["aerialattack"].normalizedTime >= 0.35f)
		{
			if (!vDragonFire.active)
			{
				if (!isSoundPlaying) 
				{
					isSoundPlaying = true;
					NGUITools.PlaySound(audioClip, GlobalVars.SoundLevel);
				}
				vDragonFire.SetActiveRecursively(true);								
			}
		}		
		
		if (animation["aerialattack"].normalizedTime >= 0.8f)
			if (vDragonFire.active == true) vDragonFire.SetActiveRecursively(false);
		
		// Once the clip has stopped, the fire and egg are restored, the gnome returns to x -2
		// facing 0 degrees, and a new click is allowed.
		if (!animation.IsPlaying("aerialattack"))
		{
			vDragonFire.SetActiveRecursively(false);
			
			vEgg1.SetActiveRecursively(true);
			
			//set position gnome left to start points 1 (-2,-0.85)
			Vector3 lPos = vGnomeLeft.transform.position;
			lPos.x = -2;
			vGnomeLeft.transform.position = lPos;
			Quaternion lTemp = vGnomeLeft.transform.rotation;
			Vector3 lRot = lTemp.eulerAngles;
			lRot.y = 0;
			lTemp.eulerAngles = lRot;
			vGnomeLeft.transform.rotation = lTemp;		
			vGoblinLeft.animation.Stop();
			isAlreadyPlaying = false;
		}
	}
	
	/// <summary>
	/// Same three-segment scheme on fireBreath, but the gnome first drops in y from 1 to -0.85 and
	/// then turns from 80 to 180 degrees; no sound is played here.
	/// </summary>
	public void Anim3 ()
	{	
		if (animation["fireBreath"].normalizedTime < 0.5f)
		{
			float lV1 = 1;
			float lV2 = 0;
			float lR1 = -0.85f;
			float lR2 = 0.5f;				
			
			// Ratio -1.85/0.5 = -3.7, so t 0.25 gives y 1 - 0.925 = 0.075.
			float lRatio = (lR1 - lV1) / (lR2 - lV2);
			
			float lVal = lRatio * animation["fireBreath"].normalizedTime + (lV1 - lRatio * lV2);
			
			Vector3 lPos = vGnomeLeft.transform.position;
			lPos.y = lVal;
			vGnomeLeft.transform.position = lPos;
		}
		
		if (animation["fireBreath"].normalizedTime >= 0.5f && animation["fireBreath"].normalizedTime < 0.55f)
		{
			vEgg1.SetActiveRecursively(false);
			
			float lV1 = 80;
			float lV2 = 0.5f;
			float lR1 = 180;
			float lR2 = 0.55f;
			
			// Ratio 100/0.05 = 2000, so t 0.525 gives 80 + 50 = 130 degrees.
			float lRatio = (lR1 - lV1) / (lR2 - lV2);
			
			float lVal = lRatio * animation["fireBreath"].normalizedTime + (lV1 - lRatio * lV2);
			
			Vector3 lRot = vGnomeLeft.transform.eulerAngles;
			lRot.y = lVal;
			vGnomeLeft.transform.eulerAngles = lRot;
		}
		
		if (animation["fireBreath"].normalizedTime >= 0.55f)
		{
			float lV1 = -0.2f;
			float lV2 = 0.55f;
			float lR1 = -2;
			float lR2 = 1;
			
			float lRatio = (lR1 - lV1) / (lR2 - lV2);
			
			float lVal = lRatio * animation["fireBreath"].normalizedTime + (lV1 - lRatio * lV2);
			
			Vector3 lPos = vGnomeLeft.transform.position;
			lPos.x = lVal;
			vGnomeLeft.transform.position = lPos;
					
		}
		
		// The goblin's run cross-fade is requested every frame from 0.55 until the clip ends.
		if (animation["fireBreath"].normalizedTime >= 0.55f)
		{
			vGoblinLeft.animation.CrossFade("run");			
		}
		
		if (animation["fireBreath"].normalizedTime >= 0.35f)
		{
			if (!vDragonFire.active)
				vDragonFire.SetActiveRecursively(true);
		}		
		
		if (animation["fireBreath"].normalizedTime >= 0.7f)
			if (vDragonFire.active == true) vDragonFire.SetActiveRecursively(false);
		
		if (!animation.IsPlaying("fireBreath"))
		{
			vDragonFire.SetActiveRecursively(false);
			
			vEgg1.SetActiveRecursively(true);

			//set position gnome left to start points 1 (-2,-0.85)
			Vector3 lPos = vGnomeLeft.transform.position;
			lPos.x = -2;
			vGnomeLeft.transform.position = lPos;
			Quaternion lTemp = vGnomeLeft.transform.rotation;
			Vector3 lRot = lTemp.eulerAngles;
			lRot.y = 0;
			lTemp.eulerAngles = lRot;
			vGnomeLeft.transform.rotation = lTemp;		
			vGoblinLeft.animation.Stop();
			isAlreadyPlaying = false;
		}		
	}
	
	/// <summary>
	/// Same gnome path as Anim2, but timed on fireBreath, with the fire lit from 0.35 to 0.7.
	/// </summary>
	public void Anim1 ()
	{	
	//Dragon Fire
		if (animation["fireBreath"].normalizedTime < 0.5f)
		{
			float lV1 = -2;
			float lV2 = 0;
			float lR1 = -0.2f;
			float lR2 = 0.5f;
			
			float lRatio = (lR1 - lV1) / (lR2 - lV2);
			
			float lVal = lRatio * animation["fireBreath"].normalizedTime + (lV1 - lRatio * lV2);
			
			Vector3 lPos = vGnomeLeft.transform.position;
			lPos.x = lVal;
			vGnomeLeft.transform.position = lPos;
		}

		if (animation["fireBreath"].normalizedTime >= 0.5f && animation["fireBreath"].normalizedTime < 0.55f)
		{
			vEgg1.SetActiveRecursively(false);
			
			float lV1 = 0;
			float lV2 = 0.5f;
			float lR1 = 180;
			float lR2 = 0.55f;
			
			float lRatio = (lR1 - lV1) / (lR2 - lV2);
			
			float lVal = lRatio * animation["fireBreath"].normalizedTime + (lV1 - lRatio * lV2);
			
			Vector3 lRot = vGnomeLeft.transform.eulerAngles;
			lRot.y = lVal;
			vGnomeLeft.transform.eulerAngles = lRot;
		}
		
		if (animation["fireBreath"].normalizedTime >= 0.55f)
		{
			float lV1 = -0.2f;
			float lV2 = 0.55f;
			float lR1 = -2;
			float lR2 = 1;
			
			float lRatio = (lR1 - lV1) / (lR2 - lV2);
			
			float lVal = lRatio * animation["fireBreath"].normalizedTime + (lV1 - lRatio * lV2);
			
			Vector3 lPos = vGnomeLeft.transform.position;
			lPos.x = lVal;
			vGnomeLeft.transform.position = lPos;
					
		}
		
		if (animation["fireBreath"].normalizedTime >= 0.35f)
		{
			if (!vDragonFire.active)
			{
				if (!isSoundPlaying) 
				{
					isSoundPlaying = true;
					NGUITools.PlaySound(audioClip, GlobalVars.SoundLevel);
				}
				vDragonFire.SetActiveRecursively(true);								
			}
		}		
		
		if (animation["fireBreath"].normalizedTime >= 0.7f)
			if (vDragonFire.active == true) vDragonFire.SetActiveRecursively(false);
		
		// This reset leaves the gnome facing 90 degrees, where Anim2 and Anim3 use 0. While zzAnim
		// is 1 and fireBreath is not playing, this block runs every frame, including before the
		// first click.
		if (!animation.IsPlaying("fireBreath"))
		{
			vDragonFire.SetActiveRecursively(false);
			
			vEgg1.SetActiveRecursively(true);
			
			//set position gnome left to start points 1 (-2,-0.85)
			Vector3 lPos = vGnomeLeft.transform.position;
			lPos.x = -2;
			vGnomeLeft.transform.position = lPos;
			Quaternion lTemp = vGnomeLeft.transform.rotation;
			Vector3 lRot = lTemp.eulerAngles;
			lRot.y = 90;
			lTemp.eulerAngles = lRot;
			vGnomeLeft.transform.rotation = lTemp;
			vGoblinLeft.animation.Stop();
			isAlreadyPlaying = false;
		}
	}
	
}
