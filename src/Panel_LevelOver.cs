/*
 * Level-failed panel that shows the room name and the food costs. Exit_Game sends the player to
 * the end panel as a loss when no outside food is left, and otherwise back to MainMenu.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Panel_LevelOver : Panel_Base
{
    public string levelNaem;

    public int costFood;
    
    [SerializeField] Text text_LevelName;

    [SerializeField] Text text_CostFood_Sum;

    [SerializeField] Text text_CostFood_Reduce;

    [SerializeField] Text text_CostFood_Cur;

    public override void Open_panel()
    {
        base.Open_panel();
        text_LevelName.text = SigleManger_Mono<Mana_manager>.Instance.Room_name;
        // The sum text adds both costs while the other two texts show each part: OutSide 30 and
        // InSide 12 show 42, 12 and 30.
        text_CostFood_Sum.text = (SigleManger_Mono<GameData_manager>.Instance.OutSide_Cost + SigleManger_Mono<GameData_manager>.Instance.InSide_Cost).ToString();
        text_CostFood_Reduce.text = SigleManger_Mono<GameData_manager>.Instance.InSide_Cost.ToString();
        text_CostFood_Cur.text = SigleManger_Mono<GameData_manager>.Instance.OutSide_Cost.ToString();
    }


    public void Exit_Game()
    {
        // A zero or negative OutSide_Cost ends the whole run: 0 opens the end panel with false,
        // while 5 returns to MainMenu.
        if (SigleManger_Mono<GameData_manager>.Instance.OutSide_Cost <= 0)
        {
            Game_Over_panel();
        }
        else
        {
            Back_Main_Scence();
        }
    }

    public void Back_Main_Scence()
    {
        Hide_panel();

        StopAllCoroutines();
        SigleManger<PoolManager>.instatnce.ClearPool();
        SigleManger<EventManager>.instatnce.ClearEvent();

        SceneManager.LoadScene("MainMenu");
    }

    public void Game_Over_panel()
    {
        Hide_panel();
        SigleManger_Mono<Panel_manager>.Instance.Open_End_panel(false);
    }
}
