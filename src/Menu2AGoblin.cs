/*
 * Loops a short menu scene. The goblin walks right to x 0.5, turns down to 45 degrees while the
 * egg is shown, then hides the egg and turns back past 80. It walks on to x 2.5, shows the egg
 * again and jumps back to (-2.5, -1, -1) to repeat. Each step is chosen from the current position,
 * angle and egg state; the fireworks object is the only other state kept.
 */
using UnityEngine;

public class Menu2AGoblin : MonoBehaviour 
{

	public GameObject vEgg;
	public float vSpeed = 0.05f;
	
	public GameObject vFireWorks;
	private GameObject mFireWorksOnce;

	// Use this for initialization
	void Start () 
	{
		
	}
	
	// Update is called once per frame
	void Update () 
	{
		if (transform.position.x <= 0.5f)
		{
			Vector3 lPos = transform.position;
			lPos.x = transform.position.x + vSpeed * Time.deltaTime;
			transform.position = lPos;
		}
		if (transform.position.x >= 0.5f)
			if (transform.position.x <= 0.55f)
				{
					if (animation.IsPlaying("walk"))
						animation.CrossFade("idle");
					if (transform.eulerAngles.y >= 45 && vEgg.active)
					{
						Vector3 lRot = transform.eulerAngles;
						// Turning runs at vSpeed * 100 degrees per second, so the default 0.05
						// gives 5 degrees per second against 0.05 units per second of walking.
						lRot.y = transform.eulerAngles.y - vSpeed * Time.deltaTime * 100;
						transform.eulerAngles = lRot;
					}
					if (transform.eulerAngles.y <= 45)
					{
						if (vEgg.active) vEgg.SetActiveRecursively(false);
						Vector3 lRot = transform.eulerAngles;
						lRot.y = transform.eulerAngles.y + vSpeed * Time.deltaTime * 100;
						transform.eulerAngles = lRot;
					}
					if (transform.eulerAngles.y <= 90 && !vEgg.active)
					{
						Vector3 lRot = transform.eulerAngles;
						lRot.y = transform.eulerAngles.y + vSpeed * Time.deltaTime * 100;
						transform.eulerAngles = lRot;
					}
				}
		if (transform.eulerAngles.y >= 80 && !vEgg.active)
			if (transform.position.x <= 2.5f)
			{
				
				if (animation.IsPlaying("idle"))
					animation.CrossFade("walk");
				Vector3 lPos = transform.position;
				lPos.x = transform.position.x + vSpeed * Time.deltaTime;
				transform.position = lPos;
			}
		if (transform.position.x >= 2.5f)
		{
			// The fireworks are instantiated only while mFireWorksOnce is empty, so only the first
			// lap spawns them.
			if (!mFireWorksOnce)
			{
				mFireWorksOnce = Instantiate(vFireWorks) as GameObject;
				mFireWorksOnce.SetActiveRecursively(true);
				mFireWorksOnce.particleEmitter.Emit();
			}	
			vEgg.SetActiveRecursively(true);		
			Vector3 lPos = transform.position;
			lPos.x = -2.5f;
			lPos.y = -1;
			lPos.z = -1;
			transform.position = lPos;
		}
	}
}
