/*
 * Sets up one player's look from its chosen costume and drives its effects during play. Start
 * resolves the costume, spawns the matching nozzle and explosion prefabs as children and tints the
 * player's mesh. The owner then feeds thrust through DuesenUpdate each frame and calls Kill, which
 * plays the explosion and briefly slows global time.
 */
using UnityEngine;

public class Player : MonoBehaviour
{
	/// <summary>
	/// Stays -1 until a spawner assigns it, and Start reads it, so it must be set before the first
	/// frame.
	/// </summary>
	public int playerID = -1;

	public bool Dead = false;

	public GameObject Duese;

	private JetParticles jp;

	private ParticleSystem[] explosion;

	private GM_GameManager.Costumes dueseID;

	void Start()
	{
		// Without a game manager the raw ID is cast to a costume; a value matching none of the
		// four cases throws in the default branch below.
		dueseID = (GM_GameManager.instance != null) ? GM_GameManager.instance.GetPlayerSkin(playerID) : (GM_GameManager.Costumes)playerID;
		switch (dueseID)
		{
			case GM_GameManager.Costumes.Unicorn:
				Duese = (GameObject)Instantiate(Resources.Load("Duesen/Duese_Unicorn", typeof(GameObject)), transform.position, Quaternion.identity);
				// The prefab has no parent yet, so this shifts it in world space, 0.2 behind and
				// 0.3 above the player along the player's own axes.
				Duese.transform.localPosition += transform.forward * -0.2f + transform.up * 0.3f;
				GetComponentInChildren<Renderer>().material.color = new Color(1f, 0f, 1f);
				break;
			case GM_GameManager.Costumes.Elch:
				Duese = (GameObject)Instantiate(Resources.Load("Duesen/Duese_Elch", typeof(GameObject)), transform.position, Quaternion.identity);
				Duese.transform.localPosition += transform.forward * -0.2f + transform.up * 0.3f;
				GetComponentInChildren<Renderer>().material.color = Color.green;
				break;
			case GM_GameManager.Costumes.Drache:
				Duese = (GameObject)Instantiate(Resources.Load("Duesen/Duese_Drache", typeof(GameObject)), transform.position, Quaternion.identity);
				Duese.transform.localPosition += transform.forward * -0.2f + transform.up * 0.3f;
				GetComponentInChildren<Renderer>().material.color = Color.red;
				break;
			case GM_GameManager.Costumes.Elefant:
				Duese = (GameObject)Instantiate(Resources.Load("Duesen/Duese_Elefant", typeof(GameObject)), transform.position, Quaternion.identity);
				Duese.transform.localPosition += transform.forward * -0.2f + transform.up * 0.3f;
				GetComponentInChildren<Renderer>().material.color = Color.gray;
				break;
			default:
				throw new System.ArgumentOutOfRangeException();
		}

		// Setting the parent after placement keeps the world position, so the nozzle then follows
		// the player.
		Duese.transform.parent = transform;
		jp = Duese.GetComponentInChildren<JetParticles>();



		switch (dueseID)
		{
			case GM_GameManager.Costumes.Unicorn:
				var obj = (GameObject)Instantiate(Resources.Load("Particles/Unicorn/Unicorn_Explosion", typeof(GameObject)), transform.position, Quaternion.identity);
				obj.transform.parent = transform;
				explosion = obj.GetComponentsInChildren<ParticleSystem>();
				break;
			case GM_GameManager.Costumes.Elch:
				obj = (GameObject)Instantiate(Resources.Load("Particles/Raindeer/RaindeerExplosion", typeof(GameObject)), transform.position, Quaternion.identity);
				obj.transform.parent = transform;
				explosion = obj.GetComponentsInChildren<ParticleSystem>();
				break;
			case GM_GameManager.Costumes.Drache:
				obj = (GameObject)Instantiate(Resources.Load("Particles/Fire/FireExplosion", typeof(GameObject)), transform.position, Quaternion.identity);
				obj.transform.parent = transform;
				explosion = obj.GetComponentsInChildren<ParticleSystem>();
				break;
			case GM_GameManager.Costumes.Elefant:
				obj = (GameObject)Instantiate(Resources.Load("Particles/Elephant/ElephantExplosion", typeof(GameObject)), transform.position, Quaternion.identity);
				obj.transform.parent = transform;
				explosion = obj.GetComponentsInChildren<ParticleSystem>();
				break;
			default:
				explosion = null;
				break;
		}
		// The explosion is spawned up front but held stopped until Kill.
		if (explosion != null) foreach (var t in explosion) t.Stop();
	}

	void Update()
	{

	}

	public void DuesenUpdate(float strength)
	{
		// jp stays null if the nozzle prefab has no JetParticles child, and thrust is then
		// ignored.
		if (jp != null)
		{
			jp.SetBurst(strength);
		}
	}


	public void Kill()
	{
		// PlayerHolder checks this flag to stop reading input for this player.
		Dead = true;
		Debug.Log(explosion);
		Debug.Log("explosion start");
		Camera.main.GetComponent<MenuSounds>().PlayHit();
		StartCoroutine("Slowmo");
	}

	private System.Collections.IEnumerator Slowmo()
	{
		if (explosion != null) foreach (var ps in explosion)
		{
			ps.Play();
			// With time scaled to 0.3, a playback speed of 3 keeps the particles near their normal
			// rate, 3 × 0.3 = 0.9, while the rest of the game slows.
			ps.playbackSpeed = 3;
		}
		Time.timeScale = 0.3f;
		// Scaling the physics step with the time scale, 0.02 × 0.3 = 0.006, keeps physics stepping
		// as often per game second in slow motion.
		Time.fixedDeltaTime = 0.02f * Time.timeScale;

		// WaitForSeconds counts scaled time, so 0.4 s here lasts about 1.33 s of real time at
		// scale 0.3.
		yield return new WaitForSeconds(0.4f);
		if (explosion != null) foreach (var ps in explosion)
		{
			ps.Play();
			ps.playbackSpeed = 1;
		}
		// Restores normal speed and the 0.02 physics step.
		Time.timeScale = 1f;
		Time.fixedDeltaTime = 0.02f * Time.timeScale;

	}
}
