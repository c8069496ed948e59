/// <summary>
/// EventManager 存储的事件的共同接口
/// </summary>
public interface IEvent
{
}
