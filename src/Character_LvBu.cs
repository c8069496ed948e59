/*
 * A leaping charger. During setup it widens attack_rage, stores its normal search radius and
 * searches 5 units instead. The first enemy found fires attack_event, whose one-shot handler
 * restores the radius and starts Jump_Skill. The jump flies a partial Bezier arc, then dives until
 * level with the target and hits everything near the landing spot.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
public class Character_LvBu : Character_Base
{
    public bool Is_Dash;
    public float attack_rage_offset;
    public float Beiser;
    public float Jump_speed;
    public GameObject model;
    public float Temp_enemy_rage;
    public float Skill_rage;

    public override void Inite_character(int team, Team_Build _enemy_buid, Charater_Item_Data data, Data_Add addbuff = null)
    {
        base.Inite_character(team, _enemy_buid, data, addbuff);
        attack_rage += attack_rage_offset;
        Is_Dash = true;
        speed = Data.Get_Final().Speed.Value;
        attack_event.AddListener(attack_action_rider);
        Temp_enemy_rage = find_enemy_range;
        // Until the first leap, any enemy within 5 units triggers the jump.
        find_enemy_range = 5;
        entity_audio.Set_Loop_audio("move", true);
    }
    public override void Attack_Action()
    {
        base.Attack_Action();
        attack_event.Invoke();

    }
    public void attack_action_rider()
    {
        Is_Dash = false;
        // The Other state and the coroutine take over movement until Jump_Skill sets find_Enemy
        // again.
        Change_State(state_name.Other);
        speed = Data.Get_Final().Speed.Value;
        StartCoroutine(Jump_Skill(Target));
        find_enemy_range = Temp_enemy_rage;
        attack_event.RemoveListener(attack_action_rider);
    }
    public override void deadth()
    {
        base.deadth();
    }

    public override bool Find_enemy()
    {
        Collider2D[] hits = Physics2D.OverlapCircleAll(transform.position, find_enemy_range, LayerMask.GetMask("Team_" + Enemy_team.ToString()));
        Change_State(state_name.find_build);
        if (hits.Length != 0)
        {
            Change_State(state_name.find_Enemy);
            float targetdis = float.MaxValue;
            Target = hits[0].transform.position;
            foreach (Collider2D hit in hits)
            {
                float temp = Vector2.Distance(hit.transform.position, transform.position);
                if (temp < targetdis)
                {
                    Target = hit.transform.position;
                    Target_To_direct();
                    targetdis = temp;
                }
            }
            // Always true for a listed hit whose pivot is within the radius. The event is invoked
            // on every search, but the handler unsubscribes after the first call.
            if (targetdis <= find_enemy_range)
            {
                attack_event.Invoke();
            }
            if (targetdis <= attack_rage)
            {
                target_active = true;
                Change_State(state_name.battel);
            }
            return true;
        }
        return false;
    }
    public IEnumerator Jump_Skill(Vector2 target)
    {
        // On the Default layer, enemy queries that mask by "Team_" layers cannot find this unit
        // while it is airborne.
        gameObject.layer = LayerMask.NameToLayer("Default");
        Jump_speed = 2;
        float dash_speed = 3;
        Beiser = 1;

        Vector2 origon = transform.position;
        // The apex sits 4 units above the midpoint. For example, origin (0,0) and target (6,0)
        // give top (3,4), and the dive direction ((8,0)-(3,4)).normalized points right, so
        // raotate_direct is 1.
        Vector2 top = ((target - (Vector2)transform.position) / 2) + (Vector2)transform.position + Vector2.up * 4;
        Vector2 dash_dirct = (target + Vector2.right * 2 - top).normalized;
        int raotate_direct = dash_dirct.x > 0 ? 1 : -1;
        while (Beiser > 0.5)
        {
            anim.ChangeState(CharacterState.Skill);
            // This is a quadratic Bezier with Beiser as t, running from 1 (at origin) down to 0.5.
            // Only the first half of the curve is flown. In the example above, the endpoint is
            // (4,0), and at 0.5 the position is 0.25(4,0) + 0.5(3,4) + 0.25(0,0) = (2.5,2).
            Vector2 p0 = (1 - Beiser) * (1 - Beiser) * (target - Vector2.right * raotate_direct * 2);
            Vector2 p1 = 2 * Beiser * (1 - Beiser) * top;
            Vector2 p2 = Beiser * Beiser * origon;
            transform.position = p0 + p1 + p2;
            yield return new WaitForSeconds(Time.deltaTime);

            Beiser -= Time.deltaTime * Jump_speed;
            if (Beiser > 0.5f)
            {
                // Jump_speed starts at 2 and loses 4 per second until it reaches 0.3, so the climb
                // slows toward the apex while the model spins.
                Jump_speed -= Jump_speed > 0.3 ? Time.deltaTime * 4 : 0;
                model.transform.Rotate(0, 0, -0.4f * raotate_direct);
            }
        }
        while (transform.position.y > target.y)
        {
            // The dive accelerates by 80 units per second each second from a start of 3, and ends
            // once the unit drops to the target's height.
            dash_speed += Time.deltaTime * 80;
            transform.Translate(dash_dirct * Time.deltaTime * dash_speed);
            yield return new WaitForSeconds(Time.deltaTime);
        }
        Rage_Attack();
        model.transform.localRotation = Quaternion.Euler(0, 0, 0);
        // Back on its own team's layer.
        gameObject.layer = LayerMask.NameToLayer("Team_" + Team);
        Change_State(state_name.find_Enemy);
    }
    public void Rage_Attack()
    {
        // Targets the Team_2 layer and only units with a Character_Base. Each takes knockback 1
        // and full attack damage.
        Collider2D[] allattavk = Physics2D.OverlapCircleAll(transform.position, Skill_rage, LayerMask.GetMask("Team_2"));
        foreach (Collider2D target in allattavk)
        {
            if (target.TryGetComponent<Character_Base>(out Character_Base m_character))
            {
                m_character.start_Impact(1);
                m_character.health.Damage_Owner(Data.Get_Final().Attack_Value.Value);
            }
        }
    }
    public override void Move()
    {
        entity_audio.Play_loop_audio();
        base.Move();
    }
}
