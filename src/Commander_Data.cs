/*
 * Holds commander card definitions in a ScriptableObject asset. Copy constructors duplicate a card
 * and its stats so runtime edits stay off the shared asset.
 */
using System.Collections.Generic;
using UnityEngine;
[CreateAssetMenu(menuName = "Date/Commander_Data", fileName = "Commander_Data")]
public class Commander_Data : ScriptableObject
{
    public List<Cmd_Card_Data> cmd_Card_Data_List;

}


[System.Serializable]
public class Cmd_Card_Data
{
    public Commander_name Name;
    public float Cost;
    public float CD;
    public cmd_Data Cmd_data;
    public Skill_name skill_name;

    public Cmd_Card_Data()
    {

    }
    public Cmd_Card_Data(Cmd_Card_Data data)
    {
        Name=data.Name;
        Cost=data.Cost;
        CD=data.CD;
        // The nested stats get their own cmd_Data, so the copy shares no stat object with the
        // source.
        Cmd_data= new cmd_Data(data.Cmd_data);
        skill_name = data.skill_name;
    }
}

[System.Serializable]
public class cmd_Data
{
    public float damage;
    public float attack_cd;
    public float attack_rage;
    public float speed;
    public float health;
    public cmd_Data() 
    {

    }
    public cmd_Data(cmd_Data data)
    {
        damage = data.damage;
        attack_cd = data.attack_cd;
        attack_rage = data.attack_rage;
        speed = data.speed;
        health = data.health;
    }
}
