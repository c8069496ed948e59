/// <summary>
/// Three buff kinds, valued by order: damage 0, health 1, freeze 2.
/// </summary>
public enum Buff_Typ
{
    damage,
    health,
    freeze,
}
