/*
 * Around the placed point, every Team_2 collider with Health within Skill_Range, except those
 * tagged Build, gets a damage buff. The buff is Skill_damage_rate times its max health for
 * Skill_duration, and each target is kept in healths until the next cast.
 */
using System.Collections.Generic;
using UnityEngine;

public class Skill_yindizhiyi : Skill_Base
{
    public float Skill_Range;
	public float Skill_angle;
	public float Skill_duration;
	public float Skill_damage_rate;

	public List<Health> healths;
	public override void Inite_skill(Skill_Item_Data data)
	{
		healths = new List<Health>();
		base.Inite_skill(data);
	}
	public override void Release_SKill(Vector2 place_pos,Card_Base owner)
    {
        base.Release_SKill(place_pos,owner);
        SigleManger_Mono<Skill_Manager>.Instance.skill_audio.Play_Auido_once("郭嘉");
        SigleManger_Mono<Spwan_Manager>.Instance.Spwan_VFX(place_pos, vxf_name.fire_circel);
        SigleManger_Mono<Spwan_Manager>.Instance.Cur_Commander.cmd_skill();


        healths.Clear();
        foreach (var item in Physics2D.OverlapCircleAll(place_pos, Skill_Range,LayerMask.GetMask("Team_2")))
        {
			// Buildings share Team_2 but are skipped.
			if (item.tag == "Build")
			{
				continue;
			}
			item.TryGetComponent(out Health health);
            if (health!=null)
            {
				healths.Add(health);
                health.Add_Health_buff(Skill_duration, health.Max_health*Skill_damage_rate, "因地制宜",Buff_Typ.damage);
            }
        }
    }
}
