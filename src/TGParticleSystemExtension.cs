/*
 * Extension methods that set a particle system's start lifetime, constant emission rate and
 * emission on or off through its modules.
 */
using UnityEngine;

public static class TGParticleSystemExtension 
{
    public static void SetStartLifetime(this ParticleSystem particle, float lifetime) 
    {
        // The module is a handle, so writing through this local copy changes the particle system.
        var module = particle.main;
        module.startLifetime = lifetime;
    }

    public static void SetEmissionRate(this ParticleSystem particle, float emissionRate) 
    {
        var module = particle.emission;
        module.rateOverTime = emissionRate;
    }

    public static void SetEmissionEnabled(this ParticleSystem particle, bool enabled) 
    {
        var module = particle.emission;
        module.enabled = enabled;
    }
}
