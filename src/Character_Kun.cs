/*
 * A suicide charger. It spawns with a Skill_data buff applied, and speed is read after the buff so
 * it starts fast. Its first attack triggers attack_action_rider through attack_event. That handler
 * drops the buff, explodes, and returns the unit to the pool.
 */
using UnityEngine;
using UnityEngine.Events;

public class Character_Kun : Character_Base
{
    public bool Is_Dash;
    public Data_Add Skill_data;
    public float Explode_rage;
    public AudioClip kun_auido;

    public override void Inite_character(int team, Team_Build _enemy_buid, Charater_Item_Data data, Data_Add addbuff = null)
    {
        base.Inite_character(team, _enemy_buid, data, addbuff);
        Is_Dash = true;
        // Speed is recomputed on the next line because the buff only affects Data's final values,
        // not the cached speed field.
        Dash_attack();

        speed = Data.Get_Final().Speed.Value;
        attack_event.AddListener(attack_action_rider);
    }
    public void Dash_attack()
    {
        Data.Add_Buff(Skill_data);
    }
    /// <summary>
    /// Skips any cooldown check and attacks as soon as a target is found.
    /// </summary>
    public override void attack_find()
    {
        Attack_Action();
    }

    public override void Attack_Action()
    {
        base.Attack_Action();
        Debug.Log("ride_attack");
        {
            SigleManger_Mono<Audio_Manager>.Instance.play_vxf(kun_auido);
            attack_event.Invoke();
        }
    }
    /// <summary>
    /// The buff is removed and speed is refreshed before Retrun_pool, so a pooled instance is not
    /// reused with the dash values still applied.
    /// </summary>
    public void attack_action_rider()
    {
        Is_Dash = false;
        Data.Remove_Buff(Skill_data);
        speed = Data.Get_Final().Speed.Value;
        explode_skill();
        Retrun_pool();
        attack_event.RemoveListener(attack_action_rider);
    }
    public void explode_skill()
    {
        SigleManger_Mono<Spwan_Manager>.Instance.Spwan_VFX(transform.position + Vector3.up * 0.45f, vxf_name.explode);
        // Always hits the Team_2 layer, whatever this unit's own team is, and damages every health
        // within Explode_rage.
        Collider2D[] allattavk = Physics2D.OverlapCircleAll(transform.position, Explode_rage, LayerMask.GetMask("Team_2"));
        foreach (Collider2D target in allattavk)
        {
            if (target.TryGetComponent<Health>(out Health health))
            {
                health.Damage_Owner(Data.Get_Final().Attack_Value.Value);
            }
        }
    }
    public override void deadth()
    {
        base.deadth();
        Data.Remove_Buff(Skill_data);
    }

}
