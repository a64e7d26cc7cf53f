using UnityEngine;

namespace EduUtils.Sound
{
    /// <summary>
    /// Plays the game's clips, each through its own AudioSource on one object.
    /// </summary>
    public class SoundManager
    {
        private static SoundManager instance;
        private GameObject holder;

        /// <summary>
        /// Drops every clip; the next getInstance starts with none.
        /// </summary>
        public static void reset()
        {
            if (instance != null)
            {
                Object.Destroy(instance.holder);
                instance = null;
            }
        }

        public static SoundManager getInstance()
        {
            if (instance == null || instance.holder == null)
            {
                instance = new SoundManager();
                instance.holder = new GameObject("SoundManager");
            }
            return instance;
        }

        /// <summary>
        /// The group names the mixer group; every group plays alike here.
        /// </summary>
        public SoundClip addSound(AudioClip clip, string group)
        {
            AudioSource source = holder.AddComponent<AudioSource>();
            source.clip = clip;
            return new SoundClip(source);
        }

        public void Play(SoundClip clip)
        {
            clip.source.volume = clip.RelativeVolume;
            clip.source.Play();
        }

        public bool IsPlaying(SoundClip clip)
        {
            return clip.source.isPlaying;
        }
    }

    /// <summary>
    /// A clip added to the SoundManager; RelativeVolume applies from its next play.
    /// </summary>
    public class SoundClip
    {
        internal AudioSource source;
        public float RelativeVolume = 1f;

        internal SoundClip(AudioSource source)
        {
            this.source = source;
        }
    }
}
