using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
public class CameraFade : MonoBehaviour {
	
	public Image texture;
	bool fadeIn = true;
	
	public void FadeIn()
	{
		texture.gameObject.SetActive(true);
		
		fadeIn = true;
		StartCoroutine("FadeScene");
	}
	public void FadeOut()
	{
		texture.gameObject.SetActive(true);
		
		fadeIn = false;
		StartCoroutine("FadeScene");
	}

	/// <summary>
	/// Fades the overlay image alpha from 1 to 0 when fading in, or 0 to 1 when fading out, over
	/// about one second of scaled time.
	/// </summary>
	private IEnumerator FadeScene()
	{
		float t = 0.0f;
		float from = fadeIn ? 1 : 0;
		float to = 1-from;
		
		Color newC = Color.white;
		newC.a = from;
		// The loop exits once t passes 1, so the last frame may stop short of the exact target
		// alpha.
		while(t <= 1.0f)
		{
			float a = Mathf.Lerp(from, to, Ease(t));
			newC.a = a;
			texture.color = newC;
			t += Time.deltaTime;//this is to designate that t need to return to add up the increment as Update
			yield return null; //This is a coroutine function
		}
	}

	float Ease(float x)
	{
		// Smoothstep-like curve: 0 at x=0, 0.5 at x=0.5, 1 at x=1; for x=0.25 it gives
		// 0.0625/0.625 = 0.1.
		return Mathf.Pow(x, 2) / (Mathf.Pow(x, 2) + Mathf.Pow((1-x), 2));
	}
}
