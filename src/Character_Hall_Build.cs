/*
 * A hall that spawns a 大学生 just below itself every Spwan_time seconds, in addition to the base
 * duration damage. Before the base setup it calls Solider_data.Inite_Character for that name with
 * 0. It plays its init sound once setup is done.
 */
using UnityEngine;

public class Character_Hall_Build: Character_Build_Base
{
    public float Spwan_time;
    private float Last_Spawn_time;
    public override void Inite_character(int team, Team_Build _enemy_buid, Build_item_data data)
    {
        // Starting the timer at setup delays the first spawn by a full Spwan_time.
        Last_Spawn_time = Time.time;
        SigleManger_Mono<Card_Manager>.Instance.Solider_data.Inite_Character(Character_Name.大学生, 0);
        base.Inite_character(team, _enemy_buid, data);

        entity_audio.Play_Auido("init");
    }

    public override void Update()
    {
        base.Update();
        if (Time.time > Last_Spawn_time + Spwan_time)
        {
            Last_Spawn_time = Time.time;

            SigleManger_Mono<Spwan_Manager>.Instance.Spawn_Character((Vector2)transform.position + Vector2.up * -0.4f, Character_Name.大学生, 1, 1, null);
        }
    }
}
