/*
 * Holds a sound-effect clip and a start delay, loading the clip by resource path through
 * ResLoader. AudioManager.PlaySoundEffect reads both fields to play it.
 */
using UnityEngine;

public class AudioClipData : MonoBehaviour
{

    public AudioClip m_clip;
    [Tooltip("延迟多少秒播放"), Range(0, 2.5f)]
    public float m_delay = 0f;

    public AudioClipData(string clipPath, float delay = 0f)
    {
        SetClipData(clipPath, delay);
    }

    public void SetClipData(string clipPath, float delay = 0f)
    {
        // An empty path or a failed load keeps the previous clip, but the delay is still
        // overwritten.
        if(!string.IsNullOrEmpty(clipPath))
        {
            var audioClip = ResLoader.Load<AudioClip>(clipPath);
            if(audioClip != null)
            {
                m_clip = audioClip;
            }        
        }

        m_delay = delay;
    }
}
