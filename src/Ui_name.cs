/// <summary>
/// Nine panel names valued 0 to 8, alongside a three-member UIType enum.
/// </summary>
public enum Panel_name
{
    win_panel,
    over_panel,
    pause_panel,
    Teach_panel,
    Hide_level,
    Solider,
    Skill,
    Build,
    Commander
}
public enum UIType
{
    指针,
    箭头,
    主菜单_战斗,
}
