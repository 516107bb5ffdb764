/*
 * Spawns a random obstacle prefab every 2.5 seconds far below the play area at y -200, at a random
 * x and z. Its rotation is the prefab's own plus a random turn about the vertical axis.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ObstacleEmitter : MonoBehaviour {

	public Obstacle[] Obstacle;
	private float _ySpawnLocation = -200f;
	// Use this for initialization
	void Start () {
		StartCoroutine("Spawn");
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	public IEnumerator Spawn()
	{
		while(true)
		{
			float x = Random.Range(-12f, 12f);
			float z = Random.Range(-7f, 7f);
			int index = Random.Range(0, Obstacle.Length);
			Instantiate(Obstacle[index], new Vector3(x, _ySpawnLocation, z), Quaternion.Euler(Obstacle[index].transform.rotation.eulerAngles + new Vector3(0, Random.Range(0f, 360f), 0)));
			yield return new WaitForSeconds(2.5f);
		}
	}
}
