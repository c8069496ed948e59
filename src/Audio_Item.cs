using System;
using UnityEngine;

/// <summary>
/// Entity_Audio 音效表中的一项
/// </summary>
[Serializable]
public class Audio_Item
{
    public string auido_name;
    public AudioClip clip;
}
