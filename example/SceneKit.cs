// The host's tools for building scenes and prefabs in code, as Unity's editor would lay them out.
using System;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public static class SceneKit
{
    /// <summary>A new object, under parent when one is given.</summary>
    public static GameObject Obj(string name, Transform parent = null, bool active = true)
    {
        var go = new GameObject(name);
        if (parent != null) go.transform.parent = parent;
        if (!active) go.SetActive(false);
        return go;
    }

    /// <summary>A new object holding one component of T.</summary>
    public static T Add<T>(string name, Transform parent = null, bool active = true) where T : Component
    {
        return Obj(name, parent, active).AddComponent<T>();
    }

    public static Text Text(string name, Transform parent, string text = "")
    {
        var t = Add<Text>(name, parent);
        t.text = text;
        return t;
    }

    public static Image Image(string name, Transform parent, bool active = true)
    {
        return Add<Image>(name, parent, active);
    }

    /// <summary>A button whose onClick calls target.method, as a serialized listener.</summary>
    public static Button Button(string name, Transform parent, UnityEngine.Object target = null, string method = null, bool active = true)
    {
        var b = Add<Button>(name, parent, active);
        if (target != null) b.onClick.AddPersistentListener(target, method);
        return b;
    }

    public static Slider Slider(string name, Transform parent, float value = 1)
    {
        var s = Add<Slider>(name, parent);
        s.value = value;
        return s;
    }

    public static AudioSource Audio(GameObject go, string clip = null)
    {
        var a = go.AddComponent<AudioSource>();
        if (clip != null) a.clip = Resources.Load<AudioClip>(clip);
        return a;
    }

    /// <summary>An AudioManager: its music source and one list of effects with their own source.</summary>
    public static void AudioManager(string sfxList, params AudioData[] sfx)
    {
        var go = Obj("AudioManager");
        var audio = go.AddComponent<global::AudioManager>();
        Set(audio, "audio_BGM", Audio(go));
        Set(audio, "sfxList", new System.Collections.Generic.List<AudioDataList>
        {
            new AudioDataList { sfxListName = sfxList, sfxListAudioData = sfx, audio = Audio(Obj("SFX", go.transform)) },
        });
    }

    /// <summary>Sets a serialized field, public or [SerializeField], as the inspector does.</summary>
    public static T Set<T>(T target, string field, object value)
    {
        for (Type t = target.GetType(); t != null; t = t.BaseType)
        {
            var f = t.GetField(field, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly);
            if (f != null)
            {
                f.SetValue(target, value);
                return target;
            }
        }
        throw new MissingFieldException(target.GetType().Name, field);
    }

    public static Sprite Sprite(string path) => Resources.Load<Sprite>(path);
    public static AudioClip Clip(string path) => Resources.Load<AudioClip>(path);
}
