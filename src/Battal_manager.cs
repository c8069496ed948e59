/*
 * Builds the battlefield from a room's settings. Inite_Battel stores the enemy building type,
 * level and spawn interval in fields. Spaw_Main_build then instantiates a player main building and
 * an enemy main building, places them at the two points in Main_build_poing, and tags them team 1
 * and team 2. It links each building as the other's Enemy_team and then initializes both.
 */
using System.Collections.Generic;
using UnityEngine;

public class Battal_manager : SigleManger_Mono<Battal_manager>
{
    #region 属性

    public Transform[] Main_build_poing;
    public List<Team_Build> team_Builds;


    public Team_Build enemybuild;


    public int Cur_number;

    public int Enemy_Build_Type;
    public int Enemy_Build_lv;
    public float enemy_Spawn_time;

    public List<SpriteRenderer> background;
    public List<SpriteRenderer> fowground;
    #endregion
    public override void Awake()
    {
        base.Awake();
    }
    void Start()
    {

    }

    /// <summary>
    /// The room values are copied into fields first because Spaw_Main_build reads Enemy_Build_Type,
    /// Enemy_Build_lv and enemy_Spawn_time. Afterwards the Build_Data asset gets Inite_Build calls
    /// at level 0: one for 主城 and two for 防御塔.
    /// </summary>
    public void Inite_Battel(Room_Info room_ifnfo)
    {
        Enemy_Build_Type = room_ifnfo.Build_type;
        Enemy_Build_lv = room_ifnfo.Build_Lv;
        enemy_Spawn_time = room_ifnfo.Spawn_Solider_Speed;

        Spaw_Main_build();
        var build_Data = Resources.Load<Build_Data>("Data/Build_Data");

        build_Data.Inite_Build(Build_name.主城, 0);
        build_Data.Inite_Build(Build_name.防御塔, 0);
        build_Data.Inite_Build(Build_name.防御塔, 0);
    }
    /// <summary>
    /// 生成两方的建筑
    /// </summary>
    public void Spaw_Main_build()
    {
        if (Object.Instantiate(Resources.Load<GameObject>("Build/Team_build")).TryGetComponent<Team_Build>(out var player_build))
        {
            player_build.transform.position = Main_build_poing[0].position;
            player_build.Team = 1;
            team_Builds.Add(player_build);


        }

        // The enemy prefab is chosen by type. For example, Enemy_Build_Type 3 loads
        // "Build/Enemy_Build_Type/Team_build_enemy_3". Main_build_poing must hold at least two
        // points.
        if (Object.Instantiate(Resources.Load<GameObject>($"Build/Enemy_Build_Type/" + $"Team_build_enemy_{Enemy_Build_Type}")).TryGetComponent<Team_Build_Enemy>(out var enemy_build))
        {
            enemy_build.transform.position = Main_build_poing[1].position;
            enemy_build.Team = 2;
            team_Builds.Add(enemy_build);
            enemy_build.Set_Spwan_solider_time(enemy_Spawn_time);
        }
        // If either prefab lacks its component, player_build or enemy_build is null and the links below throw.
        enemybuild = enemy_build;



        player_build.Enemy_team = enemy_build;
        enemy_build.Enemy_team = player_build;

        // The player building always starts at level 0, while the enemy building uses the room's
        // level.
        player_build.Inite_Build(0);
        enemy_build.Inite_Build(Enemy_Build_lv);





    }

    void Update()
    {

    }
}
