/// <summary>
/// Seven commander names, valued 0 to 6 in declaration order.
/// </summary>
public enum Commander_name
{
    马超,
    甘宁,
    郭嘉,
    黄月英,
    邓艾,
    蔡文姬,
    总理,
}
