// Stand-in for Cinema Director's CinemaDirector.Cutscene: its playing state and running time as plain values (the
// running time advances with Time.deltaTime while it plays), and the timeline's actor events (children of the
// cutscene) triggered when the running time passes their fire time.
using UnityEngine;

namespace CinemaDirector
{
    public class Cutscene : MonoBehaviour
    {
        public enum CutsceneState
        {
            Inactive,
            Playing,
            Paused,
        }

        private CutsceneState state = CutsceneState.Inactive;
        private float runningTime = 0f;

        public void Play()
        {
            state = CutsceneState.Playing;
        }

        public void Pause()
        {
            state = CutsceneState.Paused;
        }

        public void SetRunningTime(float time)
        {
            runningTime = time;
        }

        void Update()
        {
            if (state != CutsceneState.Playing)
                return;
            float before = runningTime;
            runningTime += Time.deltaTime;
            foreach (CinemaActorEvent item in GetComponentsInChildren<CinemaActorEvent>(true))
            {
                if (item.Firetime > before && item.Firetime <= runningTime)
                    item.Trigger(item.Actor);
            }
        }
    }
}
