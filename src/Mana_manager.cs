/*
 * Runs one battle scene. load_data picks the room from DataManager's level name and skins the
 * backdrop. It then sets up the spawn, card, battle, gold, skill and audio managers in that order,
 * and opens the tutorial for a new save. Update shows the FPS and advances the match clock while
 * the game is running. Game_Over writes the results to ArchiveDataManager once, reveals hidden
 * levels or locks rival routes, and opens the matching panel. Three rooms also run an endless rain
 * and thunder coroutine.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Mana_manager : SigleManger_Mono<Mana_manager>
{
    #region 属性

    public Enemy_Build_Data enemy_build_data;
    public Commander_name commander_name;
    public Room_Data Room_Data;
    public string Room_name;
    public string temp_name;
    public List<ConfirmCard> Confirm_card;
    public bool gameover;

    public GameObject UI_Root;
    public bool start_game;
    public float Game_time;

    public bool Is_newGame;

    public UnityEngine.UI.Text txt;

    public Text Room_name_txt;
    public Text Game_time_txt;

    public Animator mask_anim;

    public GameObject rain_part;
    public Vector2 lighning_rage;

    public Entity_Audio enti_audio;

    public AudioSource audioSource_rain;
    public AudioSource audioSource_light;

    public AudioClip clip;
    public List<AudioClip> light_audios;

    public List<SpriteRenderer> background;
    public List<SpriteRenderer> fowground;
    #endregion
    private void Start()
    {
        StartCoroutine(load_data());
    }
    /// <summary>
    /// 加载数据
    /// </summary>
    public IEnumerator load_data()
    {
        Application.targetFrameRate = 90;

        gameover = false;
        if (DataManager.Instance != null)
        {
            // Every level whose name contains "村落" shares the "村落" room data. The full name is
            // kept in temp_name so Game_Over can mark that exact level as completed.
            if (DataManager.Instance.name_Level.Contains("村落"))
            {
                Room_name = "村落";
                temp_name = DataManager.Instance.name_Level;
            }
            else
            {
                Room_name = DataManager.Instance.name_Level;
            }
        }

        // Find returns null when no entry's roomName equals Room_name, and the Room_Info
        // constructor then receives that null.
        Room_Info room_info = new Room_Info(Room_Data.room_Info_list.Find(i => i.roomName == Room_name));

        // Sprites are loaded by ground type: a ground_Type named X loads "UI/Map_sprite/X_场景" for
        // the background and "UI/Map_sprite/X_前景" for the foreground. If an asset is missing,
        // Resources.Load returns null.
        Sprite background_sprite = Resources.Load<Sprite>("UI/Map_sprite/" + room_info.ground_Type.ToString() + "_场景");
        Sprite foreground_sprite = Resources.Load<Sprite>("UI/Map_sprite/" + room_info.ground_Type.ToString() + "_前景");
        foreach (var item in background)
        {
            item.sprite = background_sprite;
        }
        foreach (var item in fowground)
        {
            item.sprite = foreground_sprite;
        }
        if (ArchiveDataManager.Instance != null) {
            // Is_newGame becomes true when the archive's first-game flag is false. When
            // ArchiveDataManager.Instance is null, the field keeps its inspector value.
            Is_newGame = !ArchiveDataManager.Instance.GetBool_FristGame();
        };

        // Setting start_game here lets Update begin counting Game_time already during the 0.1 s
        // wait below.
        start_game = true; 

        Room_name_txt.text = Room_name;

        // Only these three rooms get the rain, mask and thunder effects from enbale_mask.
        if (Room_name == "五丈原" || Room_name == "陈仓" || Room_name == "街亭")
        {
            enbale_mask();
        }

        yield return new WaitForSeconds(0.1f);

        // Village difficulty grows with the archive's village counter, which Game_Over raises
        // after each village win. With a counter of 2: Build_Lv rises by 2, Spawn_Solider_Speed by
        // 0.1 and win_Cost by 200.
        if (room_info.roomName == "村落")
        {
            var i = ArchiveDataManager.Instance.get_Count_count();
            room_info.Build_Lv += i;
            room_info.Spawn_Solider_Speed += i * 0.05f;
            room_info.win_Cost += i * 100;
        }
        // The spawn manager is set up before the battle manager, which instantiates the main
        // buildings.
        SigleManger_Mono<Spwan_Manager>.Instance.Inite_spwan(room_info.Solider_LV);
        //卡牌
        if (DataManager.Instance != null && DataManager.Instance.confirmCards != null && DataManager.Instance.confirmCards.Count>0)
        {
            // The deck comes from DataManager when it holds at least one confirmed card. Otherwise
            // the card manager's own test_list and the inspector's commander_name are used.
            Confirm_card = DataManager.Instance.confirmCards;
            SigleManger_Mono<Card_Manager>.Instance.Inite_self(Confirm_card, DataManager.Instance.GetCommanderName());
            Debug.Log("传输成功");
        }
        else
        {
            SigleManger_Mono<Card_Manager>.Instance.Inite_self(SigleManger_Mono<Card_Manager>.Instance.test_list, commander_name);
            Debug.Log("传输失败");
        }
        //战场        
        SigleManger_Mono<Battal_manager>.Instance.Inite_Battel(room_info);
        //金币管理
        SigleManger_Mono<GameData_manager>.Instance.Game_Start();
        //技能管理
        SigleManger_Mono<Skill_Manager>.Instance.Inite_self();
        

        // Audio starts with the BGM and SFX volumes stored in DataManager, the same settings
        // Game_Over writes back.
        SigleManger_Mono<Audio_Manager>.Instance.Inite_Audio(DataManager.Instance.GetVolume_BGM(), DataManager.Instance.GetVolume_SFX());
        
        if (Is_newGame)
        {
            SigleManger_Mono<Panel_manager>.Instance.open_panel(Panel_name.Teach_panel);
        }
    }
    private void Update()
    {
        if (Input.GetKeyUp(KeyCode.I))
        {
            SigleManger_Mono<Spwan_Manager>.Instance.Spwan_VFX(Camera.main.ScreenToWorldPoint(Input.mousePosition), vxf_name.explode);

        }
        // The FPS text refreshes every 60th frame from that single frame's deltaTime. For example,
        // 0.0125 s shows 80.
        if (Time.frameCount % 60 == 0)
        {
            txt.text = "FPS:" + (1 / Time.deltaTime).ToString() + "/S";
        }

        // The clock waits for load_data to set start_game and freezes once gameover is set. The
        // FPS display above runs regardless.
        if (!start_game || gameover)
        {
            return;
        }
        Game_time += Time.deltaTime;

        // Worked example: a Game_Time of 3725.4 truncates to 3725 s, which gives 1 h, 2 min and 5
        // s and the text "01:02:05".
        int seconds = (int)Game_time;
        int hours = seconds / 3600;
        int minutes = (seconds % 3600) / 60;
        seconds = (seconds % 3600) % 60;

        Game_time_txt.text = string.Format("{0:D2}:{1:D2}:{2:D2}", hours, minutes, seconds);
    }

    /// <summary>
    /// 游戏结束
    /// </summary>
    /// <param name="is_victory"></param>
    public void Game_Over(bool is_victory)
    {
        //防止游戏游戏结束快捷键失效
        if (gameover)
            return;
        // Set before any archive write, so Update stops the clock at the Game_time saved on the
        // next line.
        gameover = true;
        ArchiveDataManager.Instance.SetData_AllGameTime(Game_time);
        ArchiveDataManager.Instance.SetData_AllCostFood(SigleManger_Mono<GameData_manager>.Instance.All_Reduce_Cost);
        if (is_victory)
        {
            ArchiveDataManager.Instance.IncreaseCoin_Count(SigleManger_Mono<GameData_manager>.Instance.Coin);

            // A victory saves outside plus inside cost as food.
            ArchiveDataManager.Instance.SaveCount_Food(SigleManger_Mono<GameData_manager>.Instance.OutSide_Cost+ SigleManger_Mono<GameData_manager>.Instance.InSide_Cost);
            // Village wins complete the full name kept in temp_name and increment the counter that
            // load_data uses to make the next village harder.
            if (Room_name.Contains("村落"))
            {
                ArchiveDataManager.Instance.CompleteLevel(temp_name);
                ArchiveDataManager.Instance.Add_Count_count();
            }
            else
            {
                ArchiveDataManager.Instance.CompleteLevel(Room_name);
                
            }
            ArchiveDataManager.Instance.SetData_AllcaptureCityCount();

            Show_Hide_Level(Room_name);
            // "长安" ends the campaign with the end panel marked as won. Any other victory locks the
            // rival routes and shows the win panel.
            if (Room_name == "长安")
            {
                SigleManger_Mono<Panel_manager>.Instance.Open_End_panel(true);
            }
            else
            {
                lock_other_level(Room_name);
                SigleManger_Mono<Panel_manager>.Instance.open_panel(Panel_name.win_panel);
            }
            
        }
        else
        {
            SigleManger_Mono<Panel_manager>.Instance.open_panel(Panel_name.over_panel);
            // On defeat, SetData_AllCostFood is called a second time, now with InSide_Cost, and
            // only OutSide_Cost is saved as food.
            ArchiveDataManager.Instance.SetData_AllCostFood(SigleManger_Mono<GameData_manager>.Instance.InSide_Cost);

            ArchiveDataManager.Instance.SaveCount_Food(SigleManger_Mono<GameData_manager>.Instance.OutSide_Cost);
        }

        // Volumes are written back for both outcomes.
        DataManager.Instance.SetVolume_BGM(SigleManger_Mono<Audio_Manager>.Instance.Bgm_Volum);
        DataManager.Instance.SetVolume_SFX(SigleManger_Mono<Audio_Manager>.Instance.SFX_Volum);
    }

    /// <summary>
    /// 游戏暂停
    /// </summary>
    public void pause_Game()
    {
        // Characters are frozen before "Puase_Game" is raised. Listeners must register under that
        // exact spelling through the parameterless AddEvent.
        SigleManger_Mono<Spwan_Manager>.Instance.Frozen_All_Character();
        SigleManger<EventManager>.instatnce.InvokEvent("Puase_Game");
    }

    /// <summary>
    /// 清理管理器
    /// </summary>
    public void clear_Manager()
    {
        // Destroy receives the Spwan_Manager component, so only that component is removed, not its
        // GameObject.
        Destroy(SigleManger_Mono<Spwan_Manager>.Instance);
    }

    /// <summary>
    /// 开启雾气
    /// </summary>
    public void enbale_mask()
    {
        // One rain clip starts at once, and Duration_lighning replays it each time it ends.
        audioSource_rain.PlayOneShot(clip);
        rain_part.SetActive(true);
        mask_anim.gameObject.SetActive(true);

        StartCoroutine(Duration_lighning());
    }
    
    /// <summary>
    /// 雷电声
    /// </summary>
    /// <returns></returns>
    public IEnumerator Duration_lighning()
    {
        // The loop never exits by itself. It ends only when this object is deactivated or
        // destroyed, or when its coroutines are stopped.
        float cur_audio_lenth = 0;
        float last_play = Time.time;

        int light_time;
        while (true)
        {
            // Integer Random.Range excludes its upper bound, so the gap is 8 to 11 s, redrawn on
            // every pass. A flash fires on the first pass where the time since last_play exceeds
            // that pass's draw.
            light_time = UnityEngine.Random.Range(8, 12);
            // Waiting Time.deltaTime makes each pass run about once per frame.
            yield return new WaitForSeconds(Time.deltaTime);
            // Rain follows the SFX setting at half strength; for example, SFX 0.8 gives 0.4.
            audioSource_rain.volume = SigleManger_Mono<Audio_Manager>.Instance.SFX_Volum * 0.5f;
            cur_audio_lenth += Time.deltaTime;
            if (Time.time > light_time + last_play)
            {
                last_play = Time.time;
                audioSource_light.PlayOneShot(light_audios[UnityEngine.Random.Range(0, light_audios.Count)]);
                mask_anim.SetTrigger("light");
            }

            // cur_audio_lenth tracks how long the current rain clip has played. Once it reaches
            // clip.length, both the count and the clip restart.
            if (cur_audio_lenth >= clip.length)
            {
                cur_audio_lenth = 0;
                audioSource_rain.PlayOneShot(clip);
            }
        }
    }
    /// <summary>
    /// 显示或隐藏关卡(通过完成条件) 
    /// </summary>
    public void Show_Hide_Level(string level_name)
    {
        // Each case tests its level's extra condition. Success calls Show_Level, and failure sets
        // show_hide_txt on the panel manager. Names not listed do nothing. Show_Level is passed
        // the field Room_name, which equals level_name when Game_Over is the caller.
        bool is_pass = true;
        switch (level_name)
        {
            // 武都: every card must cost at most 6, and the total cost must then exceed 500. A total
            // of 500 or less with cheap cards triggers neither outcome.
            case "武都":
                foreach (Card_Base card in SigleManger_Mono<Card_Manager>.Instance.Card_list)
                {
                    if (card.Cost > 6)
                    {
                        is_pass = false;
                    }
                }
                if (is_pass)
                {
                    if (SigleManger_Mono<GameData_manager>.Instance.get_all_cost() > 500)
                    {
                        ArchiveDataManager.Instance.Show_Level(Room_name);
                    }
                }
                else
                {
                    SigleManger_Mono<Panel_manager>.Instance.show_hide_txt = true;
                }

                break;
            // 上邽: every card must be at least Legendary in ItemRarity order, so one lower card
            // fails the check.
            case "上邽":
                foreach (Card_Base card in SigleManger_Mono<Card_Manager>.Instance.Card_list)
                {
                    if (card.Rarity < ItemRarity.Legendary)
                    {
                        is_pass = false;
                    }
                }
                if (is_pass)
                {
                    ArchiveDataManager.Instance.Show_Level(Room_name);
                }
                else
                {
                    SigleManger_Mono<Panel_manager>.Instance.show_hide_txt = true;
                }
                break;
            // 街亭: the win must come within 180 s of Game_time; exactly 180 still passes.
            case "街亭":

                if (Game_time > 180)
                {
                    SigleManger_Mono<Panel_manager>.Instance.show_hide_txt = true;
                }
                else
                {
                    ArchiveDataManager.Instance.Show_Level(Room_name);
                }

                break;
            // 五丈原: the same rule as above, with a limit of 330 s.
            case "五丈原":

                if (Game_time > 330)
                {
                    SigleManger_Mono<Panel_manager>.Instance.show_hide_txt = true;
                }
                else
                {
                    ArchiveDataManager.Instance.Show_Level(Room_name);
                }
                break;
            // 陈仓 has two tiers. At 800 or more, set_ctoj is called; at 1000 or more, set_ctow is
            // called too, so Show_Level runs twice. Below 800 only the flag is set.
            case "陈仓":

                if (SigleManger_Mono<GameData_manager>.Instance.get_all_cost() >= 800)
                {
                    ArchiveDataManager.Instance.set_ctoj();
                    ArchiveDataManager.Instance.Show_Level(Room_name);
                }
                else
                {
                    SigleManger_Mono<Panel_manager>.Instance.show_hide_txt = true;
                }
                if (SigleManger_Mono<GameData_manager>.Instance.get_all_cost() >= 1000)
                {
                    ArchiveDataManager.Instance.set_ctow();
                    ArchiveDataManager.Instance.Show_Level(Room_name);
                }
                break;
        }
    }
    /// <summary>
    /// 封锁其他关卡
    /// </summary>
    /// <param name="level_name"></param>
    public void lock_other_level(string level_name)
    {
        // The three routes exclude each other: winning one locks the other two. Any other name
        // locks nothing.
        switch (level_name)
        {
            case "武都":
                ArchiveDataManager.Instance.lock_Level("褒斜道");
                ArchiveDataManager.Instance.lock_Level("陈仓故道");
                break;
            case "褒斜道":
                ArchiveDataManager.Instance.lock_Level("武都");
                ArchiveDataManager.Instance.lock_Level("陈仓故道");
                break;
            case "陈仓故道":
                ArchiveDataManager.Instance.lock_Level("褒斜道");
                ArchiveDataManager.Instance.lock_Level("武都");
                break;
        }
    }
}
