/*
 * A granary or farm plot. While it stands it adds add_Cost_Rate to the default cost gain, and its
 * death takes that rate back. Update is empty, so it takes no duration damage.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Character_Stack_Build : Character_Build_Base
{
    public float add_Cost_Rate;
    public Commander_DengAi Owner;
    public override void Inite_character(int team, Team_Build _enemy_buid, Build_item_data data)
    {
        base.Inite_character(team, _enemy_buid, data);
    }
    /// <summary>
    /// Call this after Inite_character. It applies only once IsInite is set and Data is present,
    /// then adds the rate and resets health to the final value.
    /// </summary>
    public void Inite_Stack()
    {
        if (IsInite&&Data!=null)
        {
            SigleManger_Mono<GameData_manager>.Instance.Up_defaut_add_Count(add_Cost_Rate);
            health.Inite_health(build_Item_Data.Get_Final().Health_Value.Value);
        }
        
    }

    public override void Update()
    {
      
    }


    /// <summary>
    /// After the given number of seconds, it deals damage equal to its full final health and then
    /// adds 20 inside coin.
    /// </summary>
    public void Destroy_stack(float time)
    {
        StartCoroutine(delay_Death(time));
    }
    public IEnumerator delay_Death(float time)
    {
        SigleManger_Mono<Skill_Manager>.Instance.skill_audio.Play_Auido("coin");
        yield return new WaitForSeconds(time);
        health?.Damage_Owner(build_Item_Data.Get_Final().Health_Value.Value);
        SigleManger_Mono<GameData_manager>.Instance.Add_inside_Coin(20);

    }
    /// <summary>
    /// Removes the rate that Inite_Stack added, then deactivates the object instead of returning it
    /// to the pool.
    /// </summary>
    public override void deadth()
    {

        SigleManger_Mono<Spwan_Manager>.Instance.Spwan_VFX(transform.position, vxf_name.build_explode);
        SigleManger_Mono<GameData_manager>.Instance.Down_defaut_add_Count(add_Cost_Rate);
        // Only 邓艾's plots have an Owner to leave; a plot or granary placed from a card has none.
        Owner?.Stack_list.Remove(this);
        SigleManger_Mono<Spwan_Manager>.Instance.Update_solider_count(-1);
      
        Death_event();
        gameObject.SetActive(false);
    }

}
