using UnityEngine;

public class Card_Build : Card_Base
{
    public Build_name BuildName;

    public override void Inite_Card_Build(Build_item_data data, int lv, ItemRarity rarity, int image_ID)
    {
        base.Inite_Card_Build(data, lv, rarity, image_ID);
        BuildName = data.build_name;
    }

    public override void Card_Action(Vector2 Place_pos)
    {
        
        base.Card_Action(Place_pos);

        // Built structures always go to team 1, the player; a granary or farm plot starts its food rate.
        (SigleManger_Mono<Spwan_Manager>.Instance.Spwan_Build(Place_pos, BuildName, 1) as Character_Stack_Build)?.Inite_Stack();
    }

}
