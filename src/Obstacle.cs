/*
 * Moves a spawned obstacle upward at the gameplay speed read once at spawn, spins it slowly, and
 * removes it above y 100. Touching a live player parents the player to the obstacle, shakes the
 * camera, kills the player and reports the death. Sheep may bleat once near the middle.
 */
using UnityEngine;

public class Obstacle : MonoBehaviour {
	private float _speed;
	private float xAngle;
	private float yAngle;
	private float zAngle;
	public bool StayUpright = false;
	public bool isSheep = false;
	private bool isSoundPlaying = false;
	// Use this for initialization
	void Start () {
		xAngle = StayUpright ? 0 : Random.Range(-20, 20);
		yAngle = Random.Range(-20, 20);
		zAngle = StayUpright ? 0 : Random.Range(-20, 20);
		_speed = (GM_GameManager.instance != null ? GM_GameManager.instance.gm_Gameplay.ObstacleSpeed : 10);
	}

	void Update () {
		// Rises straight up in world space; along its own up axis a tumbling obstacle would circle.
		transform.position += Vector3.up * (_speed * Time.deltaTime);
		transform.Rotate(xAngle * Time.deltaTime, yAngle *Time.deltaTime,zAngle*Time.deltaTime );
		if(transform.position.y > 100)
		{
			Destroy(gameObject);
		}
		
		if(transform.position.y > -10){
			if(transform.position.y < 10 && isSheep && !isSoundPlaying)
			{
				int x = Random.Range(0, 10);
				print("Random sheep: "+ x);
				// Range(0, 10) gives 0 to 9, so only 7 to 9 play the sound: a 3 in 10 chance,
				// tried once per sheep.
				if(x>6)
				{
					Camera.main.GetComponent<MenuSounds>().PlaySheep();
				}
				isSoundPlaying = true;
			}
		}
	}
	
	void OnTriggerEnter(Collider collider)
	{
		Player player = collider.GetComponent<Player>();
		if(player !=null && !player.Dead)
		{
			//hit with player
			player.transform.parent = this.transform;
			Camera.main.GetComponent<CameraShakeEffect>().ShakeCam();
			player.Kill();
			if(GM_GameManager.instance != null)
			GM_GameManager.instance.gm_Gameplay.KillPlayer(player.playerID);
		}
	}
}
