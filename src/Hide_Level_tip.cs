/*
 * Pause-style panel that shows the current room's hidden-level text and can return to the main
 * menu after clearing the pools, the manager and the events.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;


public class Hide_Level_tip : Panel_Base
{

    public Text txt;

    public override void Open_panel()
    {
        base.Open_panel();
        set_txt();
    }


    public void set_txt()
    {
        txt.text = SigleManger_Mono<Mana_manager>.Instance.Room_Data.room_Info_list.Find(i => i.roomName == SigleManger_Mono<Mana_manager>.Instance.Room_name).hide_text;
    }

    public void Back_Main_Scence()
    {
        // Hiding first resets Time.timeScale to 1, which is global and would otherwise stay at 0
        // in the loaded MainMenu scene.
        Hide_panel();

        StopAllCoroutines();
        SigleManger<PoolManager>.instatnce.ClearPool();
        SigleManger_Mono<Mana_manager>.Instance.clear_Manager();
        SigleManger<EventManager>.instatnce.ClearEvent();

        SceneManager.LoadScene("MainMenu");
    }
}
