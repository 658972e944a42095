using UnityEngine;

/// <summary>
/// Frame animation: shows its sprites one after another on its image, once or in a loop.
/// </summary>
public class DaldanexAnimation : MonoBehaviour
{
    public enum PlayMode
    {
        /// <summary>Runs through the frames once and stays on the last one.</summary>
        PlayOnce,
        /// <summary>Starts again from the first frame after the last one.</summary>
        PlayLoop,
    }

    public DaldanexImage m_image;
    public Sprite[] m_frames = new Sprite[0];
    /// <summary>
    /// Seconds each frame is shown.
    /// </summary>
    public float m_frameTime = 0.1f;

    private PlayMode m_mode;
    private bool m_playing;
    private float m_time;

    #region Unity
    private void Update()
    {
        if (!m_playing)
        {
            return;
        }
        m_time += Time.deltaTime;
        int frame = (int)(m_time / m_frameTime);
        if (frame >= m_frames.Length)
        {
            if (m_mode == PlayMode.PlayLoop)
            {
                frame %= m_frames.Length;
            }
            else
            {
                frame = m_frames.Length - 1;
                m_playing = false;
            }
        }
        m_image.m_image.sprite = m_frames[frame];
    }
    #endregion

    /// <summary>
    /// Starts from the first frame at once, whether or not Start has run.
    /// </summary>
    public void Play(PlayMode mode)
    {
        m_mode = mode;
        m_time = 0f;
        m_playing = m_frames.Length > 0;
        if (m_playing)
        {
            m_image.m_image.sprite = m_frames[0];
        }
    }

    public void Show()
    {
        gameObject.SetActive(true);
    }
}
