/*
 * Commander whose active skill puts it in the Other state with the Skill animation until End_Skill
 * returns it to walking. Its attack cycle plays Idle instead of dealing damage, and its passive
 * hands a Data_Add to every soldier card costing 5 or more.
 */
using System.Collections.Generic;
using UnityEngine;

public class Commander_CaiWenJi : Commander_Base
{
    public List<Charater_Item_Data> intensify_list;
    public override void inite_Action()
    {
        base.inite_Action();
    }
    public override void cmd_skill()
    {
        Change_State(state_name.Other);
        anim.ChangeState(CharacterState.Skill);
        audio_play.Play_Auido("skill");
    }

    public void End_Skill()
    {
        Change_State(state_name.find_build);
    }

    public override void attack_find()
    {
        if (Time.time > Attack_last_time + Data.attack_cd)
        {
            anim.ChangeState(CharacterState.Idle);
            // The cooldown is still stamped, so the re-search for a missing target runs at most
            // once per attack_cd.
            Attack_last_time = Time.time;
            if (Physics2D.OverlapCircle(Target, 0.2f, LayerMask.GetMask("Team_" + 2)) == null)
                Find_enemy();
        }
    }
    public override void deadth()
    {
        base.deadth();
    }

    private void OnDrawGizmosSelected()
    {
        Gizmos.color= Color.green;
    }

    public override void Pass_Skill()
    {
        base.Pass_Skill();
        Data_Add addhealth = new Data_Add("炼药",0,0,0,0,1,0);
        foreach (var item in SigleManger_Mono<Card_Manager>.Instance.Card_list.FindAll((i) => { return i.Type == Card_Type.Solider; }))
        {
            if (item.Cost >= 5)
            {
                (item as Card_Solider).Intensify_solider(addhealth);
                Debug.Log((item as Card_Solider).Solider_name);
            }
        }
    }

    public override void End_Pass_Skill()
    {
        base.End_Pass_Skill();
        // The same cards, chosen by the same cost test, are given null when deadth calls
        // End_Pass_Skill.
        foreach (var item in SigleManger_Mono<Card_Manager>.Instance.Card_list.FindAll((i) => { return i.Type == Card_Type.Solider; }))
        {
            if (item.Cost >= 5)
            {
                (item as Card_Solider).Intensify_solider(null);

            }
        }
    }
}
