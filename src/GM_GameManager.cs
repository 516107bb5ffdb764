using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
public class GM_GameManager : MonoBehaviour {
	public static GM_GameManager instance;
	private PlayerData[] _players;
	private int _playerNumber;
	public enum Costumes{
		Unicorn,
		Elch,
		Drache,
		Elefant
	}
	
	[HideInInspector]
	public GM_MenuManager gm_Menu;
	[HideInInspector]
	public GM_GameplayManager gm_Gameplay;
	[HideInInspector]
	public GM_UIManager gm_UI;
	[HideInInspector]
	public GM_AudioManager gm_Audio;
	
	/// <summary>
	/// Singleton that survives scene loads; a duplicate destroys its own object but the lines after
	/// still run on it this frame.
	/// </summary>
	void Awake(){
		if(GM_GameManager.instance == null){
			GM_GameManager.instance = this;
		}else if(GM_GameManager.instance != this){
			Destroy(gameObject);
		}
		Cursor.visible = false;
		DontDestroyOnLoad(gameObject);

	}
	
	void Spawn(){
	}
	
	// Use this for initialization
	void Start () {
		// Slot index is playerID - 1, so IDs must be 1 to 4 or every accessor throws. A slot with
		// playerID -1 is treated as empty.
		_players = new PlayerData[4]{new PlayerData(), new PlayerData(), new PlayerData(), new PlayerData()};
	}
	void OnEnable()
    {
        //Tell our 'OnLevelFinishedLoading' function to start listening for a scene change as soon as this script is enabled.
        SceneManager.sceneLoaded += OnLevelFinishedLoading;
    }

    void OnDisable()
    {
        //Tell our 'OnLevelFinishedLoading' function to stop listening for a scene change as soon as this script is disabled. Remember to always have an unsubscription for every delegate you subscribe to!
        SceneManager.sceneLoaded -= OnLevelFinishedLoading;
    }
	
	void OnLevelFinishedLoading(Scene scene, LoadSceneMode mode)
    {
       // Every scene loaded needs a main camera with a CameraFade, or this throws.
       Camera.main.GetComponent<CameraFade>().FadeIn();
    }
	
	
	// Update is called once per frame
	void Update () {
		
	}
	
	public void AddPlayer(int playerID)
	{
		// Only counts a join once, so repeated joins keep _playerNumber in step with filled slots.
		if(_players[playerID-1].playerID == -1)
		{
			_players[playerID-1].playerID = playerID;
			_players[playerID-1].character = Costumes.Unicorn;
			_playerNumber++;
		}
	}
	public void RemovePlayer(int playerID)
	{
		// Leaving resets the costume so a rejoin starts as Unicorn.
		if(_players[playerID-1].playerID != -1)
		{
			_players[playerID-1].playerID = -1;
			_players[playerID-1].character = Costumes.Unicorn;
			_playerNumber--;
		}
	}
	
	public bool PlayerExists(int playerID)
	{
		return (_players[playerID-1].playerID == -1) ? false : true;
	}
	
	public int GetNumberOfPlayers()
	{
		return _playerNumber;
	}

	public void SetPlayerSkin(int playerID, Costumes character)
	{
		if(_players[playerID-1].playerID != -1)
		{
			_players[playerID-1].character = character;
		}
	}
	
	public Costumes GetPlayerSkin(int playerID)
	{
		// An empty slot reports Unicorn rather than its stored costume.
		if(_players[playerID-1].playerID != -1)
		{
			return _players[playerID-1].character;
		}
		return Costumes.Unicorn;
	}
	
	public void ChangeScene(int scene)
	{
		// Time scale is reset before and after the wait so a slowed game cannot stretch the fade
		// or carry into the next scene; fixedDeltaTime stays at 0.02 times the scale.
		Time.timeScale = 1.0f;
		Time.fixedDeltaTime = 0.02f * Time.timeScale;

		Camera.main.GetComponent<CameraFade>().FadeOut();
		StartCoroutine(LoadScene(scene));
	}
	IEnumerator LoadScene(int scene)
	{
		// Waits longer than the one-second fade so the screen is fully dark before the scene
		// changes.
		yield return new WaitForSeconds(1.5f);
		Time.timeScale = 1.0f;
		Time.fixedDeltaTime = 0.02f * Time.timeScale;
		SceneManager.LoadScene(scene);
	}
}
