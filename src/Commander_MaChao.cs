/*
 * A commander that brings one level-1 cavalry unit with it when it spawns. Its active skill buffs
 * every Team_1 character within Skill_Range for Skill_duration. Its passive adds a cost change to
 * every action card, scaled by the card's cost, under the key "紧急动员", and End_Pass_Skill removes
 * it by that key.
 */
using UnityEngine;

public class Commander_MaChao : Commander_Base
{
    public float Skill_Range;
    public float Skill_duration;

    public override void inite_Action()
    {
        base.inite_Action();
        Spwan_Manager.Instance.Spawn_Character(this.transform.position, Character_Name.骑兵, 1, null);
    }

    public override void cmd_skill()
    {
        base.cmd_skill();
        // If no ally is in range, no buff object is created.
        var arr = Physics2D.OverlapCircleAll(this.transform.position, Skill_Range, LayerMask.GetMask("Team_" + 1));
        if (arr.Length < 1)
        {
            return;
        }
        // One Data_Add instance is handed to every ally in range.
        Data_Add value = new Data_Add("势如破竹", 0, 1, 1, 1, 0, 0);
        foreach (var item in arr)
        {
            if (item.TryGetComponent(out Character_Base character))
            {
                character.Add_Buff_Solider(value, Skill_duration);
            }

        }
    }


    public override void Pass_Skill()
    {
        base.Pass_Skill();
        foreach (var item in Card_Manager.Instance.Card_list)
        {
            if (item.Type == Card_Type.action)
            {
                // The change is 1 plus a tenth of the cost, truncated, when the cost is above 10.
                // Examples: Cost 8 or 10 gives 1, Cost 25 gives 2 + 1 = 3.
                int index = 0;
                if (item.Cost > 10)
                {
                    index += (int)item.Cost / 10;
                }
                index++;
                item.add_Chagne_value_Cost("紧急动员", index);
            }
        }
    }

    public override void End_Pass_Skill()
    {
        base.End_Pass_Skill();
        foreach (var item in Card_Manager.Instance.Card_list)
        {
            if (item.Type == Card_Type.action)
            {
                item.remove_Chagne_value_Cost("紧急动员");
            }
        }
    }

    public override void deadth()
    {
        base.deadth();
    }
}
