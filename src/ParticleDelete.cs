/*
 * Destroys its object once its particle system has played and then stopped. The isPlaying latch
 * keeps a system that has not started yet from being removed.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class ParticleDelete : MonoBehaviour
{
    public ParticleSystem particles;
    public bool isPlaying;

    void Start()
    {
        particles = GetComponent<ParticleSystem>();
    }

    // Update is called once per frame
    void Update()
    {
        if(particles.isPlaying) {
            isPlaying = true;
        }
        if (particles.isPlaying == false && isPlaying) {
            Destroy(gameObject);
        }
    }
}
