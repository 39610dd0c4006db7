// Stand-in for Cinema Director's SendMessageGameObject event: at its fire time it sends a message to its actor.
using UnityEngine;

namespace CinemaDirector
{
    public class SendMessageGameObject : CinemaActorEvent
    {
        public string MethodName;

        public override void Trigger(GameObject actor)
        {
            if (actor != null)
                actor.SendMessage(MethodName, SendMessageOptions.DontRequireReceiver);
        }
    }
}
