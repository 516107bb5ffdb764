/*
 * Tracks a running match. It raises obstacle speed over time and counts the surviving players on
 * each death. After a short delay it asks the UI to show a winner or a draw, then waits for any
 * Start button to return to scene 1.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GM_GameplayManager : MonoBehaviour {

	public float ObstacleSpeed = 10;
	PlayerHolder _playerHolder;
	
	private float _startTime;
	float _playersAliveCount;
	
	void Start()
	{
		GM_GameManager.instance.gm_Gameplay = this;
		_playerHolder = GameObject.FindGameObjectWithTag("PlayerHolder").GetComponent<PlayerHolder>();
		_startTime = Time.time;
	}
	
	public void EnableBackToStart()
	{
		StartCoroutine("PollForInput");
	}
		
	IEnumerator PollForInput()
	{
		while(true)
		{
			for(int x = 1; x < 5; x++)
			{
				if(Input.GetButtonDown("Start_P" + x))
				{
					GM_GameManager.instance.ChangeScene(1);
					yield break;
				}
			}
			yield return null;
		}
	}

	void Update()
	{
		// Speed grows by 1 every 5 seconds from a base of 10; after 30 seconds it is 16.
		ObstacleSpeed = ((Time.time - _startTime)/5) + 10;
	}
	
	public void KillPlayer(int playerID)
	{
		Player[] p =  _playerHolder.GetPlayers();
		
		int winner = -1;
		int c = 0;
		foreach(Player player in p){
			if(!player.Dead)
			{
				c++;
				winner = player.playerID;
			}
		}
		_playersAliveCount = c;
		if(c == 1)
		{
			Debug.Log("Winner is " + winner);
			StartCoroutine(WaitForDelay(winner));
		}
		_playerHolder.PlayerDied();
	}
	
	private IEnumerator WaitForDelay(int winnerID)
	{
		yield return new WaitForSeconds(.3f);
		// The alive count is read again after the delay, so a second death in that window turns
		// the result into -1.
		if(_playersAliveCount == 1)
		{
			GM_GameManager.instance.gm_UI.ShowGameOver(winnerID);
		}else{
			GM_GameManager.instance.gm_UI.ShowGameOver(-1);
		}
		
	}
}
