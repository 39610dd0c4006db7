using UnityEngine;

namespace CinemaDirector
{
    /// <summary>
    /// Blend the specified animation.
    /// If the animation is not assigned to this game object, or assigned but not activated this event does nothing.
    /// </summary>
    [CutsceneItem("Animation", "Blend Animation", CutsceneItemGenre.ActorItem)]
    public class BlendAnimationEvent : CinemaActorEvent
    {
        /// <summary>
        /// Animation to Play.
        /// </summary>
        public string Animation = string.Empty;

        /// <summary>
        /// Weight to fade the animation to.
        /// </summary>
        public float TargetWeight = 1.0f;

        /// <summary>
        /// How long will this animation take to fade.
        /// </summary>
        public float FadeLength = 0.3f;

        /// <summary>
        /// Called when the Event is Triggered.
        /// </summary>
        /// <param name="actor">The game object that holds the actor component.</param>
        public override void Trigger(GameObject actor)
        {
            // A null actor, or an actor without an Animation component, leaves the event with no
            // effect.
            if (actor != null)
            {
                Animation targetAnimationComponent = actor.GetComponent<Animation>();

                if (!targetAnimationComponent) return;

                // Blends this clip toward TargetWeight over FadeLength seconds without stopping
                // other clips. With the defaults, it reaches weight 1 in 0.3 s.
                targetAnimationComponent.Blend(Animation, TargetWeight, FadeLength);
            }
        }

        /// <summary>
        /// Empty as needed by methodology.
        /// </summary>
        /// <param name="actor">The game object that holds the actor component.</param>
        public override void Reverse(GameObject actor)
        {

        }
    }
}
