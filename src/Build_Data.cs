/*
 * Fills one building entry's live stats from level tables inherited from Character_Data. Lv picks
 * a level row. Each stat then reads that row's array for the stat, at the index given by the
 * stat's own Cur_Data_Lv.
 */
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu(fileName = "Build_Data", menuName = "Date/Build_Data")]
public class Build_Data : Character_Data
{
    public List<Build_item_data> build_data_list;

    public void Inite_Build(Build_name name, int lv)
    {
        // lv must be a valid index into lv_Data_Lists. Example: lv = 2 and a Health Cur_Data_Lv of
        // 1 give Health_Value.Value = lv_Data_Lists[2].health_lv[1].
        Lv_Data_List list_item = lv_Data_Lists[lv];
        foreach (var item in build_data_list)
        {

            // Only the first entry with a matching name is updated. If no entry matches, nothing
            // changes, not even Build_Lv.
            if (item.build_name == name)
            {
                item.Build_Lv = lv;
                item.Data_base_build.Health_Value.Value = list_item.health_lv[(int)item.Data_base_build.Health_Value.Cur_Data_Lv];
                item.Data_base_build.Attack_Value.Value = list_item.Attack_lv[(int)item.Data_base_build.Attack_Value.Cur_Data_Lv];
                item.Data_base_build.Attack_CD.Value = list_item.AtkCD_lv[(int)item.Data_base_build.Attack_CD.Cur_Data_Lv];
                item.Data_base_build.Attack_Rage.Value = list_item.Atkrage_lv[(int)item.Data_base_build.Attack_Rage.Cur_Data_Lv];
                item.Data_base_build.Speed.Value = list_item.speed_lv[(int)item.Data_base_build.Speed.Cur_Data_Lv];
                item.Data_base_build.Duration.Value = list_item.Duration_lv[(int)item.Data_base_build.Duration.Cur_Data_Lv];
                return;
            }
        }
    }
}
