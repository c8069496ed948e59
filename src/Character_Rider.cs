/*
 * A charging rider. It starts with the Skill_data buff and extra attack reach. Its first attack
 * fires attack_event, and the one-shot handler removes the buff and restores normal speed. While
 * Is_Dash is still true, struck units receive knockback 1.5.
 */
using UnityEngine;
using UnityEngine.Events;
public class Character_Rider : Character_Base
{
    public bool Is_Dash;
    public Data_Add Skill_data;
    public float attack_rage_offset;
    public override void Inite_character(int team, Team_Build _enemy_buid, Charater_Item_Data data, Data_Add addbuff = null)
    {

        // Set up before base initialisation, which runs later in this method.
        entity_audio.Set_Loop_audio("move", true);
        base.Inite_character(team, _enemy_buid, data, addbuff);
        attack_rage += attack_rage_offset;
        Is_Dash = true;
        Dash_attack();
        speed = Data.Get_Final().Speed.Value;
        attack_event.AddListener(attack_action_rider);
    }
    public void Dash_attack()
    {
        Data.Add_Buff(Skill_data);
    }
    public override void Attack_Action()
    {
        Collider2D target = Physics2D.OverlapCircle(Target, attack_size, LayerMask.GetMask("Team_" + Enemy_team.ToString()));
        if (target != null)
        {
            if (target.TryGetComponent<Health>(out Health health))
            {
                // Only the first hit knocks back, because the handler invoked next clears Is_Dash.
                if (Is_Dash)
                {
                    health.Owner?.start_Impact(1.5f);
                }
                // Invoked before damage, so the first hit's cooldown and damage already use the
                // stats without the dash buff.
                attack_event.Invoke();
                Attack_last_time = Time.time;
                Attack_cd = Data.Get_Final().Attack_CD.Value;
                if (health.Damage_Owner(Data.Get_Final().Attack_Value.Value))
                {
                    target_active = false;
                }
            }
        }
        else
        {
            target_active = false;
        }
    }

    public void attack_action_rider()
    {
        Debug.Log("dash");
        Is_Dash = false;
        Data.Remove_Buff(Skill_data);
        speed = Data.Get_Final().Speed.Value;
        attack_event.RemoveListener(attack_action_rider);
    }
    public override void deadth()
    {
        base.deadth();
        // Removes the buff again on death so a charger that never attacked does not keep it.
        Data.Remove_Buff(Skill_data);
    }
    public override void Move()
    {
        entity_audio.Play_loop_audio();
        base.Move();
    }
}
