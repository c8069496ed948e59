/*
 * Calls cmd_skill on the current commander and plays a sound and a heal-circle effect. Then every
 * Team_1 collider with Health within Skill_Range of the commander gets a health buff and is
 * recorded in healths.
 */
using System.Collections.Generic;
using UnityEngine;

public class Skill_qishihuis : Skill_Base
{
    public float Skill_Range;
    public float Health_rate;
    public List<Health> healths;
    public override void Inite_skill(Skill_Item_Data data)
    {
        healths = new List<Health>();
        base.Inite_skill(data);
    }
    public override void Release_SKill(Vector2 place_pos,Card_Base owner)
    {
        base.Release_SKill(place_pos,owner);
        SigleManger_Mono<Skill_Manager>.Instance.skill_audio.Play_Auido_once("蔡文姬");
        SigleManger_Mono<Spwan_Manager>.Instance.Cur_Commander.cmd_skill();
        SigleManger_Mono<Spwan_Manager>.Instance.Spwan_VFX(SigleManger_Mono<Spwan_Manager>.Instance.Cur_Commander.transform.position, vxf_name.heal_circel);
        // healths holds only the targets of the latest cast.
        healths.Clear();
        foreach (var item in Physics2D.OverlapCircleAll(SigleManger_Mono<Spwan_Manager>.Instance.Cur_Commander.transform.position,Skill_Range,LayerMask.GetMask("Team_1")))
        {
            item.TryGetComponent(out Health health);
            
            if (health!=null)
            {
                // The amount scales with max health, so a Health_rate of 0.2 on a 500 max-health
                // target gives 100.
                health.Add_Health_buff(1, Health_rate * health.Max_health, "起死回生",Buff_Typ.health);
                healths.Add(health);
            }
        }
    }
}
