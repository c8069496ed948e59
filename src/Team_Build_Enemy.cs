/*
 * A team that also spawns soldiers on a timer. Inite_Build turns each entry's Spwan_rate into a
 * cumulative range. Every Spwan_Solider_time seconds, Update rolls a number and spawns the soldier
 * whose range holds the roll. Spawning waits while newgame is set, until the old_game event clears
 * it. It stops for good once the Puase_Game event sets Stop_Solider.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class Team_Build_Enemy : Team_Build
{
    public int Enemy_Lv;
    public Vector3 Spawn_pos_offset;
    public Character_Name cur_solider;

    public List<Solider_Spwan_rate> solider_Spwan_Rates;

    /// <summary>
    /// The interval between spawns, in seconds. Set_Spwan_solider_time scales it.
    /// </summary>
    private float Spwan_Solider_time = 5;
    public float lastr_spwan_time;

    public bool newgame;

    public bool Stop_Solider;

    
    public override void Inite_Build(int lv)
    {
        // The ranges are built after the base buildings are set up. Rates of 30, 50 and 20 give
        // (0,30], (30,80] and (80,100].
        base.Inite_Build(lv);
        float before=0;
        foreach (var sp in solider_Spwan_Rates)
        {
            sp.Spwan_rage.x = before;
            sp.Spwan_rage.y = before+sp.Spwan_rate;
            before += sp.Spwan_rate;
        }
    }

    /// <summary>
    /// The interval is divided by rate, so a rate of 2 turns 5 seconds into 2.5. Repeated calls
    /// compound, and a rate of 0 makes the interval infinite, so no more soldiers spawn.
    /// </summary>
    public void Set_Spwan_solider_time(float rate)
    {
        Spwan_Solider_time /= rate;
    }


    private void OnDestroy()
    {
        SigleManger<EventManager>.instatnce.RemoveEvent("Puase_Game", Puase_Game);
        SigleManger<EventManager>.instatnce.RemoveEvent("old_game", old_game);
    }
    private void Awake()
    {
        SigleManger<EventManager>.instatnce.RemoveEvent("Puase_Game", Puase_Game);

        SigleManger<EventManager>.instatnce.AddEvent("Puase_Game", Puase_Game);



    }
    public override void Start()
    {
        base.Start();
        newgame = SigleManger_Mono<Mana_manager>.Instance.Is_newGame;
        Stop_Solider = false;

        SigleManger<EventManager>.instatnce.RemoveEvent("old_game", old_game);
        SigleManger<EventManager>.instatnce.AddEvent("old_game", old_game);
        lastr_spwan_time = Time.time;
        // The spawn point moves one unit right for team 1 and one unit left otherwise. The shift
        // is added to the Inspector offset.
        if (Team == 1)
        {
            Spawn_pos_offset += Vector3.right;
        }
        else
        {
            Spawn_pos_offset += Vector3.left;
        }
    }

    private void Update()
    {
        if (newgame)
        {
            return;
        }
            // The timer keeps resetting even when Creat_Solider returns early.
            if (Time.time > lastr_spwan_time + Spwan_Solider_time)
        {
            Creat_Solider();

            lastr_spwan_time = Time.time;
        }
    }

    

    public override void Check_Creat_pos()
    {
        base.Check_Creat_pos();
    }



    public override void Creat_Solider()
    {
        base.Creat_Solider();
        // Once Puase_Game has fired, every later spawn is skipped.
        if(Stop_Solider)
        {
            return;
        }
        cur_solider = Random_Solider();

        SigleManger_Mono<Spwan_Manager>.Instance.Spwan_Enemy(transform.position+ Spawn_pos_offset, cur_solider, Team);
    }

    public Character_Name Random_Solider()
    {
        // With int arguments, Range returns 1 to 100, so each range (x, y] gets y - x rolls.
        float rand = UnityEngine.Random.Range(1, 101);

        foreach (var item in solider_Spwan_Rates)
        {
            if (rand>item.Spwan_rage.x &&rand<=item.Spwan_rage.y)
            {
                return item.solider_name;
            }
        }

        // Reached when no range holds the roll. This happens whenever the rates add up to less
        // than 100.
        return Character_Name.步兵;
    }

    public void old_game()
    {
        newgame = false;
    }

    public void Puase_Game()
    {
        Stop_Solider = true;
    }
}


/// <summary>
/// One entry in the spawn table. Inite_Build overwrites Spwan_rage, so any range set in the
/// Inspector is replaced.
/// </summary>
[System.Serializable]
public class Solider_Spwan_rate
{
    public Character_Name solider_name;
    public float Spwan_rate;

    public Vector2 Spwan_rage;
}
