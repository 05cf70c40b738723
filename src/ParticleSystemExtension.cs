/*
 * Adds helpers that turn a particle system's emission on or off and read or set the maximum
 * constant of its rate.
 */
using UnityEngine;

public static class ParticleSystemExtension
{
  public static void EnableEmission(this ParticleSystem particleSystem, bool enabled)
  {
    // Setting a property on the module struct writes through to the particle system.
    ParticleSystem.EmissionModule em = particleSystem.emission;
    em.enabled = enabled;
  }

  public static float GetEmissionRate(this ParticleSystem particleSystem)
  {
    return particleSystem.emission.rate.constantMax;
  }

  public static void SetEmissionRate(this ParticleSystem particleSystem, float emissionRate)
  {
    ParticleSystem.EmissionModule em = particleSystem.emission;
    // The rate curve is a plain struct, so it is edited as a copy and assigned back.
    ParticleSystem.MinMaxCurve rate = em.rate;
    rate.constantMax = emissionRate;
    em.rate = rate;
  }
}
