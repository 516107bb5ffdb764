using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Drives the match HUD. Start shows a countdown panel and then a distance counter. ShowGameOver
/// stops the counter, waits a second, fades the music, and shows the winner text with a blinking
/// prompt. It then hands input to the gameplay manager for a restart.
/// </summary>
public class GM_UIManager : MonoBehaviour {
	public Text text;
	public Text endText;
	public Text distance;
	public RectTransform panel;
	private int _winner;
	bool _updateDistance;
	private float _distance = 1f;
	// Use this for initialization
	void Start () {
		GM_GameManager.instance.gm_UI = this;
		panel.gameObject.SetActive(false);
		endText.gameObject.SetActive(false);
		distance.gameObject.SetActive(false);
		StartCoroutine("Countdown");
	}
	
	void Update()
	{
		if(_updateDistance)
		{
			// The distance grows by 10% of itself per second, so it rises exponentially from 1. It
			// is shown times 100 in metres, starting at 100 m.
			_distance += _distance * Time.deltaTime * 0.1f;
			int x = (int) (_distance * 100);
			distance.text = x.ToString() + " m";
		}
	}
	
	public void ShowGameOver(int winner)
	{
		_winner = winner;
		_updateDistance = false;
		print(_winner);
		StartCoroutine("WaitSec");
	}
	
	IEnumerator WaitSec()
	{
		print("Enter Wait");
		yield return new WaitForSeconds(1);
		distance.gameObject.SetActive(false);
		GM_GameManager.instance.gm_Audio.Fade();
		print("WAited 1 sec");
		panel.gameObject.SetActive(true);
		// -1 is the draw value that the gameplay manager passes when no single player survives.
		if(_winner == -1)
		{
			text.text = "EVERYBODY DIED";
		}else{
			text.text = "Player " + _winner+ " WINS";
		}
		StartCoroutine("Blinking");
		GM_GameManager.instance.gm_Gameplay.EnableBackToStart();
		yield break;
	}
	
	IEnumerator Blinking()
	{
		while(true)
		{
			endText.gameObject.SetActive(true);
			yield return new WaitForSeconds(1f);
			endText.gameObject.SetActive(false);
			yield return new WaitForSeconds(.5f);
		}
	}
	
	IEnumerator Countdown()
	{
		text.text = "";
		yield return new WaitForSeconds(1);
		panel.gameObject.SetActive(true);
		int count = 3;
		
		text.fontSize = 150;
		// Plural wording applies for three or more players: 2 players read OPPONENT, 3 read
		// OPPONENTS.
		text.text = "PUSH YOUR OPPONENT" + (GM_GameManager.instance.GetNumberOfPlayers() > 2 ? "S" : "") + " INTO THE OBSTACLES!";
		yield return new WaitForSeconds(4);
	
		text.fontSize = 300;
		while(count>0)
		{
			text.text = "" + count;
			count--;
			yield return new WaitForSeconds(1);
		}

		text.text = "GO";
		yield return new WaitForSeconds(1);
		panel.gameObject.SetActive(false);
		distance.gameObject.SetActive(true);
		_updateDistance = true;
		
		text.text = "";

		yield break;
	}
}
