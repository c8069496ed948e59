/*
 * When placed, a commander card locks itself, shows the commander skill cards and spawns its
 * commander for team 1 at the drop point. It passes along the Cmd_Card_Data it built at setup and
 * a reference to itself.
 */
using UnityEngine;

public class Card_Commander : Card_Base
{


    public Commander_name commander_name;

    private Cmd_Card_Data cmd_Card_Data;

    public override void Inite_Card_Cmd(Cmd_Card_Data Card_data)
    {
        base.Inite_Card_Cmd(Card_data);
        cmd_Card_Data = new Cmd_Card_Data(Card_data);
         
        commander_name = Card_data.Name;
    }
    public override void Card_Action(Vector2 Place_pos)
    {
      
        base.Card_Action(Place_pos);
        card.Lock_Card();
        SigleManger_Mono<Commander_Panel>.Instance.Show_Skill_Card();
        SigleManger_Mono<Spwan_Manager>.Instance.Spawn_Commander(Place_pos, commander_name, 1,cmd_Card_Data, this);
    }
}
