/*
 * Commander skill slot: shows the icon, sets up its Card_Skill at level 0, and Remove_Skill just
 * deactivates the object.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class Commander_Skill_cmd : MonoBehaviour
{
    public Image Skill_Icon;
    public Card_Skill skill;

    public void inite_Skill(Skill_Item_Data data,Sprite icon,ItemRarity rarity)
    {
        Skill_Icon.sprite = icon;
        skill.Inite_Card_Skill(data, 0, rarity);
    }

    public void Remove_Skill()
    {
        this.gameObject.SetActive(false);
    }
}
