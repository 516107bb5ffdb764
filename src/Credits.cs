/*
 * Sets every child Text to white with the given alpha, so they fade together.
 */
using UnityEngine;
using UnityEngine.UI;
public class Credits : MonoBehaviour {


	Text[] _credits;
	
	void Start()
	{
		_credits = GetComponentsInChildren<Text>();
	}
	
	public void SetAlpha(float a)
	{
		for(int x = 0; x < _credits.Length; x++){
			_credits[x].color = new Color(1, 1, 1, a);
		}
	}
}
