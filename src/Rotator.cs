/*
 * Rotates by (x, y, z) each frame, scaled by a sine of level time.
 */
using UnityEngine;

public class Rotator : MonoBehaviour 
{
	public float x = 0.3f;
	public float y = 0;
	public float z = 0;

	void Update () 
	{
		transform.Rotate(new Vector3(x, y, z) * Mathf.Sin(Time.timeSinceLevelLoad));
	}
}
