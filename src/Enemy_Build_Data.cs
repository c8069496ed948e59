/*
 * Level data for the teams' fixed buildings, stored as a ScriptableObject asset. enemy_Build_Datas
 * is indexed by level, and each entry lists Build_Value records that Team_Build looks up by
 * building name. Build_Value's copy constructor lets each building work on its own instance.
 * Lv_Contain holds lists of per-level values for damage, range, cooldown and health.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu(fileName = "Enemy_Build_Data", menuName = "Date/Enemy_Build_Data")]
public class Enemy_Build_Data : ScriptableObject
{

    public List<enemy_build_data> enemy_Build_Datas;

    public Lv_Contain lv_Contain;
}


public class enemy_build_data1 : MonoBehaviour
{
 
   
}
[System.Serializable]
public class enemy_build_data 
{
    public int LV;
    public List<Build_Value> build_Values;

    /// <summary>
    /// The list starts empty, so a new entry never has a null list.
    /// </summary>
    public enemy_build_data()
    {
        build_Values = new List<Build_Value>();
    }
}
[System.Serializable]
public class Build_Value
{
    public Build_name build_Name;
    public float Damage;
    public float attack_rage;
    public float attack_CD;

    public float health;

    public Build_Value()
    {

    }

    /// <summary>
    /// Copies every field, so changes to the copy leave the source unchanged.
    /// </summary>
    public Build_Value(Build_Value data)
    {
        build_Name = data.build_Name;
        Damage = data.Damage;
        attack_rage = data.attack_rage;
        attack_CD = data.attack_CD;
        health = data.health;
    }
    public Build_Value(Build_name build_Name, float damage, float attack_rage, float attack_CD, float health)
    {
        this.build_Name = build_Name;
        Damage = damage;
        this.attack_rage = attack_rage;
        this.attack_CD = attack_CD;
        this.health = health;
    }
}

[System.Serializable]
public class Lv_Contain
{
    public List<float> damage_lv;
    public List<float> attack_rage_lv;
    public List<float> attack_cd_lv;
    public List<float> health_LV;

    public Lv_Contain()
    {
        damage_lv = new List<float>();
        attack_rage_lv = new List<float>();
        attack_cd_lv = new List<float>();
        health_LV = new List<float>();
    }

    /// <summary>
    /// Each list is replaced with a new empty one rather than cleared, so any reference to an old
    /// list still sees its old items.
    /// </summary>
    public void clear_lv()
    {
        damage_lv = new List<float>();
        attack_rage_lv = new List<float>();
        attack_cd_lv = new List<float>();
        health_LV = new List<float>();
    }
}
