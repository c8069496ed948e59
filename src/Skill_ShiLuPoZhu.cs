/*
 * Within skill_Rage of the current commander, every Team_1 collider with a Character_Base gets a
 * timed buff for Skill_duration. A sound and a light-circle effect are played first.
 */
using UnityEngine;

public class Skill_ShiLuPoZhu : Skill_Base
{
    public float skill_Rage;
    public float Skill_duration;
    public override void Release_SKill(Vector2 place_pos, Card_Base owner)
    {
        base.Release_SKill(place_pos, owner);
        SigleManger_Mono<Skill_Manager>.Instance.skill_audio.Play_Auido_once("马超");
        SigleManger_Mono<Spwan_Manager>.Instance.Spwan_VFX(SigleManger_Mono<Spwan_Manager>.Instance.Cur_Commander.transform.position, vxf_name.light_circel);
        var result = Physics2D.OverlapCircleAll(SigleManger_Mono<Spwan_Manager>.Instance.Cur_Commander.transform.position, skill_Rage, LayerMask.GetMask("Team_1"));
        // With no targets in range the buff object is never built.
        if (result.Length < 1)
        {
            return;
        }
        // One Data_Add instance is shared by every soldier buffed in this cast.
        var new_item = new Data_Add("势如破竹",0, 1, 1,1,0,0);
        foreach (var item in result)
        {
            item.TryGetComponent(out Character_Base solider);
            if (solider!=null)
            {
                solider.Add_Buff_Solider(new_item,Skill_duration);
            }
        }
    }
}
