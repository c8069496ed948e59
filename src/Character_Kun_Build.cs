/*
 * Spawns a 坤坤 0.7 units to its right every Spwan_time seconds, in addition to the base duration
 * damage. Before the base setup it calls Solider_data.Inite_Character for that name with 0.
 */
using UnityEngine;

public class Character_Kun_Build : Character_Build_Base
{
    public float Spwan_time;
    private float Last_Spawn_time;
    public override void Inite_character(int team, Team_Build _enemy_buid, Build_item_data data)
    {
        Last_Spawn_time = Time.time;
        SigleManger_Mono<Card_Manager>.Instance.Solider_data.Inite_Character(Character_Name.坤坤, 0);
        base.Inite_character(team, _enemy_buid, data);
    }

    public override void Update()
    {
        base.Update();
        if (Time.time > Last_Spawn_time + Spwan_time)
        {
            Last_Spawn_time = Time.time;
            SigleManger_Mono<Spwan_Manager>.Instance.Spawn_Character((Vector2)transform.position + Vector2.right*0.7f, Character_Name.坤坤, 1, null);
        }
    }
}
