using UnityEngine;


/// <summary>
/// Controls the particle emissions of the child particle systems
/// </summary>
public class JetParticles : MonoBehaviour
{

    private ParticleSystem[] _particles;
    private float[] _maxEmissions;//keeps track of the particle system emissions
    void Start()
    {
        _particles = GetComponentsInChildren<ParticleSystem>();
        _maxEmissions = new float[_particles.Length];

        for (int i = 0; i < _maxEmissions.Length; i++)
        {
            ParticleSystem.EmissionModule em = _particles[i].emission;
            // The configured rate is stored as the full value before emission is zeroed, so the
            // systems start silent.
            _maxEmissions[i] = em.rate.constantMax;
            em.rate = new ParticleSystem.MinMaxCurve() { constantMax = 0.0f, };
            //particle emission is set to 0 to avoid a squirtful emmision of particles
        }
    }
    /// <summary>
    /// Lets the emissions go linearly up to the max amount, based on parameter
    /// </summary>
    /// <param name="t">Percentage of particle emission amount (0-1)</param>
    public void SetBurst(float t)
    {
        t = Mathf.Clamp01(t);
        // Null until Start has run; calls made earlier are ignored.
        if (_maxEmissions != null)
        {
            for (int i = 0; i < _maxEmissions.Length; i++)
            {
                ParticleSystem.EmissionModule em = _particles[i].emission;
                // t 0.5 gives half of each system's stored rate.
                em.rate = new ParticleSystem.MinMaxCurve() { constantMax = Mathf.Lerp(0, _maxEmissions[i], t), };
            }
        }
    }
}
