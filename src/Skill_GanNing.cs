/*
 * On release it adds 5 inside cost, shows the commander card and calls Call_Back_commander on the
 * current commander.
 */
using UnityEngine;

public class Skill_GanNing : Skill_Base
{
    public Commander_GanNing Skill_Owner;
    public override void Inite_skill(Skill_Item_Data data)
    {
        base.Inite_skill(data);
    }
    public override void Release_SKill(Vector2 place_pos,Card_Base owner)
    {
        base.Release_SKill(place_pos,owner);
        // Needs Cur_Commander to be a Commander_GanNing, because for any other type the as-cast
        // yields null.
        Skill_Owner = SigleManger_Mono<Spwan_Manager>.Instance.Cur_Commander as Commander_GanNing;
        SigleManger_Mono<GameData_manager>.Instance.Add_inside_Cost(5);
        
        SigleManger_Mono<Commander_Panel>.Instance.Show_Comd_Card(Commander_name.甘宁);
        Skill_Owner.Call_Back_commander();
    }
}
