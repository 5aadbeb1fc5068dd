/*
 * Plays background music and one-shot sounds on five AudioSources, added lazily to one persistent
 * GameObject. Clips load from Resources under Audio/{category}/{name} and are cached by that path.
 * Sound needs all three of _isOn, _isActive and CacheData.Data.OnAudio. Changing either of the
 * first two runs refresh, which mutes or unmutes every created source and starts or stops the
 * music.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 声音播放: 背景音乐与各类音效, 遵从声音设置(CacheData.Data.OnAudio)
/// 声音文件: Resources/Audio/{类别}/{名称}
/// </summary>
public static class AudioHelper
{
    private static GameObject _root;
    private static AudioSource _bgmSource;
    private static AudioSource _effectSource;
    private static AudioSource _buttonSource;
    private static AudioSource _specialSource;
    private static AudioSource _multiSource;

    /// <summary>
    /// Keyed by category/name, such as BGM/{enum name}; a null result is stored too, but the next
    /// lookup retries it.
    /// </summary>
    private static Dictionary<string, AudioClip> _clips = new Dictionary<string, AudioClip>();

    private static EAudioBGM _currBGM = EAudioBGM.None;

    /// <summary>
    /// 声音开关(设置或切出应用)
    /// </summary>
    private static bool _isOn = true;

    /// <summary>
    /// 声音是否可用(小游戏期间关闭)
    /// </summary>
    private static bool _isActive = true;

    private static bool isPlayable
    {
        get { return _isOn && _isActive && CacheData.Data.OnAudio; }
    }

    public static void PlayBackgroundAudio(EAudioBGM bgm)
    {
        AudioSource source = getSource(ref _bgmSource);
        // Asking again for the current track with a clip loaded does nothing, so the music isn't
        // restarted; after the root is recreated, clip is null and the track reloads.
        if (_currBGM == bgm && source.clip != null)
            return;

        _currBGM = bgm;
        source.Stop();
        // None leaves no clip, so the music stays stopped.
        source.clip = bgm == EAudioBGM.None ? null : getClip("BGM/" + bgm);
        source.loop = true;
        // When sound is off the clip is still assigned, so refresh can start it later.
        if (source.clip != null && isPlayable)
        {
            source.Play();
        }
    }

    /// <summary>
    /// 播放音效, None为停止
    /// </summary>
    public static void PlayEffectAudio(EAudioEffect effect)
    {
        if (effect == EAudioEffect.None)
            getSource(ref _effectSource).Stop();
        else
            playOnce(getSource(ref _effectSource), "Effect/" + effect);
    }

    public static void PlayButtonAudio(EAudioButton button = EAudioButton.ButtonClick)
    {
        playOnce(getSource(ref _buttonSource), "Button/" + button);
    }

    /// <summary>
    /// 播放特殊音效, None为停止
    /// </summary>
    public static void PlaySpecialAudio(EAudioSpecial special)
    {
        if (special == EAudioSpecial.None)
            getSource(ref _specialSource).Stop();
        else
            playOnce(getSource(ref _specialSource), "Special/" + special);
    }

    public static void PlayMultiAudio(EAudioMulit multi)
    {
        playOnce(getSource(ref _multiSource), "Multi/" + multi);
    }

    /// <summary>
    /// 声音开关
    /// </summary>
    public static void AudioToggle(bool isOn)
    {
        _isOn = isOn;
        refresh();
    }

    /// <summary>
    /// 暂停或恢复所有声音
    /// </summary>
    public static void SetActive(bool isActive)
    {
        _isActive = isActive;
        refresh();
    }

    private static void refresh()
    {
        bool playable = isPlayable;
        // Sources not yet created are null here and skipped.
        foreach (AudioSource source in new AudioSource[] { _bgmSource, _effectSource, _buttonSource, _specialSource, _multiSource })
        {
            if (source != null)
            {
                source.mute = !playable;
            }
        }
        if (_bgmSource != null && _bgmSource.clip != null)
        {
            // Play starts the track from the beginning, so each refresh while playable restarts
            // the music.
            if (playable)
                _bgmSource.Play();
            else
                _bgmSource.Stop();
        }
    }

    private static void playOnce(AudioSource source, string name)
    {
        // While sound is off, one-shots are skipped outright rather than played muted.
        if (!isPlayable)
            return;
        AudioClip clip = getClip(name);
        if (clip != null)
        {
            source.PlayOneShot(clip);
        }
    }

    private static AudioSource getSource(ref AudioSource source)
    {
        // If the root was destroyed, every cached source went with it, so all are reset; because
        // source is passed by ref, it is now null as well and is recreated on the new root.
        if (_root == null)
        {
            _root = new GameObject("AudioHelper");
            Object.DontDestroyOnLoad(_root);
            _bgmSource = null;
            _effectSource = null;
            _buttonSource = null;
            _specialSource = null;
            _multiSource = null;
        }
        if (source == null)
        {
            source = _root.AddComponent<AudioSource>();
            // A new source starts with the current mute state.
            source.mute = !isPlayable;
        }
        return source;
    }

    private static AudioClip getClip(string name)
    {
        AudioClip clip;
        // Unity's null check also catches a clip that was unloaded, and reloads it.
        if (!_clips.TryGetValue(name, out clip) || clip == null)
        {
            clip = Resources.Load<AudioClip>("Audio/" + name);
            _clips[name] = clip;
        }
        return clip;
    }
}
