using System;
using UnityEngine;

/// <summary>
/// 实体音效表中的一项：按 auido_name 查找要播放的 clip。
/// </summary>
[Serializable]
public class Audio_Item
{
    public string auido_name;
    public AudioClip clip;
}
