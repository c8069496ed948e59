/*
 * The main base tower. Setup picks the team sprite and puts any attached animators in Idle. Each
 * attack fires Arrow_Count arrows from shoot_pos_list at points spread along x around the target.
 * With animators present, a coroutine fires the arrows one at a time. The base's death ends the
 * game as a loss if it belongs to team 1 and as a win otherwise.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;

public class Character_Main_Build : Enemy_Build_Base
{
    public int Arrow_Count;
    public Sprite Team_1_sprite;
    public Sprite Team_2_sprite;
    public List<CharacterAnimator> anim;
    public override void Inite_Main_Build(int team, Team_Build _enemy_buid, Build_Value data)
    {
        base.Inite_Main_Build(team, _enemy_buid, data);
        Model_sprite.sprite = Team == 1 ? Team_1_sprite : Team_2_sprite;
        if (anim.Count > 0)
        {
            foreach (var animator in anim)
            {
                animator.ChangeState(CharacterState.Idle);
            }
        }
    }

    public override void Attack()
    {

        int i = 0;

        // Without animators, every arrow fires in the same frame with no delay.
        if (anim == null || anim.Count < 1)
        {
            for (i = 0; i < Arrow_Count; i++)
            {
                // Arrow i aims at the target's x minus 0.5 plus 0.5 times i. With Arrow_Count 3,
                // the arrows land at x-0.5, x and x+0.5.
                SigleManger<PoolManager>.instatnce.Spwan_Arrow(arrow, arrow.name).Inite_arrow_build(shoot_pos_list[i].position, Enemy_team, Target.position - Vector3.right*0.5f + i * 0.5f * Vector3.right, build_value.Damage, ReFind_Enemy);
            }
            return;
        }
        
        StartCoroutine(delay_attack());
    } 

    /// <summary>
    /// Each arrow plays its own animator's Attack state, then waits 0.09 seconds, so three arrows
    /// take about 0.27 seconds in all.
    /// </summary>
    public IEnumerator delay_attack()
    {
        for (int i = 0; i < Arrow_Count; i++)
        {
            anim[i].ChangeState(CharacterState.Attack);
            // An exception while spawning one arrow is caught, so the loop goes on to the next
            // arrow.
            try
            {
                SigleManger<PoolManager>.instatnce.Spwan_Arrow(arrow, arrow.name).Inite_arrow_build(shoot_pos_list[i].position, Enemy_team, Target.position - Vector3.right * 0.5f + i * 0.5f * Vector3.right, build_value.Damage, ReFind_Enemy);
            }catch(Exception)
            {

            }
            yield return new WaitForSeconds(0.09f);

        }
    }

    public override void ReFind_Enemy()
    {
        base.ReFind_Enemy();
    }
    /// <summary>
    /// The base Death runs first and deactivates the object, then the game-over call reports the
    /// result.
    /// </summary>
    public override void Death()
    {
        base.Death();
        if (Team == 1)
        {
            SigleManger_Mono<Mana_manager>.Instance.Game_Over(false);
        }
        else
        {
            SigleManger_Mono<Mana_manager>.Instance.Game_Over(true);
        }
    }

}
