/*
 * Jitters this UI element's anchored position at random, with the offset shrinking linearly to
 * zero over one second, then snaps it back to zero.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GUI_Shake : MonoBehaviour {
	public float shakeAmount;
	private RectTransform _transform;
	
	void Start()
	{
		_transform = GetComponent<RectTransform>();
	}
	
	public void ShakeCam()
	{
		// Stopping first restarts a shake at full strength instead of running two at once.
		StopCoroutine("Shake");
		StartCoroutine("Shake");
	}

	IEnumerator Shake()
	{
		float t = 0;
		
		Vector2 initPosition = Vector2.zero;
		while(t <= 1.0f)
		{
			float offset = Mathf.Lerp(shakeAmount, 0.0f, t);
			Vector3 random = Random.insideUnitSphere * offset;//Lerp(start,end,opacityOfTheRandomVector)
			_transform.anchoredPosition = initPosition + new Vector2(random.x, random.y);
			t += Time.deltaTime;
			yield return null;
		}
		_transform.anchoredPosition = initPosition;
	}
}
