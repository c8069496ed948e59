/*
 * Skill card that remembers its Skill_name and, when played, releases the matching skill from
 * Skill_Manager at the drop position, passing itself along.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class Card_Skill : Card_Base
{
    public Skill_name skill_name;
    
    public override void Inite_Card_Skill(Skill_Item_Data data, int lv, ItemRarity rarity,int image_ID = -1) 
    {
        skill_name = data.Skill_name;
        base.Inite_Card_Skill(data, lv, rarity,image_ID);

        if (skill_name == Skill_name.核弹)
        {
            // StartCoroutine fails on an inactive GameObject, so the Skill_cd coroutine for
            // Skill_name.核弹 starts only when the card is active.
            if (!this.gameObject.activeSelf)

            { return; }
            StartCoroutine(card.Skill_cd());
        }
    }

  
    public override void Card_Action(Vector2 Place_pos)
    {
        base.Card_Action(Place_pos);
        SigleManger_Mono<Skill_Manager>.Instance.Get_Skill(skill_name).Release_SKill(Place_pos, this);
    }
}
