using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Camera shake when the player dies
/// </summary>
public class CameraShakeEffect : MonoBehaviour {

	public float shakeAmount = 2;
	public float shakeTime = 2;//How long the screen is going to shake

	public void ShakeCam()
	{
		// Stopping first restarts the shake from full strength instead of stacking two coroutines
		// on the same position.
		StopCoroutine("Shake");
		StartCoroutine("Shake");
	}

	IEnumerator Shake()
	{
		float t = 0;
		
		// The start position is restored at the end, so the camera must not be moved by anything
		// else while shaking.
		Vector3 initPosition = transform.position;
		while(t <= 1.0f)
		{
			Vector3 random = Random.insideUnitSphere * Mathf.Lerp(shakeAmount, 0.0f, t);//Lerp(start,end,opacityOfTheRandomVector)
			transform.position = initPosition + random;
			// With shakeTime 2 the shake lasts about 2/3 of a second.
			t += Time.deltaTime / shakeTime * 3.0f; //* 3 to make inscrease speed of the shake
			yield return null;
		}
		transform.position = initPosition;
	}
}
