/*
 * Plays the attached AudioClipData through AudioManager when the chosen Trigger occurs. Pointer
 * clicks arrive through IPointerClickHandler, enable and disable through Unity's callbacks, and
 * hover or press through OnHover and OnPress. Hover, press and click triggers also require
 * canPlay, while Play() plays unconditionally.
 */
using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// 点击播放音效
/// </summary>
public class AudioSourceClick : MonoBehaviour, IPointerClickHandler
{
    public enum Trigger
    {
        OnClick,
        OnMouseOver,
        OnMouseOut,
        OnPress,
        OnRelease,
        Custom,
        OnEnable,
        OnDisable,
    }

    public AudioClipData audioClip;
    public Trigger trigger = Trigger.OnClick;

    bool mIsOver = false;

    private float volume { get { return AudioManager.Instance.VolumeRatio; } }

    /// <summary>
    /// Plays only while this component is enabled and, when a DaldanexButton is present, while its
    /// button is active and enabled.
    /// </summary>
    bool canPlay
    {
        get
        {

            if (!enabled)
            {
                return false;
            }

            DaldanexButton daldanexBtn = GetComponent<DaldanexButton>();
            if (daldanexBtn == null)
            {
                return true;    // 不存在EyeahButton，默认容许播放
            }
            return daldanexBtn.m_button.isActiveAndEnabled;
        }
    }

    void OnEnable()
    {
        // Enable and disable triggers skip canPlay. During OnDisable, enabled is already false, so
        // canPlay would block every play.
        if (trigger == Trigger.OnEnable)
        {
            AudioManager.Instance.PlaySoundEffect(audioClip);
        }
    }

    void OnDisable()
    {
        if (trigger == Trigger.OnDisable)
        {
            AudioManager.Instance.PlaySoundEffect(audioClip);
        }
    }

    void OnHover(bool isOver)
    {
        if (trigger == Trigger.OnMouseOver)
        {
            // Repeated hover reports with the same state are ignored only for OnMouseOver, so one
            // entry plays once; OnMouseOut has no such filter.
            if (mIsOver == isOver)
            {
                return;
            }
            mIsOver = isOver;
        }

        if (canPlay &&
            ((isOver && trigger == Trigger.OnMouseOver) ||
                        (!isOver && trigger == Trigger.OnMouseOut)))
        {
            AudioManager.Instance.PlaySoundEffect(audioClip);
        }
    }

    void OnPress(bool isPressed)
    {
        if (trigger == Trigger.OnPress)
        {
            // mIsOver is shared with hover tracking, so with OnPress it records the pressed state
            // instead.
            if (mIsOver == isPressed)
            {
                return;
            }
            mIsOver = isPressed;
        }

        // OnRelease plays whenever isPressed is false, with no duplicate filtering.
        if (canPlay && ((isPressed && trigger == Trigger.OnPress) || (!isPressed && trigger == Trigger.OnRelease)))
        {
            AudioManager.Instance.PlaySoundEffect(audioClip);
        }
    }

    void OnSelect(bool isSelected)
    {

    }

    public void Play()
    { AudioManager.Instance.PlaySoundEffect(audioClip); }

    public void OnPointerClick(PointerEventData eventData)
    {
        if (canPlay && trigger == Trigger.OnClick)
        {
            AudioManager.Instance.PlaySoundEffect(audioClip);

        }

    }
}
