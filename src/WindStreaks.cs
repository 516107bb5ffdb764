using UnityEngine;

/// <summary>
/// Ramps the emission rate from 20 to 500 over timeToMax seconds, then leaves it.
/// </summary>
public class WindStreaks : MonoBehaviour
{
	public float timeToMax;
	private float _incrementTime;
	private float t;

	private ParticleSystem _particles;

	// Use this for initialization
	void Start ()
	{
		// Not read anywhere in this class.
		_incrementTime = timeToMax/150f;

		_particles = GetComponent<ParticleSystem>();
	}
	
	// Update is called once per frame
	void Update ()
	{
		if (t < 1)
		{
			var emission = _particles.emission;
			emission.rate = new ParticleSystem.MinMaxCurve()
			{
				constantMax = Mathf.Lerp(20, 500, t)
			};
			// A timeToMax of 0 makes t infinite after the first frame, so the ramp ends at once.
			t += Time.deltaTime / timeToMax;
		}
	}
}
