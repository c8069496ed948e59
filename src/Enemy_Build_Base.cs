/*
 * Base for each team's fixed buildings. Inite_Main_Build copies the given Build_Value and sets
 * team, layer, health, range and cooldown. It then looks for a target at once and marks the
 * building active and initialized. After that, Update either attacks the current target or
 * searches every tenth frame for the nearest enemy-layer collider in range. Each attack invokes
 * attack_event and fires a pooled arrow, handing it ReFind_Enemy as a callback.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

public class Enemy_Build_Base : MonoBehaviour,IArrow_Action
{
    public int Team;
    public int Enemy_team;

    public Team_Build enemy_buid;

    public Transform Target;

    public float Hid_rage;

   

    public Build_Value build_value;
    public SpriteRenderer Model_sprite;
    public bool IsInite;
    public float Attack_cd;
    public float Attack_last_time;
    public Health health;
    public UnityEngine.Events.UnityEvent attack_event;
    public bool Had_targer;

    public Arrow arrow;
    public bool IsAcative;
    public Transform shoot_pos;
    public List<Transform> shoot_pos_list;

    public float attack_rage;
    public virtual void Inite_Main_Build(int team, Team_Build _enemy_buid, Build_Value data)
    {
        // Each building works on its own copy, so the level data that Team_Build passes in stays
        // untouched.
        build_value = new Build_Value( data);
        Attack_cd = build_value.attack_CD;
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

        // Team 1's buildings go on the Team_1 layer, which is the layer team 2's searches query,
        // and the other way round.
        gameObject.layer = LayerMask.NameToLayer("Team_" + team.ToString());
        health.Inite_Health_Build( build_value.health);
        attack_rage = build_value.attack_rage;
        Find_enemy();
        IsAcative = true;
        IsInite = true;
    }
    public virtual bool Find_enemy()
    {
        Collider2D[] collider2Ds = Physics2D.OverlapCircleAll(transform.position, attack_rage, LayerMask.GetMask("Team_"+Enemy_team.ToString()));

        if (collider2Ds.Length != 0)
        {
            

            float distance = float.MaxValue;

            // The target is the nearest collider, and when two are equally close the one found
            // first is kept.
            Target = collider2Ds[0].transform;
            foreach (var item in collider2Ds)
            {
                var curDis = Vector2.Distance(item.transform.position, transform.position);

                if (curDis < distance)
                {
                    Target = item.transform;
                    distance = curDis;
                }

            }

            Had_targer = true;

            return true;
        }

        return false;
       
    }

    public virtual void Attack_read()
    {
        // The comparison is strict: with a cooldown of 1.5 and a last shot at 10, the next shot
        // comes only after 11.5.
        if (Time.time > Attack_last_time + Attack_cd)
        {
            // An inactive target only skips this shot. Update clears it on the next frame.
            if (Target == null||!Target.gameObject.activeSelf)
            {
                return;
            }

            // A target beyond attack range is dropped, and Update searches again every tenth
            // frame.
            if (Vector2.Distance(Target.position, transform.position)>attack_rage)
            {
                Had_targer = false;
                Target = null;
                return;
            }
            Attack_last_time = Time.time;
            Attack();
        }
    }

    public virtual void Attack()
    {

        attack_event.Invoke();
        // The arrow gets the enemy team number, the target's position at firing time and this
        // building's damage.
        SigleManger<PoolManager>.instatnce.Spwan_Arrow(arrow,arrow.name).Inite_arrow_build(shoot_pos.position, Enemy_team, Target.position, build_value.Damage, ReFind_Enemy);
    }


    public virtual void Update()
    {
        if (!IsInite)
        {
            return;
        }

        if(Had_targer)
        {
            if (!Target.gameObject.activeSelf)
            {
                Had_targer = false;
                Target = null;
                return;
            }

            Attack_read();
        }
        else
        {
            if (Time.frameCount % 10 == 0)
            {
                Find_enemy();
            }
        }
    }


   

    /// <summary>
    /// Called back from arrows. It clears the flag and searches at once.
    /// </summary>
    public virtual void ReFind_Enemy()
    {
        Had_targer = false;
        Find_enemy();
    }
    public float attack_size=0.2f;

    public virtual void Death()
    {
        IsAcative = false;
        SigleManger_Mono<Spwan_Manager>.Instance.Spwan_VFX(transform.position, vxf_name.build_explode);

        gameObject.SetActive(false);
    }

    /// <summary>
    /// In the editor, draws the attack range when the building is selected.
    /// </summary>
    private void OnDrawGizmosSelected()
    {
        Gizmos.DrawWireSphere(transform.position, attack_rage);

    }
}
