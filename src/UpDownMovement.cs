/*
 * Bobs the object along moveVec around its start position, up to moveRange either way; delay
 * shifts the phase so copies move out of step.
 */
using UnityEngine;

public class UpDownMovement : MonoBehaviour
{
	private Vector3 startPos;

	public Vector3 moveVec = Vector3.up;
	public float moveRange = 5;
	public float moveSpeed = 2;
	public float delay = 0.1f;

	void Start()
	{
		startPos = transform.position;
	}

	// Update is called once per frame
	void Update()
	{
		transform.position = startPos + moveVec * (moveRange * Mathf.Sin((Time.timeSinceLevelLoad + delay) * moveSpeed));
	}
}
