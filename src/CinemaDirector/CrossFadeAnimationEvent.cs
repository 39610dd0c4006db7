using UnityEngine;

namespace CinemaDirector
{
    /// <summary>
    /// Cross fade the specified animation.
    /// If the animation is not assigned to this game object, or assigned but not activated this event does nothing.
    /// </summary>
    [CutsceneItem("Animation", "Cross Fade Animation", CutsceneItemGenre.ActorItem)]
    public class CrossFadeAnimationEvent : CinemaActorEvent
    {
        /// <summary>
        /// Animation to Play.
        /// </summary>
        public string Animation = string.Empty;

        /// <summary>
        /// Selects which other clips fade out as this one fades in: those in the same layer, or all
        /// of them.
        /// </summary>
        public PlayMode PlayMode;

        /// <summary>
        /// Weight to fade the animation to.
        /// </summary>
        public float TargetWeight = 1.0f;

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

                // Other clips fade out as chosen by PlayMode while this clip fades in.
                targetAnimationComponent.CrossFade(Animation, TargetWeight, PlayMode);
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
