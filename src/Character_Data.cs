/*
 * Enums for character states, stat kinds, unit names and behaviour phases.
 */
using UnityEngine;
public enum CharacterState
{
    Idle, Walk, Run, Attack, Die,Skill
}
public enum Data_type
{
    attack,
    atkCD,
    atkRage,
    speed,
    health,
    duration,
}
public enum Character_Name
{
    步兵,
    骑兵,
    弓兵,
    大盾兵,
    詹姆斯军团,
    大学生,
    机枪,
    丧尸,
    坦克,
    挖掘机,
    现代步兵,
    /// <summary>
    /// The names on this line still take consecutive values, 11 through 16.
    /// </summary>
    吕布,奥特曼,孙悟空,林黛玉,高达,坤坤,
}
public enum state_name
{
    find_build,
    find_Enemy,
    battel,
    Death,
    Impact,
    Other,
}
