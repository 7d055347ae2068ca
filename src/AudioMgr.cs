/*
 * Plays sound effects and one looping background track, both looked up by integer id in MusicTable
 * and loaded through ResourcesMgr from the row's Route. Each effect id gets its own AudioSource on
 * a new GameObject, which is stored in m_AudioMap and reused on later calls. Background music
 * always goes through one lazily created shared source.
 */
using System.Collections.Generic;
using UnityEngine;
using RefData;

/// <summary>
/// AudioManager class in charge of managing music and audio handling
/// </summary>
public class AudioMgr : Singleton<AudioMgr>
{
    Dictionary<int, AudioClip> m_AudioClipMap=new Dictionary<int, AudioClip>();
    Dictionary<int, AudioSource> m_AudioMap=new Dictionary<int, AudioSource>();

    /// <summary>
    /// 音效
    /// </summary>
    public void PlaySound(int audioId)
    {
        if (!MusicTable.ContainsKey(audioId))
        {
            Debug.LogErrorFormat("不存在id[{0}]的数据",audioId);
            return;
        }

        AudioSource tmpAudio;
        // Reusing the stored source means an id never gets more than one AudioSource.
        if (m_AudioMap.ContainsKey(audioId))
        {
            tmpAudio = m_AudioMap[audioId];
        }
        else
        {
            Music music = MusicTable.MusicsByKey(audioId);
            AudioClip tmpClip= ResourcesMgr.Load<AudioClip>(music.Route);
            tmpAudio = new GameObject().AddComponent<AudioSource>();
            tmpAudio.clip = tmpClip;
            m_AudioMap.Add(audioId,tmpAudio);
        }
        // A sound that is still playing is left alone rather than restarted, so two quick calls
        // play it once.
        if (!tmpAudio.isPlaying)
        {
            tmpAudio.Play();
        }
    }

    AudioSource m_BgmAudio;
    /// <summary>
    /// 背景音乐
    /// </summary>
    AudioSource bgmAudio
    {
        get
        {
            // Unity's == also counts a destroyed component as null, so a fresh source replaces a
            // destroyed one.
            if (m_BgmAudio == null)
            {
                GameObject tmpObj = new GameObject();
                m_BgmAudio = tmpObj.AddComponent<AudioSource>();
            }
            return m_BgmAudio;
        }
    }

    /// <summary>
    /// 播放背景音乐
    /// </summary>
    public void PlayBgm(int audioId)
    {
        if (!MusicTable.ContainsKey(audioId))
        {
            Debug.LogErrorFormat("不存在id[{0}]的bgm数据", audioId);
            return;
        }
        AudioClip tmpClip;
        // A clip already in m_AudioClipMap skips loading.
        if (m_AudioClipMap.ContainsKey(audioId))
        {
            tmpClip = m_AudioClipMap[audioId];
        }
        else
        {
            tmpClip = ResourcesMgr.Load<AudioClip>(MusicTable.MusicsByKey(audioId).Route);
        }
        // The new clip replaces any track already on the shared source, which then plays it looped
        // at quarter volume.
        bgmAudio.clip = tmpClip;
        bgmAudio.loop = true;
        bgmAudio.volume = 0.25f;
        bgmAudio.Play();
    }

}
