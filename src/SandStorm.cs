using UnityEngine;

/// <summary>
/// The dehydrate enviro's storm. maxParticles caps each of its particle systems; sand goggles
/// lower it right after the storm is spawned, so it is applied in Start.
/// </summary>
public class SandStorm : MonoBehaviour
{
    public int maxParticles = 100;

    void Start()
    {
        ParticleSystem[] systems = GetComponentsInChildren<ParticleSystem>();
        for (int i = 0; i < systems.Length; i++)
        {
            systems[i].maxParticles = maxParticles;
        }
    }
}
