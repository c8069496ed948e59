/*
 * A named event bus. Each name maps to one IEvent wrapper that holds a combined UnityAction with
 * zero, one or two arguments. AddEvent creates the wrapper on first use and adds later handlers to
 * it, RemoveEvent subtracts a handler, and InvokEvent calls every handler registered under the
 * name. RemoveEvent and InvokEvent ignore unknown names. A name must always be used with the same
 * delegate shape, because every method casts the stored wrapper with as to its own wrapper type.
 */
using System.Collections.Generic;
using UnityEngine.Events;

public class EventManager : SigleManger<EventManager>
{
    public Dictionary<string, IEvent> EventDic = new Dictionary<string, IEvent>();

    /// <summary>
    /// 添加无参事件
    /// </summary>
    public void AddEvent(string name, UnityAction action)
    {
        // If the name was first registered with another arity or other type arguments, the as-cast
        // yields null and the += throws NullReferenceException.
        if (EventDic.ContainsKey(name))
        {
            (EventDic[name] as EventAction).action += action;
        }
        else
        {
            EventDic.Add(name, new EventAction(action));
        }
    }
    public void AddEvent<T>(string name, UnityAction<T> action)
    {
        if (EventDic.ContainsKey(name))
        {
            (EventDic[name] as EventAction<T>).action += action;
        }
        else
        {
            EventDic.Add(name, new EventAction<T>(action));
        }
    }
    public void AddEvent<T, T1>(string name, UnityAction<T, T1> action)
    {
        if (EventDic.ContainsKey(name))
        {
            (EventDic[name] as EventAction<T, T1>).action += action;
        }
        else
        {
            EventDic.Add(name, new EventAction<T, T1>(action));
        }
    }

    /// <summary>
    /// 移除事件
    /// </summary>
    public void RemoveEvent(string name, UnityAction action)
    {
        // The entry stays in EventDic after its last handler is removed. Invoking it afterwards
        // does nothing because of the ?. call.
        if (EventDic.ContainsKey(name))
        {
            (EventDic[name] as EventAction).action -= action;
        }
    }
    public void RemoveEvent<T>(string name, UnityAction<T> action)
    {
        if (EventDic.ContainsKey(name))
        {
            (EventDic[name] as EventAction<T>).action -= action;
        }
    }
    public void RemoveEvent<T, T1>(string name, UnityAction<T, T1> action)
    {
        if (EventDic.ContainsKey(name))
        {
            (EventDic[name] as EventAction<T, T1>).action -= action;
        }
    }

    /// <summary>
    /// 触发事件
    /// </summary>
    public void InvokEvent(string name)
    {
        if (EventDic.ContainsKey(name))
        {
            (EventDic[name] as EventAction).action?.Invoke();
        }
    }
    public void InvokEvent<T>(string name, T value)
    {
        if (EventDic.ContainsKey(name))
        {
            (EventDic[name] as EventAction<T>).action?.Invoke(value);
        }
    }
    public void InvokEvent<T, T1>(string name, T value, T1 value2)
    {
        if (EventDic.ContainsKey(name))
        {
            (EventDic[name] as EventAction<T, T1>).action?.Invoke(value, value2);
        }
    }

    /// <summary>
    /// Drops every name and handler, so later AddEvent calls build fresh wrappers.
    /// </summary>
    public void ClearEvent()
    {
        EventDic.Clear();
    }
}
