// Stand-in for Cinema Director's CinemaDirector.Cutscene: there is no timeline here, only its playing state and
// running time as plain values (the running time advances with Time.deltaTime while it plays).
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

        public CutsceneState State
        {
            get { return state; }
        }

        public float RunningTime
        {
            get { return runningTime; }
            set { runningTime = value; }
        }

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
            if (state == CutsceneState.Playing)
                runningTime += Time.deltaTime;
        }
    }
}
