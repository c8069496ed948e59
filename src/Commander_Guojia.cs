/*
 * A commander whose active skill switches it to the Other state and plays its Skill animation
 * until End_Skill returns it to find_build. Its passive adds a CD change and a cost change to
 * every Skill card under the key "运筹帷幄", and End_Pass_Skill removes both with the same key.
 */
using UnityEngine;

public class Commander_Guojia : Commander_Base
{



    public override void inite_Action()
    {
        base.inite_Action();
    }
    public override void cmd_skill()
    {
        base.cmd_skill();
        Change_State(state_name.Other);
        anim.ChangeState(CharacterState.Skill);
    }
    public void End_Skill()
    {
        Change_State(state_name.find_build);
    }

    public override void attack_find()
    {
        // Each time the cooldown expires the animation is set to Idle and the time is stamped. If
        // nothing from Team_2 sits within 0.2 of Target, a new enemy is searched for.
        if (Time.time > Attack_last_time + Data.attack_cd)
        {
            anim.ChangeState(CharacterState.Idle);
            Attack_last_time = Time.time;
            if (!(Physics2D.OverlapCircle(Target, 0.2f, LayerMask.GetMask("Team_" + 2)) != null))
            {
                Find_enemy();
            }
        }
    }

    public override void Pass_Skill()
    {
        base.Pass_Skill();
        float cd;
        foreach (var item in Card_Manager.Instance.Card_list)
        {
            if (item.Type == Card_Type.Skill)
            {
                // The CD change is a third of each card's CD, for example 2.97 for CD 9. The cost
                // change is a flat 3.
                cd = item.CD * 0.33f;
                item.add_Chagne_value_CD("运筹帷幄", cd);
                item.add_Chagne_value_Cost("运筹帷幄", 3);
            }
        }
    }

    public override void End_Pass_Skill()
    {
        base.End_Pass_Skill();

        foreach (var item in Card_Manager.Instance.Card_list)
        {
            if (item.Type == Card_Type.Skill)
            {
                item.remove_Chagne_value_CD("运筹帷幄");
                item.remove_Chagne_value_Cost("运筹帷幄");
            }
        }

    }

    public override void deadth()
    {
        base.deadth();
    }
}
