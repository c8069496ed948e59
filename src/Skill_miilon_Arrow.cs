using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Arrow rain: deals its total damage to enemies in a circle, split into ticks over the skill time.
/// </summary>
public class Skill_miilon_Arrow : Skill_Base
{
    //技能影响范围
    public float skill_Rage;
    //持续时间
    public float Skill_Time;
    //伤害间隔
    public float Damage_gap;

    //伤害值
    public float Skill_attack;

    public override void Inite_skill(Skill_Item_Data data)
    {
        base.Inite_skill(data);
        // The total is shared across the Skill_Time / Damage_gap ticks: with value 600, time 3 and
        // gap 0.5, this gives 600*0.5/3 = 100 per tick across 6 ticks, i.e. 600 total.
        Skill_attack = data.skill_value * Damage_gap / Skill_Time;
    }

    public override void Release_SKill(Vector2 place_pos, Card_Base owner)
    {
        base.Release_SKill(place_pos, owner);
        StartCoroutine(spwan_arrow(place_pos));

    }

    //使用携程，将技能伤害分段出去
    public IEnumerator spwan_arrow(Vector2 place_pos){


        float time = Skill_Time;

        while(time > 0){

            // Unlike other skills, there is no tag filter: any Team_2 collider with Health takes
            // damage.
            Collider2D[] colliders = Physics2D.OverlapCircleAll(place_pos,skill_Rage, LayerMask.GetMask("Team_2"));
            foreach (var item in colliders)
            {
                if(item.TryGetComponent<Health>(out Health target))
                {
                    target.Damage_Owner(Skill_attack);
                }
            }
            // The first tick lands at cast time, then one tick every gap.
            time -= Damage_gap;
            yield return new WaitForSeconds( Damage_gap);
        }

    }
}
