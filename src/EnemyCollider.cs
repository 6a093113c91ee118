/*
 * Raises the engine's PlayerDeath event whenever a collider tagged Enemy enters this trigger.
 */
using UnityEngine;
using MoreMountains.CorgiEngine;

public class EnemyCollider : MonoBehaviour
{
    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.tag == "Enemy") { 
            CorgiEngineEvent.Trigger(CorgiEngineEventTypes.PlayerDeath);
        }
    }
}
