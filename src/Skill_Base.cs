/*
 * Card-skill base: Inite_skill copies value and level from its data and adds any skill sound to
 * the sibling Entity_Audio, and Release_SKill is an empty hook for subclasses.
 */
using UnityEngine;

public class Skill_Base : MonoBehaviour
{
    public Skill_name skill_name;
    public float skill_Value;
    public int skill_lv;
    public Audio_Item skill_audio;
    public virtual void Inite_skill(Skill_Item_Data data)
    {
        skill_Value = data.skill_value;
        skill_lv = data.lv;
        if (skill_audio != null)
        {
            GetComponent<Entity_Audio>().Audioitems.Add(skill_audio);
        }
    }
    public virtual void Release_SKill(Vector2 place_pos, Card_Base owner)
    {

    }

    
}
