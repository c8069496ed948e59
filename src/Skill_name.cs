/*
 * Sixteen skill names, numbered 0 to 15 by declaration order.
 */
using UnityEngine;
public enum Skill_name
{
    黄焖鸡米饭,
    可乐,
    万剑齐发,
    泡面,
    南蛮入侵,
    猪脚饭,
    寒冰菇,
    装修大队,
    核弹,
    五雷轰顶,
    势如破竹,
    隐蔽行军,
    因地制宜,
    战争器械,
    五谷丰登,
    起死回生,
}
