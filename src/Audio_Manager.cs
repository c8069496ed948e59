/*
 * Plays the battle's looping background music and one-shot interface effects through two
 * AudioSources, and holds both volumes for other scripts to read. Inite_Audio stores the volumes
 * and starts the music, while pause and resume act only on the music source.
 */
using UnityEngine;

/// <summary>
/// 战斗场景的背景音乐和界面音效
/// </summary>
public class Audio_Manager : SigleManger_Mono<Audio_Manager>
{
    public AudioSource Bgm_source;
    public AudioSource SFX_source;

    public AudioClip Bgm_clip;

    //背景音乐和音效音量，Entity_Audio 等也按 SFX_Volum 播放
    public float Bgm_Volum = 1;
    public float SFX_Volum = 1;

    /// <summary>
    /// 设置音量并开始播放战斗背景音乐
    /// </summary>
    public void Inite_Audio(float bgm, float sfx)
    {
        Bgm_Volum = bgm;
        SFX_Volum = sfx;

        Bgm_source.clip = Bgm_clip;
        Bgm_source.loop = true;
        Bgm_source.volume = Bgm_Volum;
        Bgm_source.Play();

        SFX_source.volume = SFX_Volum;
    }

    /// <summary>
    /// 播放一次音效
    /// </summary>
    public void play_vxf(AudioClip clip)
    {
        // The volume is set again before each shot, so a changed SFX_Volum takes effect on the
        // next effect.
        SFX_source.volume = SFX_Volum;
        SFX_source.PlayOneShot(clip);
    }

    public void Puase_audio()
    {
        Bgm_source.Pause();
    }

    public void player_Audio()
    {
        Bgm_source.UnPause();
    }
}
