using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Camera shake when the player dies
/// </summary>
public class CameraShakeEffect : MonoBehaviour {

	public float shakeAmount = 2;
	public float shakeTime = 2;//How long the screen is going to shake
	private bool _shaking;
	private Vector3 _initPosition;

	public void ShakeCam()
	{
		// Stopping first restarts the shake from full strength instead of stacking two coroutines
		// on the same position; a shake still running keeps the position it started from.
		StopCoroutine("Shake");
		if (!_shaking)
			_initPosition = transform.position;
		StartCoroutine("Shake");
	}

	IEnumerator Shake()
	{
		float t = 0;
		
		// The start position is restored at the end, so the camera must not be moved by anything
		// else while shaking.
		_shaking = true;
		while(t <= 1.0f)
		{
			Vector3 random = Random.insideUnitSphere * Mathf.Lerp(shakeAmount, 0.0f, t);//Lerp(start,end,opacityOfTheRandomVector)
			transform.position = _initPosition + random;
			// With shakeTime 2 the shake lasts about 2/3 of a second.
			t += Time.deltaTime / shakeTime * 3.0f; //* 3 to make inscrease speed of the shake
			yield return null;
		}
		transform.position = _initPosition;
		_shaking = false;
	}
}
