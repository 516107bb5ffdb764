/*
 * Blinks the press-start text and, on the first Start press from any of four players, stops
 * blinking and loads scene 1.
 */
using UnityEngine.UI;
using System.Collections;
using UnityEngine;

public class StartScreen : MonoBehaviour
{
	private bool _pressedEnter;

	public Text pressStart;

	// Use this for initialization
	void Start ()
	{
		StartCoroutine("Blinking");
	}
	
	// Update is called once per frame
	void Update ()
	{
		// The flag makes the scene change fire only once.
		if (!_pressedEnter)
		{
			for (var i = 0; i < 4; i++)
			{
				if (Input.GetButtonDown("Start_P" + (i+1)))
				{
					_pressedEnter = true;
					StopCoroutine("Blinking");
					GM_GameManager.instance.ChangeScene(1);
					break;
				}
			}
		}
	}

	private IEnumerator Blinking()
	{
		// Waits 2 s, then shows the text for 0.5 s and hides it for 0.3 s, repeating.
		yield return new WaitForSeconds(2f);
		while (true)
		{
			pressStart.gameObject.SetActive(true);
			yield return new WaitForSeconds(.5f);
			pressStart.gameObject.SetActive(false);
			yield return new WaitForSeconds(.3f);
		}
	}
}
