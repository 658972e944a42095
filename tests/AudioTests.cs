/*
 * Tests the audio manager against the running game. Entering Login starts the battle music, and
 * the music's switch mutes it without stopping it. The folder-path setters accept empty and
 * one-character values. One-shot effects obey their switch and delay and then remove their child
 * object, long effects play on their own object, and a click handler plays the clip named by an
 * AudioClipData. Each test reaches the shared AudioManager.Instance, advances frames through the
 * fixture and ends with its AssertNoExceptions check.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;

[Collection("Game")]
public class AudioTests
{
    readonly GameFixture m_game;

    public AudioTests(GameFixture game)
    {
        m_game = game;
    }

    static AudioManager Audio
    {
        get { return AudioManager.Instance; }
    }

    /// <summary>
    /// Effects are looked up as children of AudioSourceGo named like the clip, so null means no
    /// effect object exists at that moment.
    /// </summary>
    static Transform Effect(string name)
    {
        return Audio.AudioSourceGo.transform.Find(name);
    }

    [Fact]
    public void EnteringLoginPlaysTheBattleMusic()
    {
        Audio.BGMSwitch = true;
        m_game.SwitchTo(EGameStateType.Login);
        Assert.Equal("music_battle", Audio.BGMAudio.clip.name);
        Assert.True(Audio.BGMAudio.isPlaying);
        Assert.False(Audio.BGMAudio.mute);

        // A switched-off background keeps playing muted.
        Audio.BGMSwitch = false;
        Audio.PlayBGM("music_battle");
        Assert.True(Audio.BGMAudio.mute);
        Audio.BGMSwitch = true;

        // The folders may be empty (the clip name is then the path) or one character long.
        Audio.BGMFolderPath = "";
        Audio.SoundEffectPath = "x";
        Assert.Equal("", Audio.BGMFolderPath);
        Assert.Equal("x", Audio.SoundEffectPath);
        // A trailing backslash given to BGMFolderPath is not kept: the assertion below expects
        // "Audios".
        Audio.BGMFolderPath = "Audios\\";
        Audio.SoundEffectPath = "Audios";
        Assert.Equal("Audios", Audio.BGMFolderPath);
        m_game.SwitchTo(EGameStateType.MainHome);
        m_game.AssertNoExceptions();
    }

    [Fact]
    public void EffectsFollowTheSwitchAndTheDelayAndGoAwayOncePlayed()
    {
        Audio.SoundEffectSwitch = false;
        Audio.PlaySoundEffect("music_battle", 0f);
        Assert.Null(Effect("music_battle"));

        Audio.SoundEffectSwitch = true;
        Audio.PlaySoundEffect("music_battle", 0f);
        // The effect object is there after two frames and gone within ten more, so a played effect
        // removes itself.
        m_game.Frames(2);
        Assert.NotNull(Effect("music_battle"));
        m_game.Frames(10);
        Assert.Null(Effect("music_battle"));

        // With a delay of 0.5 nothing exists after 20 frames; FramesUntil, given a limit of 20,
        // then waits for the object to appear.
        Audio.PlaySoundEffect("music_battle", 0.5f);
        m_game.Frames(20);
        Assert.Null(Effect("music_battle"));
        m_game.FramesUntil(() => Effect("music_battle") != null, 20);
        m_game.Frames(10);

        // A long effect plays on its own object.
        AudioSource source = Audio.PlayLongSoundEffect("music_battle");
        Assert.Equal("music_battle", source.clip.name);
        // An unknown clip name gives null rather than a source.
        Assert.Null(Audio.PlayLongSoundEffect("no_such_clip"));
        m_game.AssertNoExceptions();
    }

    [Fact]
    public void ClickPlaysTheClipOfItsAudioClipData()
    {
        Audio.SoundEffectSwitch = true;
        m_game.Frames(3);
        GameObject button = new GameObject("click");
        AudioClipData clip = button.AddComponent<AudioClipData>();
        clip.SetClipData("Audios\\music_battle");
        AudioSourceClick click = button.AddComponent<AudioSourceClick>();
        click.audioClip = clip;

        // The handler is called directly with an empty PointerEventData; the effect child takes
        // the last part of the clip path, music_battle.
        click.OnPointerClick(new PointerEventData(null));

        Assert.NotNull(Effect("music_battle"));
        // The button is destroyed and ten frames run so the played effect and the button are gone
        // before the fixture's check.
        Object.Destroy(button);
        m_game.Frames(10);
        m_game.AssertNoExceptions();
    }
}
