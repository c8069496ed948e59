/*
 * Builds and tracks the player's hand of card objects as a singleton. Inite_self turns ConfirmCard
 * entries into soldier, skill or building cards. For each card it parses the name into its enum,
 * prepares the data asset for a clamped level, clones a prefab from Resources under UI/Card/ and
 * parents it to Card_Slot. It then hands the commander's card data to Commander_Panel and sets
 * Inite. Add_Card builds one card the same way from loose values. Remove_Card destroys the first
 * card of a type whose enum name matches, keeping Card_list in step with the scene.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
public class Card_Manager : SigleManger_Mono<Card_Manager>
{
    /// <summary>
    /// Set true only at the end of Inite_self, after every card and the commander card have been
    /// built.
    /// </summary>
    public bool Inite;
    /// <summary>
    /// Parent for every created card; all three creation paths in both Inite_self and Add_Card
    /// attach to its transform.
    /// </summary>
    public GameObject Card_Slot;
    /// <summary>
    /// Cards currently in the hand: Inite_self replaces it with a fresh list, Add_Card appends, and
    /// Remove_Card takes out the first match.
    /// </summary>
    public List<Card_Base> Card_list;
    public List<ConfirmCard> test_list;
    public Character_Data Solider_data;
    public Skill_Data Skill_data;
    public Build_Data Build_Data;
    public bool IS_Darg;

    private void Start()
    {
    }

    public void Inite_self(List<ConfirmCard> card_info_list,Commander_name cmd_name)
    {
        Card_list = new List<Card_Base>();
       
        string loadpath = "UI/Card/";
        string cardname = "";
        foreach (var item in card_info_list)
        {            
            // Entries with any other ItemType fall to default and produce no card.
            switch (item.CardType)
            {
                case ItemType.Soldier:
                    // Enum.Parse throws ArgumentException when Name matches no Character_Name
                    // member, which ends the loop and skips the commander setup and Inite.
                    Character_Name name = (Character_Name)System.Enum.Parse(typeof(Character_Name), item.Name);
                    // Level is 1-based while the data index runs 0..2: Level 1 gives 0 and Level 3
                    // gives 2, while Level 0 or 7 clamp to 0 and 2. This call comes before Find
                    // reads charater_Data_list.
                    Solider_data.Inite_Character(name,Mathf.Clamp( item.Level-1,0,2));
                    cardname = "Card_Soilder";
                    // Every iteration loads and clones the prefab at UI/Card/Card_Soilder.
                    Card_Solider card = Instantiate(Resources.Load<Card_Solider>(loadpath + cardname));
                    card.Inite_Card_Character(Solider_data.charater_Data_list.Find(i=>i.name == name),item.Level,item.Rarity,item.ImageID);
                    
                    // Assigning transform.parent keeps the world transform, which alters
                    // localScale under a scaled parent; the next line sets it back to one.
                    card.transform.parent = Card_Slot.transform;
                    card.transform.localScale = Vector3.one;
                    Card_list.Add(card);
                    break;
                case ItemType.Spell:
                    Skill_name skill_name = (Skill_name)System.Enum.Parse(typeof(Skill_name), item.Name);
                    Skill_data.Inte_skill(skill_name,Mathf.Clamp( item.Level - 1, 0, 2));
                    cardname = "Card_Skill";
                    Card_Skill skill_card = Instantiate(Resources.Load<Card_Skill>(loadpath + cardname));
                    skill_card.Inite_Card_Skill(Skill_data.skill_Item_Datas.Find(i => i.Skill_name == skill_name), item.Level, item.Rarity, item.ImageID);
                    
                    skill_card.transform.parent = Card_Slot.transform;
                    skill_card.transform.localScale = Vector3.one;
                    Card_list.Add(skill_card);
                    break;
                case ItemType.Building:
                    Build_name build_name = (Build_name)System.Enum.Parse(typeof(Build_name), item.Name);
                    Build_Data.Inite_Build(build_name, Mathf.Clamp(item.Level - 1, 0, 2));
                    cardname = "Card_Build";
                    Card_Build build_card = Instantiate(Resources.Load<Card_Build>(loadpath + cardname));                
                    build_card.Inite_Card_Build(Build_Data.build_data_list.Find(i => i.build_name == build_name), item.Level, item.Rarity, item.ImageID);               
                    
                    build_card.transform.parent = Card_Slot.transform;
                    build_card.transform.localScale = Vector3.one;
                    Card_list.Add(build_card);

                    break;
                default:
                    break;
           
            }
        }  
        // Commander cards come from a separate Resources asset; the entry whose Name equals
        // cmd_name is passed with the name to the Commander_Panel singleton.
        var commander_cardlist = Resources.Load<Commander_Data>("Data/Commander_Data").cmd_Card_Data_List;
        SigleManger_Mono<Commander_Panel>.Instance.inite_Commander_Card(cmd_name, commander_cardlist.Find(i => i.Name == cmd_name));
      
        Inite = true;
    }

    /// <summary>
    /// Creates one card without a ConfirmCard: rarity is always Elite and the image ID -1, and lv
    /// is clamped as in Inite_self. Unknown types create nothing.
    /// </summary>
    public void Add_Card(Card_Type type,string Card_name,float Cost,float Cd,int lv)
    {
        string loadpath = "UI/Card/";
        string cardname = "";      
        switch (type)
        {
            case Card_Type.Solider:
                cardname = "Card_Soilder";
                Character_Name name = (Character_Name)System.Enum.Parse(typeof(Character_Name), Card_name);
                Card_Solider card = Instantiate(Resources.Load<Card_Solider>(loadpath + cardname));
                // As in Inite_self, the data is first set up for lv.
                Solider_data.Inite_Character(name,Mathf.Clamp(lv-1,0,2));
                card.Inite_Card_Character(Solider_data.charater_Data_list.Find(i=> i.name == name),lv,ItemRarity.Elite,-1);
                card.transform.parent = Card_Slot.transform;
                card.transform.localScale = Vector3.one;
                Card_list.Add(card);
                return;
            case Card_Type.Skill:
                cardname = "Card_Skill";
                Skill_name skill_name = (Skill_name)System.Enum.Parse(typeof(Skill_name), Card_name);
                Skill_data.Inte_skill(skill_name,Mathf.Clamp(lv-1,0,2));
                Card_Skill skill_card = Instantiate(Resources.Load<Card_Skill>(loadpath + cardname));
                skill_card.Inite_Card_Skill(Skill_data.skill_Item_Datas.Find(i=>i.Skill_name == skill_name),lv,ItemRarity.Elite,-1);
                skill_card.transform.parent = Card_Slot.transform;
                skill_card.transform.localScale = Vector3.one;
                Card_list.Add(skill_card);
                return;
            case Card_Type.Build:
                cardname = "Card_Build";
                Build_name build_name = (Build_name)System.Enum.Parse(typeof(Build_name), Card_name);
                Build_Data.Inite_Build(build_name,Mathf.Clamp(lv-1,0,2));
                Card_Build build_card = Instantiate(Resources.Load<Card_Build>(loadpath + cardname));
                build_card.Inite_Card_Build(Build_Data.build_data_list.Find(i => i.build_name == build_name), lv, ItemRarity.Elite, -1);
                build_card.transform.parent = Card_Slot.transform;
                build_card.transform.localScale = Vector3.one;
                Card_list.Add(build_card);
                return;
            default:
                break;

        }


    }

    /// <summary>
    /// Destroys at most one card, the first of the given type whose enum name equals Card_name
    /// parsed to that type's enum; nothing happens when none matches.
    /// </summary>
    public void Remove_Card(Card_Type type ,string Card_name)
    {
        // An empty hand returns before any parsing, so Card_name is not checked then.
        if(Card_list.Count <1)
        {
            return;
        }
        switch (type)
        {
            case Card_Type.Build:
               // FindAll returns a separate list, so removing from Card_list inside this loop does
               // not disturb the iteration, and the return right after ends it.
               foreach (Card_Base item in Card_list.FindAll(i => i.Type == type))
               {
                    // The name is parsed per candidate, so an unparsable Card_name throws only
                    // when at least one card of this type exists.
                    if((item as Card_Build).BuildName == (Build_name)System.Enum.Parse(typeof(Build_name), Card_name))
                     {
                        Card_list.Remove(item);
                        Destroy(item.gameObject);
                        return;
                     }
               }
                break;
            case Card_Type.Skill:
                foreach (Card_Base item in Card_list.FindAll(i => i.Type == type))
                {
                    if ((item as Card_Skill).skill_name == (Skill_name)System.Enum.Parse(typeof(Skill_name), Card_name))
                    {
                        Card_list.Remove(item);
                        Destroy(item.gameObject);
                        return;
                    }
                }
                break;
            case Card_Type.Solider:                
                   foreach (Card_Base item in Card_list.FindAll(i => i.Type == type))
                   {
                    if ((item as Card_Solider).Solider_name == (Character_Name)System.Enum.Parse(typeof(Character_Name), Card_name))
                      {
                         Card_list.Remove(item);
                         Destroy(item.gameObject);
                         return;
                      }
                   }
                break;
           
        }


    }

}
