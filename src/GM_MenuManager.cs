/*
 * Runs character select for four player slots, reading each player's input every frame. Start
 * joins or leaves, Submit marks a slot ready, and horizontal input cycles characters while not
 * ready. Holding Quit fades in a black screen with credits until the application quits. Once every
 * joined player is ready and more than one has joined, it loads scene 2 and fades the music.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
public class GM_MenuManager : MonoBehaviour{
	public PlayerSlot[] _playerSlots;
	private bool[] _ready = new bool[4];
	public GUI_Shake root;
	public Image quitScreen;
	public Credits credits;
	private float[] _quit = new float[4];
	
	public Sprite unicorn;
	public Sprite reindeer;
	public Sprite dragon;
	public Sprite elephant;
	
	public Sprite unicornBG;
	public Sprite reindeerBG;
	public Sprite dragonBG;
	public Sprite elephantBG;
	
	public Sprite greyBG;
	
	public MenuSounds sounds;
	
	
	// Use this for initialization
	void Start () {
		GM_GameManager.instance.gm_Menu = this;
		StartCoroutine("DirtyLoad");
	}
	public Sprite GetCharacterImage(GM_GameManager.Costumes skin)
	{
		switch (skin) {
			case GM_GameManager.Costumes.Unicorn:
				return unicorn;
			case GM_GameManager.Costumes.Elch:
				return reindeer;
			case GM_GameManager.Costumes.Drache:
				return dragon;
			case GM_GameManager.Costumes.Elefant:
				return elephant;
			default:
				return unicorn;
		}
	}
	
	public Sprite GetCharacterBackground(GM_GameManager.Costumes skin)
	{
		switch (skin) {
			case GM_GameManager.Costumes.Unicorn:
				return unicornBG;
			case GM_GameManager.Costumes.Elch:
				return reindeerBG;
			case GM_GameManager.Costumes.Drache:
				return dragonBG;
			case GM_GameManager.Costumes.Elefant:
				return elephantBG;
			default:
				return unicornBG;
		}
	}
	
	
	private IEnumerator DirtyLoad(){//on load, wait for slots to be up
		yield return new WaitForSeconds(0.1f);
		// Player IDs are 1-based while slots are 0-based, hence x+1 in each game manager call.
		for(int x = 0; x < 4; x++)
		{
			if(GM_GameManager.instance.PlayerExists(x+1))
			{
				_playerSlots[x].ShowSlot();
				_playerSlots[x].LoadColourFromPrevGame(x+1);
			}
		}
	}
	
	
	// Update is called once per frame
	void Update () {
		// Input is handled only until AllReady holds, so the menu stops reacting once the scene
		// change has been started.
		if(!AllReady() || GM_GameManager.instance.GetNumberOfPlayers() < 1)
		{
			for(int x = 0; x < 4; x++)
			{
				//START
				if(Input.GetButtonDown("Start_P"+(x+1).ToString()))
				{
					if(!GM_GameManager.instance.PlayerExists(x+1))
					{
						_playerSlots[x].ShowSlot();
						_playerSlots[x].SelectCharacter(1, x+1, true);
						GM_GameManager.instance.AddPlayer(x+1);
					}else{
						GM_GameManager.instance.RemovePlayer(x+1);
						// Leaving clears the ready flag too, so a rejoining player must press
						// Submit again.
						_ready[x] = false;
						_playerSlots[x].SetBackgroundGrey();
						
						//resetText
						string txt = "Press Start to join\nHold B to Quit";
						switch (x) {
							case 0:
								txt = "Press Start\nor [ENTER] to join\nHold B to Quit";
								break;
							case 1:
								txt = "Press Start\nor [Q] to join\nHold B to Quit";
								break;
							case 2:
								txt = "Press Start\nor [U] to join\nHold B to Quit";
								break;
							case 3:
								txt = "Press Start\nor [NUM 7] to join\nHold B to Quit";
								break;
						}
						_playerSlots[x].SetBackgroundText(txt);
						
						if(_playerSlots[x].isVisible()){
							_playerSlots[x].ShowSlot();
						}
						// A player leaving can make the rest all ready: with three joined and two
						// ready, once the unready one leaves, two of two are ready and the match
						// starts.
						if(AllReady())
						{
							GM_GameManager.instance.ChangeScene(2);
							GM_GameManager.instance.gm_Audio.Fade();
						}
					}
				}
				if(Input.GetButtonDown("Submit_P" + (x+1)))
				{
					if(_playerSlots[x].isVisible() && !_ready[x])
					{
						_playerSlots[x].SetBackgroundText("Ready");
						_playerSlots[x].SetBackgroundColour(x+1);
						_playerSlots[x].SlotReady();
						_ready[x] = true;
						if(AllReady())
						{
							GM_GameManager.instance.ChangeScene(2);
							GM_GameManager.instance.gm_Audio.Fade();
						}
					}else if(GM_GameManager.instance.PlayerExists(x+1) && !_playerSlots[x].isVisible() && _ready[x])
					{
						// When the slot is hidden and the player was ready, Submit clears the
						// ready flag again.
						_playerSlots[x].SlotReady();
						_ready[x] = false;
					}
				}
				if(Input.GetAxisRaw("Horizontal_P" + (x+1)) != 0 || Input.GetAxisRaw("KeyHorizontal_P" + (x+1)) != 0)
				{
					if(!_ready[x])
					{
						// The stick axis takes priority over the keyboard axis, and only its sign
						// is passed, so the direction is always -1 or 1.
						_playerSlots[x].SelectCharacter(Input.GetAxisRaw("Horizontal_P" + (x+1)) != 0 ? (int) Mathf.Sign(Input.GetAxisRaw("Horizontal_P" + (x+1))) : (int) Mathf.Sign(Input.GetAxisRaw("KeyHorizontal_P" + (x+1))), x+1, false);
					}
				}
				if(Input.GetButton("Quit_P" + (x+1)))
				{
					_quit[x] += Time.deltaTime;
					float qu = 0;
					for(int y = 0; y < 4; y++){
						if(_quit[y] > qu)qu = _quit[y];
					}
					// Alpha is the longest hold time divided by 1.9, so the screen is fully black
					// at 1.9 s, just before the quit at 2 s.
					quitScreen.color = new Color(0, 0, 0, qu/1.9f);
					credits.SetAlpha(qu/1.9f);
					
					if(qu >= 2.0f)
					{
						Application.Quit();
					}
				}
				if(Input.GetButtonUp("Quit_P" + (x+1)))
				{
					// Releasing resets only this player's timer but clears the screen; a player
					// still holding redraws it on their next frame.
					_quit[x] = 0.0f;
					quitScreen.color = new Color(0, 0, 0, 0);
					credits.SetAlpha(0);
				}
				
			}
		}
	}
	
	private bool AllReady()
	{
		int readyCount = 0;
		for(int x = 0; x < _ready.Length; x++){
			if(_ready[x])readyCount++;
		}
		// This requires at least two joined players, all of them ready: 2 joined and 2 ready gives
		// true, while 1 joined and ready gives false.
		return (readyCount == GM_GameManager.instance.GetNumberOfPlayers() && GM_GameManager.instance.GetNumberOfPlayers() > 1);
	}
}
