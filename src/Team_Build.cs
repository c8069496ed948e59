/*
 * One team's set of fixed buildings. Inite_Build reads the level's Build_Values from
 * Mana_manager's data and picks the 防御塔, 主城, 拒马 and 粮仓 entries. It then calls Inite_Main_Build on
 * each building in All_Build_list with the values for its name and the enemy Team_Build. Towers
 * and granaries are also gathered in defand_Build_list. Buildings are mirrored along x for teams
 * other than 1.
 */
using System.Collections.Generic;
using UnityEngine;

public class Team_Build : MonoBehaviour
{
    public Defand_Build UpLoad_Build;
    public Defand_Build DownLoad_Build;
    public Character_Build_Base Main_Build;
    

    public List<Enemy_Build_Base> All_Build_list;

    public List<Enemy_Build_Base> defand_Build_list;
    public int Team;

    public Team_Build Enemy_team;

    public virtual void Start()
    {
    }



    

    public virtual void Check_Creat_pos()
    {

    }


  

    public virtual void Creat_Solider()
    {

    }

    public virtual void Inite_Build(int lv)
    {
        // The list is rebuilt on every call, so calling this again does not add duplicates.
        defand_Build_list = new List<Enemy_Build_Base>();
        gameObject.layer = LayerMask.NameToLayer("Team_" + Team.ToString());

        Enemy_Build_Data enemy_Build_Data = SigleManger_Mono<Mana_manager>.Instance.enemy_build_data;

        // lv must be a valid index. Each of the four names must also exist at that level, because
        // Find returns null and the copy constructor reads fields from its argument.
        Build_Value defand_value = new Build_Value(enemy_Build_Data.enemy_Build_Datas[lv].build_Values.Find(i=>i.build_Name== Build_name.防御塔));
        Build_Value hall_value = new Build_Value(enemy_Build_Data.enemy_Build_Datas[lv].build_Values.Find(i => i.build_Name == Build_name.主城));
        Build_Value stick_value = new Build_Value(enemy_Build_Data.enemy_Build_Datas[lv].build_Values.Find(i => i.build_Name == Build_name.拒马));
        Build_Value stack_value = new Build_Value(enemy_Build_Data.enemy_Build_Datas[lv].build_Values.Find(i => i.build_Name == Build_name.粮仓));
        // Team 1 keeps its layout and any other team flips x, so a local x of 3 becomes -3.
        int team_pos_rate = Team == 1 ? 1 : -1;
        foreach (var build in All_Build_list)
        {
            // A building whose name matches none of the four cases is not initialized, but it is
            // still mirrored below.
            switch (build.build_value.build_Name)
            {
                case Build_name.主城:
                    build.Inite_Main_Build(Team, Enemy_team, hall_value);
                    break;
                case Build_name.防御塔:
                    build.Inite_Main_Build(Team, Enemy_team, defand_value);
                    defand_Build_list.Add(build);
                    break;
                case Build_name.拒马:
                    build.Inite_Main_Build(Team, Enemy_team, stick_value);
                    break;
                case Build_name.粮仓:
                    build.Inite_Main_Build(Team, Enemy_team, stack_value);
                    defand_Build_list.Add(build);
                    break;
            }

            build.transform.localPosition = new Vector3(build.transform.localPosition.x* team_pos_rate,build.transform.localPosition.y,0);
        }

       
    }

    public virtual void Destroy_Build()
    {

    }

   
}
