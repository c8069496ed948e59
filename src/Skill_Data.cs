/*
 * Asset that holds every skill's per-level values; Inte_skill sets skill_value of each entry with
 * the given name to Skill_Values[lv].
 */
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu(fileName = "Skill_Data", menuName = "Date/Skill_Data")]
public class Skill_Data : ScriptableObject
{
    public List<Skill_Item_Data> skill_Item_Datas;

    public void Inte_skill(Skill_name name, int lv){

        foreach (var item in skill_Item_Datas)
        {

            if(item.Skill_name == name){

                // lv indexes the list from 0; an lv outside it throws ArgumentOutOfRangeException.
                item.skill_value = item.Skill_Values[lv];
            }
        }
    }

}

[System.Serializable]

public class Skill_Item_Data{
    public Skill_name Skill_name;
    public int lv;
    public float Cost;
    public float CD;
    public float skill_value;
    public List<float> Skill_Values;

    public Skill_Item_Data(){
        Skill_Values = new List<float>();
    }

    public Skill_Item_Data(Skill_Item_Data data){

        Skill_name = data.Skill_name ;
        lv =  data.lv ;
        Cost = data.Cost ;
        CD = data.CD ;
        skill_value = data.skill_value ;
        // The copy shares the source's Skill_Values list, so a change to that list shows in both.
        Skill_Values = data.Skill_Values ;


    }
}
