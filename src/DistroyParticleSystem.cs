/*
 * When DataManager marks the phone as low-end, this destroys every listed particle object in
 * Awake, before the particles can play.
 */
using System.Collections.Generic;
using UnityEngine;

public class DistroyParticleSystem : MonoBehaviour {

    public List<ParticleSystem> particles;

    void Awake()
    {
        if(DataManager.Instance.isGarbagePhone)
        {
            for (int i = 0; i < particles.Count; i++)
            {
                Destroy(particles[i].gameObject);
            }
        }
    }
}
