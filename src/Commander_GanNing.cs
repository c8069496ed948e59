/*
 * A commander that starts in a fast running form using Tenty_Data, with its normal stats saved in
 * Oring_Data. Its first hit on an enemy Health swaps back to the saved stats and to walking for
 * good. A kill adds 1 to the inside cost. Its passive adds a CD change to cheap action cards under
 * the key "重整旗鼓", and End_Pass_Skill removes it with the same key and card filter.
 */
using UnityEngine;

public class Commander_GanNing : Commander_Base
{
    public cmd_Data Tenty_Data;
    cmd_Data Oring_Data;
    public float skill_Druation;
    public bool is_Run;

    public override void inite_Action()
    {
        base.inite_Action();
        is_Run = true;
        // The current stats are saved before Data is replaced by the running-form copy.
        Oring_Data = new cmd_Data(this.Data);
        Data = new cmd_Data(Tenty_Data);
        Skill_Manager.Instance.skill_audio.Play_Auido_once("甘宁");
    }
    public void Call_Back_commander()
    {
        // Unlocks the card that summoned this commander, then hides it.
        this.Card_Owner.card.Unlock_Card();
        this.gameObject.SetActive(false);
    }
    public override void Pass_Skill()
    {
        base.Pass_Skill();
        foreach (var item in Card_Manager.Instance.Card_list)
        {
            // The change registered is half of each card's own CD, for example 4 for a card with
            // CD 8. It applies only to action cards costing under 5.
            if (item.Type == Card_Type.action && item.Cost < 5)
                item.add_Chagne_value_CD("重整旗鼓", item.CD * 0.5f);

        }
    }

    public override void End_Pass_Skill()
    {
        base.End_Pass_Skill();
        foreach (var item in Card_Manager.Instance.Card_list)
        {
            // The filter must match the one in Pass_Skill, so the same cards lose the key.
            if (item.Type == Card_Type.action && item.Cost < 5)
                item.remove_Chagne_value_CD("重整旗鼓");
        }
    }
    public override void Attack_Action()
    {
        // Only a Team_2 collider within 0.2 of Target counts as hit.
        var collider = Physics2D.OverlapCircle(Target, 0.2f, LayerMask.GetMask("Team_" + 2));
        if (collider != null)
        {
            if (collider.TryGetComponent<Health>(out var health))
            {
                Attack_last_time = Time.time;
                // The first hit on any Health ends the running form, whether or not the hit kills.
                if (is_Run)
                {
                    Data = new cmd_Data(Oring_Data);
                    is_Run = false;
                }
                if (health.Damage_Owner(Data.damage))
                {
                    GameData_manager.Instance.Add_inside_Cost(1);
                    target_active = false;
                }
            }
        }
        else
        {
            // Nothing is at Target, so target_active is cleared.
            target_active = false;
        }
    }
    public override void Move()
    {
        // The animation follows the current form. The step is Direct × speed × deltaTime in world
        // space, so the running form moves at Tenty_Data's speed.
        if (is_Run)
        {
            anim?.ChangeState(CharacterState.Run);
        }
        else
        {
            anim?.ChangeState(CharacterState.Walk);
        }
        Model_Flip();
        this.transform.Translate(Direct * Data.speed * Time.deltaTime, Space.World);
    }
}
