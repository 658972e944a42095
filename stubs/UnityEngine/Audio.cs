// Stand-in for the Unity engine's Camera and audio components. Nothing is drawn or heard: a
// renderer and a sound device are not rebuilt; a source plays for its clip's length.
namespace UnityEngine
{
    public class Camera : Behaviour
    {
        /// <summary>The first enabled camera tagged MainCamera.</summary>
        public static Camera main
        {
            get
            {
                foreach (GameObject go in EngineLoop.LiveObjects())
                {
                    Camera camera = go.GetComponent<Camera>();
                    if (go.tag == "MainCamera" && camera != null && camera.isActiveAndEnabled)
                        return camera;
                }
                return null;
            }
        }
    }

    public class AudioListener : Behaviour
    {
    }

    public class AudioSource : Behaviour
    {
        bool m_playing;
        float m_endTime;
        float m_oneShotEnd;

        public AudioClip clip { get; set; }

        public float volume { get; set; } = 1f;

        public bool mute { get; set; }

        public bool loop { get; set; }

        /// <summary>
        /// True from Play until the clip's length has passed (until Stop when looping), or while a
        /// one-shot lasts.
        /// </summary>
        public bool isPlaying
        {
            get { return (m_playing && (loop || Time.time < m_endTime)) || Time.time < m_oneShotEnd; }
        }

        public void Play()
        {
            m_playing = clip != null;
            m_endTime = Time.time + (clip == null ? 0f : clip.length);
        }

        public void Stop()
        {
            m_playing = false;
        }

        /// <summary>Plays the clip once, at volumeScale times the source's volume.</summary>
        public void PlayOneShot(AudioClip oneShot, float volumeScale = 1f)
        {
            if (oneShot != null)
                m_oneShotEnd = Mathf.Max(m_oneShotEnd, Time.time + oneShot.length);
        }
    }
}
