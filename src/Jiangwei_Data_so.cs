/*
 * Defines character stat data and the level tables those stats are read from. Character_Data is an
 * asset holding one record per character and one Lv_Data_List per level. Inite_Character sets a
 * character's level and fills its base stats from that level's tables at each stat's current tier.
 * Charater_Item_Data keeps a base Data_Base plus a list of Data_Add buffs, and Get_Final folds
 * those buffs into a copy. Attack and health use Data_Lv_height, speed and attack CD use
 * Data_Lv_fast; both clamp tiers to 0..4 and reload the Character_Data asset to re-read values.
 */
using System.Collections.Generic;
using UnityEngine;
using System;

/// <summary>
/// The stat classes load this asset from a Resources folder at Data/Character_Data, so buffed
/// values come from the asset at that path.
/// </summary>
[CreateAssetMenu(fileName = "Character_Data", menuName = "Date/Character_Data")]
public class Character_Data :ScriptableObject
{
    public List<Charater_Item_Data> charater_Data_list;
    public List<Lv_Data_List> lv_Data_Lists;

    /// <summary>
    /// lv indexes lv_Data_Lists before any name is checked, so it must be in range. Only the first
    /// record with a matching name is changed before the method returns, and no match changes
    /// nothing. Each Value becomes the table entry at that stat's current tier: a health tier of 2
    /// takes health_lv[2]. The tiers themselves are left as they are.
    /// </summary>
    public void Inite_Character(Character_Name name,int lv)
    {

        Lv_Data_List lv_Data_List_ = lv_Data_Lists[lv];
        foreach (var item in charater_Data_list)
        {
            if (item.name == name)
            {
                item.Data_Lv = lv;
                item.Data_base.Health_Value.Value = lv_Data_List_.health_lv[(int)item.Data_base.Health_Value.Cur_Data_Lv];
                item.Data_base.Attack_Value.Value = lv_Data_List_.Attack_lv[(int)item.Data_base.Attack_Value.Cur_Data_Lv];
                item.Data_base.Attack_CD.Value = lv_Data_List_.AtkCD_lv[(int)item.Data_base.Attack_CD.Cur_Data_Lv];
                item.Data_base.Attack_Rage.Value = lv_Data_List_.Atkrage_lv[(int)item.Data_base.Attack_Rage.Cur_Data_Lv];
                item.Data_base.Speed.Value = lv_Data_List_.speed_lv[(int)item.Data_base.Speed.Cur_Data_Lv];
                return;
            }
        }

    }
}
[Serializable]
public class Charater_Item_Data
{
    public Character_Name name;
    public float Spwan_CD;
    public int Spwan_Count;
    public float Cost;
    public int Data_Lv;
    public Data_Base Data_base;
    public List<Data_Add> data_Adds = new List<Data_Add>();

    public Charater_Item_Data(){}
    /// <summary>
    /// The copy shares the same Data_base object with the source. Only the buff list is new, and it
    /// holds the same buff objects.
    /// </summary>
    public Charater_Item_Data(Charater_Item_Data data)
    {
        this.name = data.name;
        this.Spwan_CD = data.Spwan_CD;
        this.Spwan_Count = data.Spwan_Count;
        this.Data_Lv = data.Data_Lv;
        this.Cost = data.Cost;
        this.Data_base = data.Data_base;
        this.data_Adds = new List<Data_Add>(data.data_Adds);
    }
    public virtual Data_Base Get_Final()
    {
        // With no buffs the stored Data_base itself is returned, so a caller changing the result
        // changes the base. With buffs, a copy is returned.
        if(data_Adds.Count<1) return Data_base;

        Data_Base new_data = new Data_Base(Data_base);
        // Buffs apply in list order, each starting from the tiers the previous one left.
        foreach (var add_value in data_Adds)
        {
           new_data = Data_Base_add(add_value,new_data);
        }
        return new_data;
    }

    public virtual void Add_Buff(Data_Add value)
    {
        data_Adds.Add(value);
    }

    public virtual void Remove_Buff(Data_Add value)
    {
        // Matches by data_Name and removes only the first match; unknown names do nothing.
        if(data_Adds.Find(i=>i.data_Name == value.data_Name) != null)
        {
            data_Adds.Remove(data_Adds.Find(i=>i.data_Name == value.data_Name));
        }
    }
    public virtual void Clear_Buff()
    {
       data_Adds.Clear();
    }

    public virtual Data_Base Data_Base_add(Data_Add add_value,Data_Base data_base)
    {
        // A null argument returns the stored base object rather than the data_base passed in.
        if (add_value == null || data_base == null)
        {
            return Data_base;
        }
        Data_Base data = new Data_Base(data_base);

        // Only the four tier shifts are applied; the buff's Spwan_Count and Attack_Rage_lv are not
        // used here. Data_Lv picks the level row for every stat.
        data.Speed.Change_lv(add_value.Speed_lv, Data_type.speed,Data_Lv);
        data.Attack_Value.Change_lv(add_value.Attack_lv, Data_type.attack,Data_Lv);
        data.Attack_CD.Change_lv(add_value.Attack_CD_lv, Data_type.atkCD,Data_Lv);
        data.Health_Value.Change_lv(add_value.Health_lv, Data_type.health,Data_Lv);
        return data;
    }

}

[Serializable]
public class Data_Base
{
    ///最终数据
    public Data_Lv_fast Speed;
    public Data_Lv_height Attack_Value;
    public Data_Lv_fast Attack_CD;
    public Data_Lv_height Health_Value;
    public Data_Lv_Rage Attack_Rage;
    public Data_Base()
    {
        Speed = new Data_Lv_fast();
        Attack_Value = new Data_Lv_height();
        Attack_CD = new Data_Lv_fast();
        Health_Value = new Data_Lv_height();
        Attack_Rage = new Data_Lv_Rage();
    }
    /// <summary>
    /// A new wrapper is made per stat, so tier changes on the copy stay out of the source.
    /// </summary>
    public Data_Base(Data_Base data)
    {
        Speed = new Data_Lv_fast(data.Speed.Value, data.Speed.Cur_Data_Lv);
        Attack_Value = new Data_Lv_height(data.Attack_Value.Value, data.Attack_Value.Cur_Data_Lv);
        Attack_CD = new Data_Lv_fast(data.Attack_CD.Value, data.Attack_CD.Cur_Data_Lv);
        Health_Value = new Data_Lv_height(data.Health_Value.Value, data.Health_Value.Cur_Data_Lv);
        Attack_Rage = new Data_Lv_Rage(data.Attack_Rage.Value, data.Attack_Rage.Cur_Data_Lv);
    }
}
///可增加数值属性
[Serializable]
public class Data_Add
{
    /// <summary>
    /// Used as the match key by Remove_Buff.
    /// </summary>
    public string data_Name;
    public int Spwan_Count;
    /// <summary>
    /// Each _lv field is a signed tier shift: positive raises, negative lowers, and zero is skipped
    /// without loading the asset.
    /// </summary>
    public int Speed_lv;
    public int Attack_lv;
    public int Attack_CD_lv;
    public int Health_lv;
    public int Attack_Rage_lv;
    public Data_Add(){}
    public Data_Add(Data_Add data)
    {
        this.data_Name = data.data_Name;
        this.Spwan_Count = data.Spwan_Count;
        this.Speed_lv = data.Speed_lv;
        this.Attack_lv = data.Attack_lv;
        this.Attack_CD_lv = data.Attack_CD_lv;
        this.Health_lv = data.Health_lv;
        this.Attack_Rage_lv = data.Attack_Rage_lv;
    }

    public Data_Add(string data_Name, int spwan_Count, int speed_lv, int attack_lv, int attack_CD_lv, int health_lv, int attack_Rage_lv)
    {
        this.data_Name = data_Name;
        Spwan_Count = spwan_Count;
        Speed_lv = speed_lv;
        Attack_lv = attack_lv;
        Attack_CD_lv = attack_CD_lv;
        Health_lv = health_lv;
        Attack_Rage_lv = attack_Rage_lv;
    }
}

[Serializable]
public class Data_Lv_height
{
    public float Value;
    public Data_LV Cur_Data_Lv;
    public Data_Lv_height(){}
    public Data_Lv_height(float value,Data_LV cur_data_lv)
    {
        this.Value = value;
        this.Cur_Data_Lv = cur_data_lv;
    }
    public void Change_lv(int value, Data_type type ,int data_lv)
    {
        if (value == 0)  {
            
            return; 
        }
        Character_Data character_Data = Resources.Load<Character_Data>("Data/Character_Data");
        // The new index is written back to Cur_Data_Lv, so repeated buffs stack.
        int index = 0;
        if (value > 0) { index = add_lv(value); }
        // Reduce_lv takes a positive amount, so the negative shift is negated here: -2 becomes 2.
        if (value < 0) { index = Reduce_lv(value*(-1)); }
        Cur_Data_Lv = (Data_LV)index;
        // Only attack and health are looked up; any other type still moves Cur_Data_Lv but leaves
        // Value unchanged. Tables need five entries because tier 4 is reachable.
        switch (type)
        {
            case Data_type.attack:
                Value = character_Data.lv_Data_Lists[data_lv].Attack_lv[index];
                break;

            case Data_type.health:
               Value = character_Data.lv_Data_Lists[data_lv].health_lv[index];
                break;
        }
  
    }

    public int add_lv(int value)
    {
        // Clamped at 4: tier 2 plus 3 gives 5, which is returned as 4. Change_lv stores the
        // result.
        return value + (int)Cur_Data_Lv <4  ? value + (int)Cur_Data_Lv : 4;
  
    }
    public int Reduce_lv(int value)
    {
        // Tier 1 minus 3 gives -2, which is returned as 0.
        return (int)Cur_Data_Lv - value > 0 ? (int)Cur_Data_Lv - value : 0;
    }
}

[Serializable]
public class Data_Lv_fast
{
    public float Value;
    public Data_lv_speed Cur_Data_Lv;
      public Data_Lv_fast(){}
    public Data_Lv_fast(float value,Data_lv_speed cur_data_lv)
    {
        this.Value = value;
        this.Cur_Data_Lv = cur_data_lv;
    }
    public void Change_lv(int value, Data_type type ,int data_lv)
    {
        if (value == 0)  {
            
            return; }
        Character_Data character_Data = Resources.Load<Character_Data>("Data/Character_Data");
        // Starts from the current tier, unlike Data_Lv_height, which starts from 0. The result is
        // stored in Cur_Data_Lv, so repeated buffs stack.
        int index = (int)Cur_Data_Lv;
        if (value > 0) { index = add_lv(value); }
        if (value < 0) { index = Reduce_lv(value*(-1)); }
        Cur_Data_Lv = (Data_lv_speed)index;
     
        // Only atkCD and speed are looked up; other types move the tier but keep Value.
        switch (type)
        {
            case Data_type.atkCD:
                Value = character_Data.lv_Data_Lists[data_lv].AtkCD_lv[index];
                break;
            case Data_type.speed:
                Value = character_Data.lv_Data_Lists[data_lv].speed_lv[index];
                break;
        }
    
    
    }

    public int add_lv(int value)
    {
        // Same clamp to 4 as Data_Lv_height.add_lv.
        return value + (int)Cur_Data_Lv <4  ? value + (int)Cur_Data_Lv : 4;
  
    }
    public int Reduce_lv(int value)
    {
        return (int)Cur_Data_Lv - value > 0 ? (int)Cur_Data_Lv - value : 0;
    }
}

/// <summary>
/// Holds a range value and its tier. It has no Change_lv, so buffs never move it; Inite_Character
/// sets its Value from Atkrage_lv.
/// </summary>
[Serializable]
public class Data_Lv_Rage
{
    public float Value;
    public rage_Lv Cur_Data_Lv;
    public Data_Lv_Rage(){}
    public Data_Lv_Rage(float value,rage_Lv cur_data_lv)
    {
        this.Value = value;
        this.Cur_Data_Lv = cur_data_lv;
    }
}

/// <summary>
/// Stat tables for one level; each list is indexed by tier, so a stat's Cur_Data_Lv picks its
/// entry.
/// </summary>
[Serializable]
public class Lv_Data_List
{
    public int Lv;
    public List<float> health_lv;
    public List<float> Attack_lv;
    public List<float> AtkCD_lv;
    public List<float> Atkrage_lv;
    public List<float> speed_lv;
    public List<float> Duration_lv;
    public Lv_Data_List(){}
    /// <summary>
    /// Copies every list into a new one, so editing the copy's tables leaves the source untouched.
    /// </summary>
    public Lv_Data_List(Lv_Data_List data)
    {
        this.Lv = data.Lv;
        this.health_lv = new List<float>(data.health_lv);
        this.Attack_lv = new List<float>(data.Attack_lv);
        this.AtkCD_lv = new List<float>(data.AtkCD_lv);
        this.Atkrage_lv = new List<float>(data.Atkrage_lv);
        this.speed_lv = new List<float>(data.speed_lv);
        this.Duration_lv = new List<float>(data.Duration_lv);

    }
    /// <summary>
    /// Starts with empty tables, so any tier lookup throws until entries are added.
    /// </summary>
    public Lv_Data_List(int lv)
    {
        this.Lv = lv;
        this.health_lv = new List<float>();
        this.Attack_lv = new List<float>();
        this.AtkCD_lv = new List<float>();
        this.Atkrage_lv = new List<float>();
        this.speed_lv = new List<float>();
        this.Duration_lv = new List<float>();

    }
}
