// Stand-in for Cinema Director's CinemaDirector.CinemaActorEvent: the base of an event on an actor's timeline track.
using UnityEngine;

namespace CinemaDirector
{
    public abstract class CinemaActorEvent : MonoBehaviour
    {
        public abstract void Trigger(GameObject actor);

        public virtual void Reverse(GameObject actor)
        {
        }
    }
}
