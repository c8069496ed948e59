/*
 * A tower that runs the base setup and then picks its sprite by team: Team_1_sprite for team 1,
 * Team_2_sprite for any other team.
 */
using UnityEngine;

public class Characher_Defand_Build : Enemy_Build_Base
{
    public Sprite Team_1_sprite;
    public Sprite Team_2_sprite;
    public override void Inite_Main_Build(int team, Team_Build _enemy_buid, Build_Value data)
    {
        base.Inite_Main_Build(team, _enemy_buid, data);
            Model_sprite.sprite= Team == 1 ? Team_1_sprite : Team_2_sprite;
    }
}
