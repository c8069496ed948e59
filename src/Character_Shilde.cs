/*
 * Runs a unit that heads for the enemy base, enters battle only when a collider tagged Build lies
 * within its attack radius, and shoves other enemy colliders out of its way while walking.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Character_Shilde : Character_Base
{
    public override void Inite_character(int team, Team_Build _enemy_buid,Charater_Item_Data data,Data_Add addbuff=null)
    {
        base.Inite_character(team, _enemy_buid,data,addbuff);
        Target = enemy_buid.transform.position;
        find_enemy_range = attack_rage;
    }
    public override bool Find_enemy()
    {
        Collider2D enemy = Physics2D.OverlapCircle(transform.position, find_enemy_range, LayerMask.GetMask("Team_" + Enemy_team));
        if (enemy== null)
        {
            return false;
        }
        // Any enemy in range sets find_build first, so an enemy that is not tagged Build leaves
        // the unit walking and Find_enemy returns false.
        Change_State(state_name.find_build);
        if (enemy.tag == "Build")
        {
            target_active = true;
            Target = enemy.transform.position;
            Change_State(state_name.battel);
            return true;
        }
        return false;
    }

    public override void Move()
    {
        anim?.ChangeState(CharacterState.Walk);
        transform.localScale = Direct.x > 0 ? Vector3.one : Vector3.one+Vector3.left*2;
        transform.Translate(Direct * speed * Time.deltaTime);
        foreach (var item in Physics2D.OverlapCircleAll((Vector2)transform.position+hide_offset, Hid_rage+0.2f, LayerMask.GetMask("Team_" + Enemy_team)))
        {
            // Buildings and Stack objects are not pushed. Each other enemy moves away along its
            // unnormalized offset, so farther ones inside the circle move faster.
            if(item.tag=="Build"|| item.tag=="Stack")continue;
            Vector2 dir=((Vector2)item.transform.position-(Vector2)transform.position);
            item.transform.Translate(dir * speed*2 * Time.deltaTime);
        }
    }
}
