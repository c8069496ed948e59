/*
 * Exposes the most recently awoken instance of T; each later Awake replaces it, and nothing is
 * destroyed or kept across scenes.
 */
using UnityEngine;

public class MonoSingleton<T> : MonoBehaviour where T : MonoBehaviour
{
    private static T instance;//静态字段

    public static T GetInstance()//让外界访问注意是静态方法
    {
        return instance;
    }

    public virtual void Awake()//虚方法，因为awake会被继承类覆盖（相当有限制的内容）
    {
        instance = this as T;
    }
}
