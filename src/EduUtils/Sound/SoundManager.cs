/*
 * Keeps one shared object that carries an AudioSource for each added clip. addSound creates the
 * source, sets its clip and wraps it in a SoundClip tagged with a group, and Play plays that
 * source. reset destroys the object, and every source on it, and drops the instance, so the next
 * getInstance starts a fresh object while SoundClips made earlier still point at destroyed
 * sources.
 */
using UnityEngine;

namespace EduUtils.Sound
{
    /// <summary>
    /// Holds the sounds of a scene, each played through its own AudioSource.
    /// </summary>
    public class SoundManager
    {
        private static SoundManager _instance;
        /// <summary>
        /// Created together with the instance, so the first getInstance call is what makes the
        /// object.
        /// </summary>
        private readonly GameObject _sourcesObject = new GameObject("Sound Manager");

        public static SoundManager getInstance()
        {
            if (_instance == null) _instance = new SoundManager();
            return _instance;
        }

        /// <summary>
        /// Drops the instance and its sounds.
        /// </summary>
        public static void reset()
        {
            if (_instance != null) Object.Destroy(_instance._sourcesObject);
            _instance = null;
        }

        public SoundClip addSound(AudioClip clip, string group)
        {
            AudioSource source = _sourcesObject.AddComponent<AudioSource>();
            source.clip = clip;
            return new SoundClip(source, group);
        }
    }

    public class SoundClip
    {
        public readonly string group;
        private readonly AudioSource _source;

        public SoundClip(AudioSource source, string group)
        {
            _source = source;
            this.group = group;
        }

        public void Play()
        {
            _source.Play();
        }
    }
}
