/*
 * Keeps one prefab instance per live particle of the attached ParticleSystem. After each frame's
 * update it moves each instance to its particle's position and hides the spare ones. Instances are
 * created as needed and this component never destroys them, so the pool only grows.
 */
using System.Collections.Generic;
using UnityEngine;

[RequireComponent(typeof(ParticleSystem))]
public class AttachGameObjectsToParticles : MonoBehaviour
{
    List<GameObject> m_Instances = new List<GameObject>();
    public GameObject m_Prefab;

    ParticleSystem m_ParticleSystem;
    ParticleSystem.Particle[] m_Particles;

    void Start()
    {
        m_ParticleSystem = GetComponent<ParticleSystem>();
        // Sized once to the configured maximum so GetParticles can fill the same buffer every
        // frame.
        m_Particles = new ParticleSystem.Particle[m_ParticleSystem.main.maxParticles];
    }

    void LateUpdate()
    {
        int count = m_ParticleSystem.GetParticles(m_Particles);

        while (m_Instances.Count < count)
            m_Instances.Add(Instantiate(m_Prefab, m_ParticleSystem.transform));

        // Particle positions are in world or local space depending on this setting, so the
        // matching transform property is written.
        bool worldSpace = (m_ParticleSystem.main.simulationSpace == ParticleSystemSimulationSpace.World);
        for (int i = 0; i < m_Instances.Count; i++)
        {
            if (i < count)
            {
                if (worldSpace)
                    m_Instances[i].transform.position = m_Particles[i].position;
                else
                    m_Instances[i].transform.localPosition = m_Particles[i].position;
                m_Instances[i].SetActive(true);
            }
            else
            {
                m_Instances[i].SetActive(false);
            }
        
        }
    }
}
