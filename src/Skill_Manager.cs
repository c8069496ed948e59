/*
 * Singleton that gathers the Skill_Base components under it and finds them by Skill_name.
 * Inite_self loads Data/Skill_Data from Resources and passes each skill the first entry with a
 * matching Skill_name; Get_Skill returns null for an unknown name.
 */
using System.Collections.Generic;
using UnityEngine;

public class Skill_Manager : SigleManger_Mono<Skill_Manager>
{
    //技能集合
    public List<Skill_Base> skill_list;

    //技能音频播放
     public Entity_Audio skill_audio;
    public void Inite_self()
    {
        GetComponentsInChildren(skill_list);

        List<Skill_Item_Data> skill_data = Resources.Load<Skill_Data>("Data/Skill_Data").skill_Item_Datas;
        foreach (var skill in skill_list)
        {
            // If no entry matches, Find returns null and that null is passed to Inite_skill.
            skill.Inite_skill(skill_data.Find(i => i.Skill_name == skill.skill_name));
        }

        

    }

    // Start is called before the first frame update
    void Start()
    {

    }

    /// <summary>
    /// 查找技能
    /// </summary>
    /// <param name="skill_name">查找的技能类型</param>
    /// <returns></returns>
    public Skill_Base Get_Skill(Skill_name skill_name){
       Skill_Base skill = skill_list.Find(i=> i.skill_name == skill_name);
       if(skill != null){
            return skill;
       }
       return null;
    }
}
