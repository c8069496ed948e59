/*
 * Card_Base holds one card's stats and keeps its Player_Card display in step with them. One of
 * four Inite_Card_* methods sets it up from character, skill, building or commander data. Each
 * calls inite to reset the modifier dictionaries and copy the base cost, level, rarity and CD,
 * then sets Type and passes the values, a name and an optional sprite to card. The add/remove
 * pairs apply named CD and cost reductions and undo them. Placing the card calls Card_Action,
 * which subclasses override to run the card's effect.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

public class Card_Base : MonoBehaviour
{
    public float CD;
    public float Cost;

    public int Card_Lv;

    public Card_Type Type;

    public ItemRarity Rarity;

    public Player_Card card;

    public Dictionary<string,float> Change_value_cd;
    public Dictionary<string, float> Change_value_Cost;

    /// <summary>
    /// Prefix for card images. The image ID is appended and the result loaded through
    /// Resources.Load, so image_ID 12 loads Card_sprite_path + "12".
    /// </summary>
    private string Card_sprite_path = "Sprites/Landelia/Image_Lottery/";
    /// <summary>
    /// Character cards use rule 半场 and take their CD from data.Spwan_CD rather than a CD field.
    /// </summary>
    public virtual void Inite_Card_Character(Charater_Item_Data data, int lv, ItemRarity rarity,int image_ID=-1)
    {

        inite(data.Cost, lv, rarity, data.Spwan_CD);
        Type = Card_Type.Solider;
        // A negative image_ID, the default -1, passes a null sprite. Any other ID loads a sprite,
        // and Resources.Load returns null when no asset is at that path.
        if (image_ID<0)
        {
            
            card.Inite_player_card(Cost, Card_rule.半场, CD, Type,data.name.ToString(),null);
        }
        else
        {
            string path = Card_sprite_path+image_ID.ToString() ;
            var sprite=Resources.Load<Sprite>(path);

            card.Inite_player_card(Cost, Card_rule.半场, CD, Type, data.name.ToString(), sprite);
        }
    }

    /// <summary>
    /// Skill cards use rule 全场 and the skill's own CD.
    /// </summary>
    public virtual void Inite_Card_Skill(Skill_Item_Data data, int lv, ItemRarity rarity, int image_ID = -1)
    {
        inite(data.Cost, lv, rarity, data.CD);
        Type = Card_Type.Skill;
        if (image_ID < 0)
        {
            
            card.Inite_player_card(Cost, Card_rule.全场, CD, Type,data.Skill_name.ToString(),null);
        }
        else
        {
            string path = Card_sprite_path+image_ID.ToString();
            var sprite = Resources.Load<Sprite>(path);

            card.Inite_player_card(Cost, Card_rule.全场, CD, Type,data.Skill_name.ToString(),sprite);
        }
    }

    public virtual void Inite_Card_Build(Build_item_data data, int lv, ItemRarity rarity, int image_ID = -1)
    {
        inite(data.Cost, lv, rarity, data.CD);
        Type = Card_Type.Build;
        if (image_ID < 0)
        {

            card.Inite_player_card(Cost, Card_rule.半场, CD, Type, data.build_name.ToString(), null);
        }
        else
        {
            string path = Card_sprite_path + image_ID.ToString();
            var sprite = Resources.Load<Sprite>(path);

            card.Inite_player_card(Cost, Card_rule.半场, CD, Type, data.build_name.ToString(), sprite);
        }
    }

    /// <summary>
    /// Commander cards always get level 0, Legendary rarity and no sprite.
    /// </summary>
    public virtual void Inite_Card_Cmd(Cmd_Card_Data Card_data)
    {
        inite(Card_data.Cost, 0, ItemRarity.Legendary, Card_data.CD);
        Type = Card_Type.Commander;
        card.Inite_player_card(Cost, Card_rule.半场, CD, Type, Card_data.Name.ToString(), null);
    }
    /// <summary>
    /// This must run before any add_/remove_ call, because it creates the dictionaries those calls
    /// use. It overwrites Cost and CD with base values and starts both dictionaries empty, so
    /// earlier reductions are discarded rather than undone.
    /// </summary>
    public void inite(float cost, int lv, ItemRarity rarity,float cd)
    {
        Change_value_cd = new Dictionary<string,float>();
        Change_value_Cost = new Dictionary<string, float>();
        Rarity = rarity;
        Cost = cost;
        Card_Lv = lv;
 
        CD = cd;
    }


    /// <summary>
    /// Forwards to Card_Action, which does nothing in this base class.
    /// </summary>
    public virtual void Place_Card(Vector2 Place_pos)
    {
        Card_Action(Place_pos);
    }

    public virtual void Card_Action(Vector2 Place_pos)
    {

    }

    /// <summary>
    /// Only the first reduction under a given name counts. The amount stored under that name is the
    /// amount actually removed.
    /// </summary>
    public void add_Chagne_value_CD(string value_name,float Value)
    {
        if (Change_value_cd.ContainsKey(value_name))
        {
            return;
        }
        // CD never goes below 1; the amount actually removed is stored, so removing it restores
        // the CD it had, e.g. CD 3 minus 5 is clamped to 1, and adding 2 back gives 3.
        if (CD-Value>= 1)
        {
            Change_value_cd.Add(value_name, Value);
            CD -= Value;
        }
        else
        {
            Change_value_cd.Add(value_name, CD - 1);
            CD = 1;
        }
        // Pushes the new CD to the display so it matches.
        card.Card_CD = CD;
    }
    public void add_Chagne_value_Cost(string value_name, float Value)
    {
        // Each source may reduce the cost only once, and a duplicate name is ignored.
        if (Change_value_Cost.ContainsKey(value_name))
        {
            return;
        }
        if (Cost - Value >= 1)
        {
            Cost -= Value;
            Change_value_Cost.Add(value_name, Value);

        }
        else
        {
            // When clamped, a cost of 0 stays 0 and anything else becomes 1, and the amount
            // actually removed is stored.
            Change_value_Cost.Add(value_name, Cost == 0 ? 0 : Cost - 1);
            Cost = Cost == 0 ? 0 : 1;

        }

        // The display shows the cost truncated to an int, so a cost of 2.7 appears as 2.
        card.Update_Cost_number((int)Cost);


    }

    /// <summary>
    /// An unknown name does nothing. Each entry holds its own applied amount, so removing
    /// reductions in any order adds back exactly what was taken, as long as inite has not run in
    /// between.
    /// </summary>
    public void remove_Chagne_value_CD(string value_name)
    {
        if (Change_value_cd.TryGetValue(value_name,out var value))
        {
            Change_value_cd.Remove(value_name);
            CD += value;
            card.Card_CD = CD;
        }
    }

    /// <summary>
    /// Same rule as for CD: only a known name restores its stored amount, and the display is
    /// refreshed with the truncated cost.
    /// </summary>
    public void remove_Chagne_value_Cost(string value_name)
    {
        if (Change_value_Cost.TryGetValue(value_name, out var value))
        {
            Change_value_Cost.Remove(value_name);
            Cost += value;
            
            card.Update_Cost_number((int)Cost);
        }


    }
}
