/*
 * Wraps an action with zero, one or two parameters in a class that implements IEvent. Handlers of
 * different signatures can then be kept under one type and cast back by their generic form.
 */
using UnityEngine.Events;

/// <summary>
/// 无参事件
/// </summary>
public class EventAction : IEvent
{
    public UnityAction action;

    public EventAction(UnityAction action)
    {
        this.action = action;
    }
}

/// <summary>
/// 一个参数的事件
/// </summary>
public class EventAction<T> : IEvent
{
    public UnityAction<T> action;

    public EventAction(UnityAction<T> action)
    {
        this.action = action;
    }
}

/// <summary>
/// 两个参数的事件
/// </summary>
public class EventAction<T, T1> : IEvent
{
    public UnityAction<T, T1> action;

    public EventAction(UnityAction<T, T1> action)
    {
        this.action = action;
    }
}
