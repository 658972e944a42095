/*
 * Central audio controller that lazily creates one "AudioManager" GameObject, placed under
 * GameRoot when one exists, carrying the AudioListener and a looping background-music AudioSource.
 * Each sound effect gets its own child GameObject. Volume is a master ratio multiplied by a
 * per-channel ratio, and every ratio and switch setter writes through to PlayerPrefs, which Awake
 * reads back. Clips load through ResLoader from a folder path joined to the name with a backslash.
 * Coroutines delay effects and destroy one-shot effect objects once their source stops playing.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class AudioManager : UnitySingleton<AudioManager>
{
    #region 成员变量

    private GameObject m_audioSourceGo;
    private AudioListener m_audioListener;

    private AudioSource m_BGMAudio;

    private bool m_soundEffectSwitch;

    private string m_BGMFolderPath;
    private string m_SoundEffectPath;

    private float m_volumeRatio;
    private float m_BGMVolumeRatio;
    private float m_soundEffectVolumeRatio;
    /// <summary>
    /// Effective effect volume (master times effect ratio). BGM keeps its volume on its AudioSource
    /// instead, while effects read this value each time they start.
    /// </summary>
    private float m_soundEffectVolume;
    #endregion

    #region 属性

    /// <summary>
    /// 游戏音源对象
    /// </summary>
    public GameObject AudioSourceGo
    {
        get
        {
            // Built on first access. BGMAudio and every short effect hang off this GameObject, so
            // touching any of them creates it and the AudioListener.
            if (m_audioSourceGo == null)
            {

                GameRoot gameRootObj = GameObject.FindObjectOfType<GameRoot>();
                m_audioSourceGo = new GameObject("AudioManager");

                if (gameRootObj != null)
                {
                    m_audioSourceGo.transform.SetParent(gameRootObj.gameObject.transform);
                }
                
                AudioListener = m_audioSourceGo.AddComponent<AudioListener>();

            }
            return m_audioSourceGo;
        }
    }

    public AudioListener AudioListener
    {
        get
        {
            return m_audioListener;
        }

        set
        {
            m_audioListener = value;
        }
    }

    /// <summary>
    /// 背景音乐音效
    /// </summary>
    public AudioSource BGMAudio
    {
        get
        {
            if (m_BGMAudio == null)
            {
                // Created on demand on the shared GameObject. BGMSwitch and BGMVolume go through
                // this property, so even reading them creates the source.
                m_BGMAudio = AudioSourceGo.AddComponent<AudioSource>();
                m_BGMAudio.loop = true;
            }
            return m_BGMAudio;
        }

        set
        {
            m_BGMAudio = value;
        }
    }

    /// <summary>
    /// 背景音乐开关
    /// </summary>
    /// <value>The BGM switch.</value>
    public bool BGMSwitch
    {
        get
        {
            return !BGMAudio.mute;
        }
        set
        {
            BGMAudio.mute = !value;
            // Persists the value read back from the source's mute flag, so the stored int matches
            // the actual state.
            PlayerPrefs.SetInt("BGMSwitch", BGMSwitch ? 1 : 0);
        }
    }
    /// <summary>
    /// 音效开关
    /// </summary>
    /// <value>The sound effect switch.</value>
    public bool SoundEffectSwitch
    {
        get
        {
            return m_soundEffectSwitch;
        }
        set
        {
            m_soundEffectSwitch = value;
            PlayerPrefs.SetInt("SoundEffectSwitch", SoundEffectSwitch ? 1 : 0);
        }
    }

    /// <summary>
    /// 背景音乐文件夹路径
    /// 该路径使用的是相对路径，参照值为：Resources路径
    /// </summary>
    /// <value>The music folder path.</value>
    public string BGMFolderPath
    {
        get
        {
            return m_BGMFolderPath;
        }
        set
        {
            m_BGMFolderPath = value.Trim();
            // The literal "\\\\" is two backslash characters. A value ending in two backslashes
            // loses both here, and a single trailing backslash is removed by the next check, so
            // the folder never ends in a separator before LoadBGM adds one.
            if (m_BGMFolderPath.EndsWith("\\\\"))
            {
                m_BGMFolderPath = m_BGMFolderPath.Remove(m_BGMFolderPath.LastIndexOf("\\\\")).Trim();
            }
            if (m_BGMFolderPath.EndsWith("\\"))
            {
                m_BGMFolderPath = m_BGMFolderPath.Remove(m_BGMFolderPath.LastIndexOf("\\")).Trim();
            }
        }
    }
    /// <summary>
    /// 音效音乐文件夹路径
    /// 该路径使用的是相对路径，参照值为：Resources路径
    /// </summary>
    /// <value>The music folder path.</value>
    public string SoundEffectPath
    {
        get
        {
            return m_SoundEffectPath;
        }
        set
        {
            m_SoundEffectPath = value.Trim();
            // Same trailing-separator trimming as BGMFolderPath, so LoadSoundEffect can append
            // exactly one backslash.
            if (m_SoundEffectPath.EndsWith("\\\\"))
            {
                m_SoundEffectPath = m_SoundEffectPath.Remove(m_SoundEffectPath.LastIndexOf("\\\\")).Trim();
            }
            if (m_SoundEffectPath.EndsWith("\\"))
            {
                m_SoundEffectPath = m_SoundEffectPath.Remove(m_SoundEffectPath.LastIndexOf("\\")).Trim();
            }
        }
    }
    /// <summary>
    /// 游戏音量大小
    /// </summary>
    public float VolumeRatio
    {
        get
        {
            return m_volumeRatio;
        }
        set
        {
            // Changing the master ratio recomputes both channel volumes. For example, master 0.5
            // with a BGM ratio of 0.8 gives a BGM source volume of 0.4. Values outside 0 to 1 are
            // clamped first, so 1.3 acts as 1.
            m_volumeRatio = Mathf.Clamp(value, 0, 1f);
            BGMVolume = VolumeRatio * BGMVolumeRatio;
            SoundEffectVolume = VolumeRatio * SoundEffectVolumeRatio;
            PlayerPrefs.SetFloat("VolumeRatio", VolumeRatio);
        }
    }
    /// <summary>
    /// 背景音乐音量大小
    /// </summary>
    /// <value>The BGM volume ratio.</value>
    public float BGMVolumeRatio
    {
        get
        {
            return m_BGMVolumeRatio;
        }
        set
        {
            m_BGMVolumeRatio = Mathf.Clamp(value, 0f, 1f);
            // Only the BGM product is recomputed here, using the current master ratio.
            BGMVolume = VolumeRatio * BGMVolumeRatio;
            PlayerPrefs.SetFloat("BGMVolumeRatio", BGMVolumeRatio);
        }
    }
    /// <summary>
    /// 音效音乐音量大小
    /// </summary>
    /// <value>The sound effect volume ratio.</value>
    public float SoundEffectVolumeRatio
    {
        get
        {
            return m_soundEffectVolumeRatio;
        }
        set
        {
            m_soundEffectVolumeRatio = Mathf.Clamp(value, 0, 1);
            SoundEffectVolume = VolumeRatio * SoundEffectVolumeRatio;
            PlayerPrefs.SetFloat("SoundEffectVolumeRatio", SoundEffectVolumeRatio);
        }
    }
    /// <summary>
    /// 背景音乐音量大小
    /// </summary>
    /// <value>The BGM volume.</value>
    public float BGMVolume
    {
        get
        {
            return BGMAudio.volume;
        }
        set
        {
            // Written straight to the AudioSource, so it applies to music that is already playing.
            BGMAudio.volume = Mathf.Clamp(value, 0, 1f);
        }
    }
    /// <summary>
    /// 音效音乐音量大小
    /// </summary>
    /// <value>The sound effect volume.</value>
    public float SoundEffectVolume
    {
        get
        {
            return m_soundEffectVolume;
        }
        set
        {
            // One-shots already playing keep the volume they started with, and only later effects
            // use a new value.
            m_soundEffectVolume = Mathf.Clamp(value, 0, 1);
        }
    }
    #endregion
    #region Mono
    public override void Awake()
    {
        base.Awake();

        BGMFolderPath = "Audios";
        SoundEffectPath = "Audios";
        // Order matters: when VolumeRatio is restored, both channel ratios are still 0, so both
        // channel volumes stay 0 until the next two setters recompute them. Defaults are 1 for
        // each ratio and on for both switches.
        VolumeRatio = PlayerPrefs.GetFloat("VolumeRatio", 1f);
        BGMVolumeRatio = PlayerPrefs.GetFloat("BGMVolumeRatio", 1f);
        SoundEffectVolumeRatio = PlayerPrefs.GetFloat("SoundEffectVolumeRatio", 1f);
        BGMSwitch = PlayerPrefs.GetInt("BGMSwitch", 1) == 1;
        SoundEffectSwitch = PlayerPrefs.GetInt("SoundEffectSwitch", 1) == 1;
    }
    
    /// <summary>
    /// Writes all five settings to PlayerPrefs again, although the setters above already persist
    /// each change as it happens.
    /// </summary>
    private void Destroy()
    {
        PlayerPrefs.SetFloat("VolumeRatio", VolumeRatio);
        PlayerPrefs.SetFloat("BGMVolumeRatio", BGMVolumeRatio);
        PlayerPrefs.SetFloat("SoundEffectVolumeRatio", SoundEffectVolumeRatio);
        PlayerPrefs.SetInt("BGMSwitch", BGMSwitch ? 1 : 0);
        PlayerPrefs.SetInt("SoundEffectSwitch", SoundEffectSwitch ? 1 : 0);
    }
    #endregion
    #region 播放与暂停
    /// <summary>
    /// 播放BGM
    /// </summary>
    public void PlayBGM(string audioName)
    {
        AudioClip ac = LoadBGM(audioName);
        // The clip is replaced even when LoadBGM returns null. Mute from BGMSwitch is left
        // untouched, so music keeps playing silently while switched off.
        BGMAudio.clip = ac;
        BGMAudio.loop = true;
        BGMAudio.Play();
    }

    /// <summary>
    /// 暂停BGM
    /// </summary>
    public void StopBGM()
    {
        BGMAudio.Stop();
    }
    /// <summary>
    /// 加载BGM音效
    /// </summary>
    /// <returns>The BGM.</returns>
    /// <param name="audioName">音乐名称</param>
    private AudioClip LoadBGM(string audioName)
    {
        string path = string.Empty;
        if (string.IsNullOrEmpty(BGMFolderPath))
        {
            path = audioName;
        }
        else
        {
            // Example: folder Audios and name battle give the resource path Audios\battle. With an
            // empty folder, the bare name is used.
            path = string.Format("{0}\\{1}", BGMFolderPath, audioName);
        }
        return ResLoader.Load<AudioClip>(path);
    }
    /// <summary>
    /// 播放音效
    /// </summary>
    /// <param name="acData">Audio clip data.</param>
    public void PlaySoundEffect(AudioClipData acData)
    {
        // A null data object plays nothing; a null m_clip is filtered later by the clip overload.
        if(acData == null)
        {
            return;
        }
        PlaySoundEffect(acData.m_clip, acData.m_delay);
    }
    /// <summary>
    /// 播放音效
    /// </summary>
    /// <param name="audioName">Audio name.</param>
    /// <param name="delay">Delay.</param>
    public void PlaySoundEffect(string audioName, float delay)
    {
        AudioClip ac = LoadSoundEffect(audioName);
        if (ac == null)
        {
            return;
        }
        if (delay > 0f)
        {
            PlaySoundEffect(ac, delay);
        }
        else
        {
            PlaySoundEffect(ac);
        }
    }
    private void PlaySoundEffect(AudioClip ac)
    {
        // The switch is checked when the clip actually plays, so a delayed effect is dropped if
        // effects are switched off during its delay.
        if (ac != null && SoundEffectSwitch)
        {
            // Each effect gets its own child object named after the clip, so overlapping effects
            // do not cut each other off.
            GameObject soundEffectGo = new GameObject(ac.name);
            soundEffectGo.transform.SetParent(AudioSourceGo.transform);
            AudioSource audioSource = soundEffectGo.AddComponent<AudioSource>();
            audioSource.PlayOneShot(ac, SoundEffectVolume);
            // The cleanup coroutine runs on this manager, so it only proceeds while the manager is
            // active.
            StartCoroutine(Coroutine_DestorySoundEffect(audioSource));
        }
    }
    /// <summary>
    /// 销毁创建的音效播放对象
    /// </summary>
    /// <param name="audioSource"></param>
    /// <returns></returns>
    IEnumerator Coroutine_DestorySoundEffect(AudioSource audioSource)
    {
        yield return new WaitWhile(() => { return audioSource.isPlaying; });//判断音频是否播放完毕,然后销毁
        // Called with the GameObject argument, so this binds to UnityEngine.Object.Destroy rather
        // than the parameterless private Destroy above.
        Destroy(audioSource.gameObject);
    }

    private void PlaySoundEffect(AudioClip ac, float delay)
    {
        if (delay > 0f)
        {
            StartCoroutine(Coroutine_PlaySoundEffect(ac, delay));
        }
        else
        {
            PlaySoundEffect(ac);
        }
    }
    /// <summary>
    /// 延迟播放音效
    /// </summary>
    /// <returns>The PlaySoundEffect.</returns>
    /// <param name="ac">Ac.</param>
    /// <param name="delay">Delay.</param>
    IEnumerator Coroutine_PlaySoundEffect(AudioClip ac, float delay)
    {
        // WaitForSeconds counts scaled time, so the delay stretches or freezes with
        // Time.timeScale.
        yield return new WaitForSeconds(delay);
        PlaySoundEffect(ac);
    }

    /// <summary>
    /// 播放长背景音乐
    /// </summary>
    /// <returns>The long sound effect.</returns>
    /// <param name="name">Name.</param>
    public AudioSource PlayLongSoundEffect(string name)
    {
        AudioClip ac = LoadSoundEffect(name);
        return PlayLongSoundEffect(ac);
    }
    /// <summary>
    /// 播放长背景音乐
    /// </summary>
    /// <returns>The long sound effect.</returns>
    /// <param name="ac">Ac.</param>
    public AudioSource PlayLongSoundEffect(AudioClip ac)
    {
        // Unlike short effects, this object is not parented to AudioSourceGo and is never
        // destroyed here, so the returned source is the caller's handle for stopping or destroying
        // it. Null means no clip was found or effects are switched off.
        if (ac != null && SoundEffectSwitch)
        {
            GameObject soundEffectGo = new GameObject(ac.name);
            AudioSource audioSource = soundEffectGo.AddComponent<AudioSource>();
            audioSource.clip = ac;
            audioSource.volume = SoundEffectVolume;
            audioSource.loop = false;
            audioSource.Play();
            return audioSource;
        }
        return null;
    }
    /// <summary>
    /// 加载音效音乐
    /// </summary>
    /// <returns>The sound effect.</returns>
    /// <param name="audioName">音乐名称</param>
    private AudioClip LoadSoundEffect(string audioName)
    {
        string path = string.Empty;
        if (string.IsNullOrEmpty(SoundEffectPath))
        {
            path = audioName;
        }
        else
        {
            path = string.Format("{0}\\{1}", SoundEffectPath, audioName);
        }
        return ResLoader.Load<AudioClip>(path);
    }
    #endregion
}
