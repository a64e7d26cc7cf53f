using EduUtils.Events;

namespace EduUtils.Visual
{
    /// <summary>
    /// Destroys its object once its ParticleSystem has finished.
    /// </summary>
    public class ParticleSystemCleaner : ParticleSystemEvent
    {
        protected override void onDone()
        {
            Destroy(gameObject);
        }
    }
}
