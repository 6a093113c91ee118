// Replacement for the Corgi Engine's level events: the five event types the scripts name,
// raised through MMEventManager.
using MoreMountains.Tools;

namespace MoreMountains.CorgiEngine
{
    public enum CorgiEngineEventTypes { LevelStart, PlayerDeath, GameOver, RespawnStart, LoadNextScene }

    public struct CorgiEngineEvent
    {
        public CorgiEngineEventTypes EventType;

        public CorgiEngineEvent(CorgiEngineEventTypes eventType)
        {
            EventType = eventType;
        }

        public static void Trigger(CorgiEngineEventTypes eventType) => MMEventManager.TriggerEvent(new CorgiEngineEvent(eventType));
    }
}
