/*
 * Holds a building's stats as tiered values and derives buffed stats from them. Each stat is a
 * Data_lv_Build that pairs a current tier with a Value read from the Build_Data asset's table for
 * the building's level. Build_item_data keeps the unbuffed Data_Base_Build plus a list of
 * Data_add_build buffs. Get_Final copies the base and folds every buff into that copy through
 * Data_Base_add, which shifts each stat's tier by the buff's amount and re-reads its value, so the
 * stored base is never changed. Tiers are clamped to the range 0 to 5.
 */
using System.Collections.Generic;
using UnityEngine;
using System;
[Serializable]
public class Build_item_data
{
    /// <summary>
    /// Row index into Build_Data.lv_Data_Lists that buffed stat values are read from.
    /// </summary>
    public int Build_Lv;
    public int Cost;
    public int CD;
    public Build_name build_name;
    public Data_Base_Build Data_base_build;
    public List<Data_add_build> build_data_Adds = new List<Data_add_build>();
    public Build_item_data(){}

	/// <summary>
	/// The buff list is a new list, so adding or removing buffs on the copy leaves the source's
	/// list alone. It still holds the same buff objects and shares the same Data_base_build object.
	/// </summary>
	public Build_item_data(Build_item_data data) {
        this.build_name = data.build_name;
        this.Data_base_build = data.Data_base_build;
        this.build_data_Adds = new List<Data_add_build>(data.build_data_Adds);
        this.CD = data.CD;
        this.Cost =data.Cost;
	}
    ///说明
    ///首先获取最基础数据 Data_base_build
    ///储存本单位所用的buff build_data_Adds
    ///遍历buff储存的数据 根据最基础数据得到最终数据
    public Data_Base_Build Get_Final()
    {
        // Working on a copy keeps Data_base_build unbuffed, and with no buffs the result is just
        // this copy. Buffs apply in list order and each starts from the tiers the previous one
        // left, so two +1 speed buffs on tier 2 give tier 4.
        Data_Base_Build new_data = new Data_Base_Build(Data_base_build);
        foreach (var add_value in build_data_Adds)
        {
           new_data = Data_Base_add(add_value,new_data);
        }
        return new_data;
    }
    public void Add_Buff(Data_add_build value)
    {
        build_data_Adds.Add(value);
    }

    public void Remove_Buff(Data_add_build value)
    {
        // Matches by data_Name, not by reference, and removes only the first match, so two buffs
        // sharing a name need two calls. A name not in the list does nothing.
        if(build_data_Adds.Find(i=>i.data_Name == value.data_Name) != null)
        {
            build_data_Adds.Remove(build_data_Adds.Find(i=>i.data_Name == value.data_Name));
        }
    }
    public void Clear_Buff()
    {
       build_data_Adds.Clear();
    }
    public Data_Base_Build Data_Base_add(Data_add_build add_value, Data_Base_Build data_base)
    {
        // On a null argument the stored base object itself is returned, not a copy and not the
        // data_base passed in.
        if (add_value == null || data_base == null)
        {
            return Data_base_build;
        }
        // Copied again so the caller's data_base stays untouched. Attack_Rage is not adjusted
        // here; only speed, attack, attack CD, health and duration are.
        Data_Base_Build data = new Data_Base_Build(data_base);

        data.Speed.Change_lv(add_value.Speed_lv, Data_type.speed,Build_Lv);
        data.Attack_Value.Change_lv(add_value.Attack_lv, Data_type.attack,Build_Lv);
        data.Attack_CD.Change_lv(add_value.Attack_CD_lv, Data_type.atkCD,Build_Lv);
        data.Health_Value.Change_lv(add_value.Health_lv, Data_type.health,Build_Lv);
        data.Duration.Change_lv(add_value.Duration_LV,Data_type.duration,Build_Lv);
        return data;
    }

}
[Serializable]
public class Data_lv_Build
{
    public float Value;
    public data_lv_build Cur_Data_Lv;
    public Data_lv_Build(){}
    public Data_lv_Build(float value,data_lv_build cur_data_lv)
    {
        this.Value = value;
        this.Cur_Data_Lv = cur_data_lv;
    }
    public void Change_lv(int value, Data_type type ,int lv)
    {
        // A zero shift returns before the asset load and leaves both tier and Value as they are.
        if (value == 0)  { return; }
        // Loads the asset from a Resources folder at Data/Build_Data on every nonzero shift. lv
        // picks the row and the new tier picks the column.
        Build_Data build_Data = Resources.Load<Build_Data>("Data/Build_Data");
        if (value > 0) { add_lv(value); }
        if (value < 0) { Reduce_lv(value); }
        // Only the table matching type is read. lv must be a valid index of lv_Data_Lists, and
        // each table needs six entries because tier 5 is reachable.
        switch (type)
        {
            case Data_type.atkCD:
                Value = build_Data.lv_Data_Lists[lv].AtkCD_lv[(int)Cur_Data_Lv];
                break;
            case Data_type.speed:
                Value = build_Data.lv_Data_Lists[lv].speed_lv[(int)Cur_Data_Lv];
                break;
            case Data_type.atkRage:
                Value = build_Data.lv_Data_Lists[lv].Atkrage_lv[(int)Cur_Data_Lv];
                break;
            case Data_type.health:
                Value = build_Data.lv_Data_Lists[lv].health_lv[(int)Cur_Data_Lv];
                break;
            case Data_type.attack:
                Value = build_Data.lv_Data_Lists[lv].Attack_lv[(int)Cur_Data_Lv];
                break;
            case Data_type.duration:
                Value = build_Data.lv_Data_Lists[lv].Duration_lv[(int)Cur_Data_Lv];
            break;
        }

    }
    public  void add_lv(int value)
    {
        // Clamps at 5: tier 3 plus 4 gives 7, which is stored as 5; otherwise the sum is stored.
        Cur_Data_Lv = (data_lv_build)((int)Cur_Data_Lv + value >= 5 ? 5 :( value + (int)Cur_Data_Lv));
        Debug.Log((int)Cur_Data_Lv);
    }

    public  void Reduce_lv(int value)
    {
        // value arrives negative, so it is added: tier 1 with -3 gives -2, which is stored as 0.
        Cur_Data_Lv = (data_lv_build)((int)Cur_Data_Lv + value <= 0 ? 0 : (int)Cur_Data_Lv + value);
    }
}

[Serializable]
public class Data_Base_Build
{
    public Data_lv_Build Speed;
    public Data_lv_Build Attack_Value;
    public Data_lv_Build Attack_CD;
    public Data_lv_Build Health_Value;
    public Data_lv_Build Attack_Rage;
    public Data_lv_Build Duration;
    public Data_Base_Build()
    {
        Speed = new Data_lv_Build();
        Attack_Value = new Data_lv_Build();
        Attack_CD = new Data_lv_Build();
        Health_Value = new Data_lv_Build();
        Attack_Rage = new Data_lv_Build();
        Duration = new Data_lv_Build();
    }

    /// <summary>
    /// Builds a fresh Data_lv_Build per stat, so tier changes on the copy never reach the source.
    /// </summary>
    public Data_Base_Build(Data_Base_Build data)
    {
        Speed = new Data_lv_Build(data.Speed.Value, data.Speed.Cur_Data_Lv);
        Attack_Value = new Data_lv_Build(data.Attack_Value.Value, data.Attack_Value.Cur_Data_Lv);
        Attack_CD = new Data_lv_Build(data.Attack_CD.Value, data.Attack_CD.Cur_Data_Lv);
        Health_Value = new Data_lv_Build(data.Health_Value.Value, data.Health_Value.Cur_Data_Lv);
        Attack_Rage = new Data_lv_Build(data.Attack_Rage.Value, data.Attack_Rage.Cur_Data_Lv);
        Duration = new Data_lv_Build(data.Duration.Value, data.Duration.Cur_Data_Lv);
    }
}

[Serializable]
public class Data_add_build:Data_Add
{
    /// <summary>
    /// Tier shift for the Duration stat, applied by Data_Base_add alongside the inherited shifts.
    /// </summary>
    public int Duration_LV;
}
