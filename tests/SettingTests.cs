/*
 * Builds the Setting screen when the fixture loads its scene, then drives its sliders, switches
 * and toggles directly. The tests check the effect on AudioManager and DaldanexTextLocalization.
 * The screen is made hidden, so its panel shows only once the Setting state opens it. Each test
 * ends by restoring the audio values and returning to MainHome, because the fixture, singletons
 * and PlayerPrefs are shared.
 */
using UnityEngine;
using Xunit;

/// <summary>
/// The Setting scene: UISetting with its volume sliders, switches and language toggles.
/// </summary>
[Collection("Game")]
public class SettingTests
{
    readonly GameFixture m_game;
    UISetting m_setting;

    public SettingTests(GameFixture game)
    {
        m_game = game;
        game.OnScene("Setting", BuildSetting);
    }

    void BuildSetting()
    {
        // No visible flag, so m_uiObj stays hidden until the state shows it, which the first test
        // asserts.
        m_setting = Ui.Screen<UISetting>("UISetting");
        Transform panel = Ui.Panel(m_setting);
        m_setting.m_titlebar = Ui.Titlebar(panel, EGameStateType.Setting);
        m_setting.m_simpleChineseBtn = Ui.Toggle(panel, "SimpleChinese");
        m_setting.m_traditionalChineseBtn = Ui.Toggle(panel, "TraditionalChinese");
        m_setting.m_englishBtn = Ui.Toggle(panel, "English");
        m_setting.m_musicVolume = Ui.Slider(panel, "Volume");
        m_setting.m_BgmVolume = Ui.Slider(panel, "BgmVolume");
        m_setting.m_BgmSwitch = Ui.Switch(panel, "BgmSwitch");
        m_setting.m_soundEffectVolume = Ui.Slider(panel, "EffectVolume");
        m_setting.m_soundEffectSwitch = Ui.Switch(panel, "EffectSwitch");
        Ui.Activate(m_setting);
    }

    [Fact]
    public void SlidersAndSwitchesSetTheAudioAndComeBackAfterARestart()
    {
        // Known starting values: the slider must read 1 and the switch must be on.
        AudioManager.Instance.BGMVolumeRatio = 1f;
        AudioManager.Instance.SoundEffectSwitch = true;
        m_game.SwitchTo(EGameStateType.Setting);
        Assert.True(m_setting.m_uiObj.activeSelf);
        Assert.Equal(1f, m_setting.m_BgmVolume.m_slider.value);
        Assert.True(m_setting.m_soundEffectSwitch.Value);

        // Setting a Slider's value raises onValueChanged, which is how the screen's handlers run
        // here.
        m_setting.m_BgmVolume.m_slider.value = 0.25f;
        m_setting.m_musicVolume.m_slider.value = 0.5f;
        m_setting.m_soundEffectSwitch.m_button.onClick.Invoke();

        Assert.Equal(0.25f, AudioManager.Instance.BGMVolumeRatio);
        // The effective BGM volume is the music ratio times the BGM ratio: 0.5 × 0.25 = 0.125,
        // compared to 3 decimals.
        Assert.Equal(0.125f, AudioManager.Instance.BGMVolume, 3);
        Assert.False(AudioManager.Instance.SoundEffectSwitch);
        // A new AudioManager, as after a restart, reads them back from PlayerPrefs.
        AudioManager next = new GameObject("restarted AudioManager").AddComponent<AudioManager>();
        Assert.Equal(0.25f, next.BGMVolumeRatio);
        Assert.Equal(0.5f, next.VolumeRatio);
        Assert.False(next.SoundEffectSwitch);

        // Restored because PlayerPrefs persist into later tests.
        AudioManager.Instance.VolumeRatio = 1f;
        AudioManager.Instance.BGMVolumeRatio = 1f;
        AudioManager.Instance.SoundEffectSwitch = true;
        m_game.SwitchTo(EGameStateType.MainHome);
        m_game.AssertNoExceptions();
    }

    [Fact]
    public void LanguageTogglesChangeTheTranslatedSignInLabel()
    {
        m_game.SwitchTo(EGameStateType.Setting);
        // The untranslated text, kept to compare against.
        string label = DICT_COMMON_LABEL.Para[54].DESCRIPTION;

        // Setting isOn raises the toggle's onValueChanged.
        m_setting.m_englishBtn.m_toggle.isOn = true;
        Assert.Equal(LANGUAGE.ENGLISN, DaldanexTextLocalization.LANGUAGE);
        Assert.NotEqual(label, DaldanexTextLocalization.GetTranslageText(label));
        Assert.Equal("Day 3", string.Format(DaldanexTextLocalization.GetTranslageText(label), 3));

        // Without the scene's toggle group the Chinese toggle is still on: turn it off and on.
        m_setting.m_simpleChineseBtn.m_toggle.isOn = false;
        m_setting.m_simpleChineseBtn.m_toggle.isOn = true;
        Assert.Equal(LANGUAGE.SIMPLIED_CHINESE, DaldanexTextLocalization.LANGUAGE);
        // In simplified Chinese the label comes back unchanged.
        Assert.Equal(label, DaldanexTextLocalization.GetTranslageText(label));
        m_game.SwitchTo(EGameStateType.MainHome);
        m_game.AssertNoExceptions();
    }
}
