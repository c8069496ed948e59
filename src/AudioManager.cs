using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One named clip with its own playback volume.
/// </summary>
[Serializable]
public class AudioData
{
    public string audioCliName;
    public AudioClip audioClip;
    public float volume;
}

/// <summary>
/// A named group of clips sharing one AudioSource.
/// </summary>
[Serializable]
public class AudioDataList
{
    public string sfxListName;
    public AudioData[] sfxListAudioData;
    public AudioSource audio;
}

public class AudioManager : MonoSingleton<AudioManager>
{
    [Header("#       背景音乐")]
    [SerializeField] private AudioSource audio_BGM;
    [SerializeField] private AudioData[] bgmList;
    [Header("#       音效音乐")]
    [SerializeField] private List<AudioDataList> sfxList;

    /// <summary>
    /// 初始化背景音乐和音效的音量
    /// </summary>
    public void Start()
    {
        // Volumes come from DataManager's in-memory fields; they are not read from the save file
        // here.
        audio_BGM.volume = PersistentSingleton<DataManager>.Instance.GetVolume_BGM();

        for (int i = 0; i < sfxList.Count; i++)
        {

            sfxList[i].audio.volume = PersistentSingleton<DataManager>.Instance.GetVolume_SFX();
        }
    }

    /// <summary>
    /// 播放背景音乐
    /// </summary>
    /// <param name="audioData"></param>
    public void PlayBGM(AudioData audioData)
    {
        audio_BGM.clip = audioData.audioClip;
        // The user's BGM volume stays in force for every new track.
        audio_BGM.volume = PersistentSingleton<DataManager>.Instance.GetVolume_BGM();
        audio_BGM.Play();
    }

    /// <summary>
    /// 播放音效
    /// </summary>
    /// <param name="sfxListName">总音效列表名称（ effects1 ）</param>
    /// <param name="sfxName">音效名称 (disposable1)</param>
    public void PlaySFX(string sfxListName, string sfxName)
    {
        for (int i = 0; i < sfxList.Count; i++)
        {
            if (sfxList[i].sfxListName == sfxListName)
            {
                for (int j = 0; j < sfxList[i].sfxListAudioData.Length; j++)
                {
                    AudioData audioData = sfxList[i].sfxListAudioData[j];
                    if (audioData.audioCliName == sfxName)
                    {
                        // PlayOneShot scales by the clip volume on top of the source volume, so
                        // both settings apply.
                        sfxList[i].audio.PlayOneShot(audioData.audioClip, audioData.volume);
                        return; // Add return statement to exit the method after finding the desired audio
                    }
                }
            }
        }
        // Handle the situation when no AudioData is found with the provided sfxName
        Debug.LogWarning("No AudioData found with name: " + sfxName);
    }

    /// <summary>
    /// 设置背景音乐的音量
    /// </summary>
    /// <param name="volume"></param>
    public void SetVolume_BGM(float volume)
    {
        audio_BGM.volume = volume;
    }

    /// <summary>
    /// 设置音效的音量
    /// </summary>
    /// <param name="volume"></param>
    public void SetVolume_SFX(float volume)
    {
        // All SFX groups share one volume setting.
        for (int i = 0; i < sfxList.Count; i++)
        {
            sfxList[i].audio.volume = volume;
        }
    }
}
