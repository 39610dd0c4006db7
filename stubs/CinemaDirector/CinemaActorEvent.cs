// Stand-in for Cinema Director's CinemaDirector.CinemaActorEvent: the base of an event on an actor's timeline track.
using UnityEngine;

namespace CinemaDirector
{
    public abstract class CinemaActorEvent : MonoBehaviour
    {
        // When on the cutscene's timeline the event fires, and the actor of its track.
        public float Firetime;
        public GameObject Actor;

        public abstract void Trigger(GameObject actor);

        public virtual void Reverse(GameObject actor)
        {
        }
    }
}
