/*
 * Settings panel that mirrors AudioManager and the localisation language. On start it loads the
 * current volumes, switches and language into its sliders, switches and toggles, then forwards
 * every user change back. Show and hide are driven by the UI_SYS_SETTING_SHOW and
 * UI_SYS_SETTING_HIDE events, and SettingSys raises the show event once the Setting scene loads.
 */
using UnityEngine;
using UnityEngine.Events;
using csproto;

public class UISetting : UIBase
{
    public UISystemTitlebar m_titlebar;

    public DaldanexToggle m_simpleChineseBtn;
    public DaldanexToggle m_traditionalChineseBtn;
    public DaldanexToggle m_englishBtn;

    public DaldanexSlider m_musicVolume;
    public DaldanexSlider m_BgmVolume;
    public DaldanexSwitch m_BgmSwitch;

    public DaldanexSlider m_soundEffectVolume;
    public DaldanexSwitch m_soundEffectSwitch;
    

    protected override SysEventData[] GetUIEventMap()
    {
        return new[]
        {
            new SysEventData((int)EVENT_TYPE.UI_SYS_SETTING_SHOW, Show),
            new SysEventData((int)EVENT_TYPE.UI_SYS_SETTING_HIDE, Hide),       
        };
    }

    protected override void OnAwaked()
    {
    }

    protected override void OnStarted()
    {
        VoiceEvents();

        UIEvents();
    }

    protected override void OnDestroyed()
    {

    }
    protected override void OnShowed(IEvent evt)
    {
        

    }

    protected override void OnHided(IEvent evt)
    {

    }
    #region Voice
    void VoiceEvents()
    {
        // Each slider gets its stored value before its listener is attached, so the initial
        // assignment does not call back into AudioManager.
        m_musicVolume.m_slider.value = AudioManager.Instance.VolumeRatio;
        m_musicVolume.m_slider.onValueChanged.AddListener((float Volume) =>
        {
            // The master slider recomputes both channel volumes. For example, master 0.5 with an
            // effect ratio of 1 gives effects a volume of 0.5.
            AudioManager.Instance.VolumeRatio = Volume;
        });

        m_BgmVolume.m_slider.value = AudioManager.Instance.BGMVolumeRatio;
        m_BgmVolume.m_slider.onValueChanged.AddListener((float Volume) =>
        {
            AudioManager.Instance.BGMVolumeRatio = Volume;
        });

        m_soundEffectVolume.m_slider.value = AudioManager.Instance.SoundEffectVolumeRatio;
        m_soundEffectVolume.m_slider.onValueChanged.AddListener((float Volume) =>
        {
            AudioManager.Instance.SoundEffectVolumeRatio = Volume;
        });

        // Likewise, the switch callback is attached only after Value is set, and assigning
        // onValueChange replaces any earlier callback.
        m_BgmSwitch.Value = AudioManager.Instance.BGMSwitch;
        m_BgmSwitch.onValueChange = (bool switchState) =>
        {
            // Toggling BGM mutes or unmutes the music source and persists the choice immediately.
            AudioManager.Instance.BGMSwitch = switchState;
        };

        m_soundEffectSwitch.Value = AudioManager.Instance.SoundEffectSwitch;
        m_soundEffectSwitch.onValueChange = (bool switchState) =>
        {
            AudioManager.Instance.SoundEffectSwitch = switchState;
        };



   
    }
    #endregion
    #region UIEvents

    private void UIEvents()
    {
        // Only a toggle turning on changes the language; the false notification from a toggle
        // turning off is ignored.
        m_simpleChineseBtn.m_toggle.onValueChanged.AddListener((bool isSelected) =>
        {
            if(isSelected)
            {
                OnChangeLanguage(LANGUAGE.SIMPLIED_CHINESE);
            }
        });
        m_traditionalChineseBtn.m_toggle.onValueChanged.AddListener((bool isSelected) =>
        {
            if(isSelected)
            {
                OnChangeLanguage(LANGUAGE.TRADITIONAL_CHINESE);
            }
        });
        m_englishBtn.m_toggle.onValueChanged.AddListener((bool isSelected) =>
        {
            if(isSelected)
            {
                OnChangeLanguage(LANGUAGE.ENGLISN);
            }
        });

        // These run after the listeners are attached, so when a toggle's state changes to on for
        // the current language, its listener fires and reassigns that same language.
        m_simpleChineseBtn.m_toggle.isOn = (DaldanexTextLocalization.LANGUAGE == LANGUAGE.SIMPLIED_CHINESE);
        m_traditionalChineseBtn.m_toggle.isOn = DaldanexTextLocalization.LANGUAGE == LANGUAGE.TRADITIONAL_CHINESE;
        m_englishBtn.m_toggle.isOn = DaldanexTextLocalization.LANGUAGE == LANGUAGE.ENGLISN;
    }
    void OnChangeLanguage(LANGUAGE language)
    {
        DaldanexTextLocalization.LANGUAGE = language;
    }
    #endregion
}
