using UnityEngine;

/// <summary>
/// Shakes the rotation with an amplitude that fades out over duration, then restarts at full.
/// </summary>
public class TextWiggle : MonoBehaviour
{
	public float maxAmplitude = 15f;
	private float _currentAmplitude;

	public float duration = 2f;
	public float shakesPerSecond = 10;

	private float _currentTime;
	private float _percentage;

	private bool _wiggle = true;

	// Use this for initialization
	void Start()
	{
		_currentAmplitude = maxAmplitude;
		_percentage = 0;
	}

	// Update is called once per frame
	void Update()
	{
		if (!_wiggle)
			return;

		// Linear decay plus the (1 - p²) factor makes the shake die off faster near the end of
		// each cycle; the factor scales the shown angle, not the running amplitude.
		_currentAmplitude -= Time.deltaTime * maxAmplitude / duration;
		_percentage += Time.deltaTime / duration;

		_currentAmplitude = Mathf.Clamp(_currentAmplitude, 0, maxAmplitude);

		// With shakesPerSecond 10 the sine runs 5 full cycles per second.
		transform.localRotation = Quaternion.Euler(new Vector3(0, 0, Mathf.Sin(Time.time * shakesPerSecond * Mathf.PI) * _currentAmplitude * (1 - Mathf.Pow(_percentage, 2))));
		if (_percentage >= 1)
		{
			_percentage = 0;
			_currentAmplitude = maxAmplitude;
		}
	}

	public void Wiggle(bool wiggle)
	{
		_wiggle = wiggle;
	}
}
