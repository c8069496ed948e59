/*
 * Pause dialog that warns retreating forfeits the InSide_Cost food reward. Retreat hides it and
 * reports a lost game; continue only hides it, which restores audio and time.
 */
using UnityEngine;
using UnityEngine.UI;

public class Pause_Panel : Panel_Base
{
    public Text reduce_cost;

    public override void Open_panel()
    {
        base.Open_panel();
        reduce_cost.text = "从本关卡撤退将会损失" + SigleManger_Mono<GameData_manager>.Instance.InSide_Cost.ToString() + "粮草奖励，是否撤退？";
    }
    public void Exit_game()
    {
        Hide_panel();
        SigleManger_Mono<Mana_manager>.Instance.Game_Over(false);
    }

    public void Continue_btn()
    {
        Hide_panel();
    }

    
}
