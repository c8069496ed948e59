/*
 * Base for buildings placed from cards. Inite_character copies the building data and, from its
 * final values, sets health, range and attack cooldown. It also sets the team, enemy team and
 * physics layer, then marks IsInite. Each Update applies duration damage, so a building with a
 * nonzero Duration slowly destroys itself. deadth runs once: it spawns an explosion, disables the
 * collider, lowers the soldier count and returns the object to the pool.
 */
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;

public class Character_Build_Base : Character_Base
{
    public Build_item_data build_Item_Data;

    public float Duration_damage;
    private float Last_damage;
 
    public virtual  void Inite_character(int team, Team_Build _enemy_buid, Build_item_data data)
    {
        build_Item_Data = new Build_item_data(data);

      
        // Resetting the timer here makes the first drain tick wait a full second after setup.
        Last_damage = Time.time;
        Is_dead = false;
        circleCollider2D.enabled = true;
        speed = Data.Get_Final().Speed.Value;
        // Damage per tick is health divided by duration. Health 300 with Duration 30 loses 10 per
        // second and dies after about 30 seconds. A Duration of 0 gives 0, which turns the drain
        // off and avoids dividing by zero.
        Duration_damage = build_Item_Data.Get_Final().Duration.Value==0? 0 : build_Item_Data.Get_Final().Health_Value.Value/ build_Item_Data.Get_Final().Duration.Value;
        cur_state = state_name.find_build;
        Find_Build();
        Model_sprite.color = Color.white;
        enemy_buid = _enemy_buid;
        Team = team;
        if (Team == 1)
        {
            Enemy_team = 2;
        }
        else
        {
            Enemy_team = 1;
        }

        // The layer name Team_1 or Team_2 is what enemy target searches query, so this makes the
        // building visible to the other team.
        gameObject.layer = LayerMask.NameToLayer("Team_"+team.ToString());
        health.Inite_health(build_Item_Data.Get_Final().Health_Value.Value);
        attack_rage = build_Item_Data.Get_Final().Attack_Rage.Value;
        find_enemy_range = build_Item_Data.Get_Final().Attack_Rage.Value;
        Attack_cd = build_Item_Data.Get_Final().Attack_CD.Value;
        IsInite = true;

    }

    public virtual  void Duration_Dmage()
    {
        if (Duration_damage == 0)
        {
            return;
        }
        else
        {
            // At most one tick per second, whatever the frame rate.
            if (Time.time > Last_damage + 1)
            {
                Last_damage = Time.time;
                health.Damage_Owner(Duration_damage);
            }
            
        }
    }
    public override void Update()
    {
        Duration_Dmage();

        

        
       
    }
    public override void Death_event()
    {
      
    }

    public override void deadth()
    {
        // Is_dead makes later calls return at once, and Inite_character clears it when the pooled
        // object is reused.
        if (Is_dead)
        {
            return;
        }

        SigleManger_Mono<Spwan_Manager>.Instance.Spwan_VFX(transform.position, vxf_name.build_explode);
        circleCollider2D.enabled = false;
        SigleManger_Mono<Spwan_Manager>.Instance.Update_solider_count(-1);
        Death_event();
        Is_dead = true;
        Retrun_pool();
    }
}
