/*
 * Soldier card that spawns its Character_Name at the drop position when played, optionally
 * carrying a Data_Add set through Intensify_solider.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class Card_Solider : Card_Base
{
    public Character_Name Solider_name;
    public Data_Add add_data;
    /// <summary>
    /// 强化卡牌
    /// </summary>
    public void Intensify_solider(Data_Add balue)
    {
       
        add_data = balue;
      
    }
    public override void Inite_Card_Character(Charater_Item_Data data, int lv, ItemRarity rarity,int image_ID)
    {
        base.Inite_Card_Character(data, lv, rarity,image_ID);
        Solider_name = data.name;
    }
    public override void Card_Action(Vector2 Place_pos)
    {
        base.Card_Action(Place_pos);

       
        // Spawns one unit; add_data counts only when it is non-null and its data_Name is
        // non-empty, otherwise null is passed.
        SigleManger_Mono<Spwan_Manager>.Instance.Spawn_Character(Place_pos, Solider_name,1,add_data == null || add_data.data_Name == ""? null : add_data);
    }
}
