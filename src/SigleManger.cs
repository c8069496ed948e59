/*
 * Two singleton bases. SigleManger creates a plain C# instance on first access to instatnce and
 * returns that same object afterwards. SigleManger_Mono publishes a scene component through the
 * static Instance field during Awake.
 */
using UnityEngine;

public class SigleManger<T> where T : new()
{
    private static T _instance;

    public static T instatnce
    {
        get
        {
            if (_instance == null)
            {
                _instance = new T();
            }
            return _instance;
        }
    }
}
/// <summary>
/// 单例管理器需要继承这个类
/// 在Awake方法中去声明
/// 简化了单例判断逻辑的编写
/// </summary>
/// <typeparam name="T"></typeparam>
public class SigleManger_Mono<T> : MonoBehaviour where T : MonoBehaviour
{

    private static T _instance;
    public static T Instance;
    public virtual void Awake()
    {
        // A second component of the same type destroys itself. Otherwise the scene is searched for
        // a component of type T, and the one found becomes Instance.
        if (_instance != null && _instance != this)
        {
            Destroy(this);
        }
        else
        {
            _instance = FindAnyObjectByType(typeof(T)) as T;
        }

        Instance = _instance;
    }
}
