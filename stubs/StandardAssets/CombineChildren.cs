// Stand-in for the engine's standard CombineChildren script: without a renderer there are no
// meshes to combine.
using UnityEngine;

public class CombineChildren : MonoBehaviour
{
	public void Combine()
	{
	}
}
