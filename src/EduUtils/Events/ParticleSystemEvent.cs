/*
 * Polls the ParticleSystem on its object each frame. On the first frame it is no longer alive,
 * done is set, subscribers are raised and then onDone runs, so neither step happens twice.
 */
using UnityEngine;
using UnityEngine.Events;

namespace EduUtils.Events
{
    /// <summary>
    /// Raises ParticleSystemDone once, when the ParticleSystem on its object has finished.
    /// </summary>
    public class ParticleSystemEvent : MonoBehaviour
    {
        public event UnityAction<ParticleSystemEvent> ParticleSystemDone;
        private bool done;

        void Update()
        {
            if (done || GetComponent<ParticleSystem>().IsAlive())
            {
                return;
            }
            done = true;
            if (ParticleSystemDone != null)
            {
                ParticleSystemDone(this);
            }
            onDone();
        }

        protected virtual void onDone()
        {
        }
    }
}
