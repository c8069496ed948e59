/*
 * Plays a unit's named sounds from its Audioitems list on one AudioSource, at the effects volume
 * that Audio_Manager holds. One-shot calls layer over whatever is playing. The once and loop paths
 * restart the source only when it is not already playing that same clip.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 单位身上的音效，按名字播放
/// </summary>
public class Entity_Audio : MonoBehaviour
{
    public List<Audio_Item> Audioitems = new List<Audio_Item>();

    public AudioSource audiosource;

    AudioClip loop_clip;
    bool is_loop;

    AudioClip Find_clip(string name)
    {
        // The first item with that name wins; a missing name logs a warning and yields null, which
        // every play path ignores.
        Audio_Item item = Audioitems.Find(i => i != null && i.auido_name == name);
        if (item == null)
        {
            Debug.LogWarning("No Audio_Item found with name: " + name);
            return null;
        }
        return item.clip;
    }

    //音效音量跟随 Audio_Manager
    float SFX_Volum()
    {
        return SigleManger_Mono<Audio_Manager>.Instance.SFX_Volum;
    }

    /// <summary>
    /// 播放一次（可与其他声音叠加）
    /// </summary>
    public void Play_Auido(string name)
    {
        Play_Auido(Find_clip(name));
    }

    public void Play_Auido(AudioClip clip)
    {
        if (clip == null)
        {
            return;
        }
        audiosource.volume = SFX_Volum();
        audiosource.PlayOneShot(clip);
    }

    /// <summary>
    /// 播放语音：同一段还在播放时不重新开始
    /// </summary>
    public void Play_Auido_once(string name)
    {
        Play_if_idle(Find_clip(name), false);
    }

    /// <summary>
    /// 选定循环音及是否循环，由 Play_loop_audio 播放
    /// </summary>
    public void Set_Loop_audio(string name, bool is_loop)
    {
        loop_clip = Find_clip(name);
        this.is_loop = is_loop;
    }

    /// <summary>
    /// 每帧调用：选定的声音没在播放时才开始播放
    /// </summary>
    public void Play_loop_audio()
    {
        Play_if_idle(loop_clip, is_loop);
    }

    //这段声音没在播放时才开始播放
    void Play_if_idle(AudioClip clip, bool loop)
    {
        // Checking the clip as well as isPlaying lets a different clip replace the current one at
        // once, while repeated per-frame calls with the same clip do nothing.
        if (clip == null || (audiosource.isPlaying && audiosource.clip == clip))
        {
            return;
        }
        audiosource.clip = clip;
        audiosource.loop = loop;
        audiosource.volume = SFX_Volum();
        audiosource.Play();
    }
}
