/*
 * Card placement rules, stat level scales, card types and attack modes, each counting from zero in
 * declaration order.
 */
using UnityEngine;

public enum Card_rule
{
    警戒区,
    半场,
    全场,
    敌方半场,
}
/// <summary>
/// This scale has no 无 entry, so 中 is 2 here but 3 in Card_AttckDamage.
/// </summary>
public enum Data_LV
{
    低,
    较低,
    中,
    较高,
    高,
}
public enum Data_lv_speed
{
    慢,
    较慢,
    中,
    较快,
    快,
}
public enum rage_Lv
{
    近,
    远,
    极远,
}

//攻击力等级：无、低、较低、中、高、较高
public enum Card_AttckDamage
{
    无,
    低,
    较低,
    中,
    高,
    较高,
}


//攻击速度等级：无、慢、较慢、中、快、较快
public enum Card_AttcakCD
{
    无,
    慢,
    较慢,
    中,
    快,
    较快,
}


//攻击范围等级: 无、近、远
public enum Card_AttckRange
{
    无,
    近,
    远,
}


//移动速度等级：无、慢、较慢、中、快、较快
public enum Card_MoveSpeed
{
    无,
    慢,
    较慢,
    中,
    快,
    较快,
}


//生命值等级：无、较低、低、中、高、较高
public enum Card_Health
{
    无,
    较低,
    低,
    中,
    高,
    较高,
}

public enum Card_Type
{
    Solider,
    Skill,
    Build,
    Commander,
    /// <summary>
    /// An alias sharing value 0 with Solider, so the two compare equal.
    /// </summary>
    action = Solider,
}
public enum Card_atk_mod
{
    近战,
    远程,
    近远,
}
