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
			// Stepped before the rate is set, so the last frame sets 500; a timeToMax of 0 makes t
			// infinite on the first frame, so the ramp ends there at 500.
			t += Time.deltaTime / timeToMax;
			var emission = _particles.emission;
			emission.rate = new ParticleSystem.MinMaxCurve()
			{
				constantMax = Mathf.Lerp(20, 500, t)
			};
		}
	}
}
