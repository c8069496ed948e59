/*
 * Level-won panel. Opening plays the win sound, finds the current room's Room_Info by name, shows
 * its coin and food rewards and adds them to the saved totals, and shows the elapsed game time.
 * Back_Main_Scence either hands over to the hidden-level tip or cleans up and loads MainMenu.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Panel_LevelWin : Panel_Base
{
    public string levelName;

    public int getCoin;

    public int costFood;

    public float time;


    public AudioClip wine_auido;


    [SerializeField] Text text_LevelName;

    [SerializeField] Text text_GetCoin;

    [SerializeField] Text text_CostFood;

    [SerializeField] Text text_Time;

    public override void Open_panel()
    {
        base.Open_panel();
        SigleManger_Mono<Audio_Manager>.Instance.play_vxf(wine_auido);
        text_LevelName.text = SigleManger_Mono<Mana_manager>.Instance.Room_name;



        levelName = SigleManger_Mono<Mana_manager>.Instance.Room_name;

        Room_Info info = SigleManger_Mono<Mana_manager>.Instance.Room_Data.room_Info_list.Find(i => i.roomName == SigleManger_Mono<Mana_manager>.Instance.Room_name);

        text_GetCoin.text = info.win_Coin.ToString();

        text_CostFood.text = info.win_Cost.ToString();

        // Each run of this override adds the room's win_Coin and win_Cost to the archive totals.
        PersistentSingleton<ArchiveDataManager>.Instance.IncreaseCoin_Count(info.win_Coin);
        PersistentSingleton<ArchiveDataManager>.Instance.IncreaseCount_Food(info.win_Cost);

        int time =(int) SigleManger_Mono<Mana_manager>.Instance.Game_time;
        int hour = time / 3600;
        int minite = (time % 3600) / 60;
        int sec = (time % 3600) % 60;
        text_Time.text = string.Format("{0:D2}:{1:D2}:{2:D2}", hour, minite, sec);

    }


    public void Back_Main_Scence()
    {

        // When show_hide_txt is set, this panel stays open and Hide_Level_tip does the cleanup and
        // scene load. Otherwise it is done here, hiding first so that timeScale is 1 before
        // MainMenu loads.
        if (SigleManger_Mono<Panel_manager>.Instance.show_hide_txt)
        {
            SigleManger_Mono<Panel_manager>.Instance.open_panel(Panel_name.Hide_level);
        }
        else
        {
            Hide_panel();

            StopAllCoroutines();
            SigleManger<PoolManager>.instatnce.ClearPool();
            SigleManger_Mono<Mana_manager>.Instance.clear_Manager();
            SigleManger<EventManager>.instatnce.ClearEvent();

            SceneManager.LoadScene("MainMenu");
        }

       
    }

}
