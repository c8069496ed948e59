using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Lightning skill: after a two second delay, strikes living enemies in a circle, one strike per
/// scan, until the strike count or the duration runs out.
/// </summary>
public class Skill_Lightning_Attack : Skill_Base
{
    //闪电预制体
    public Lightning_logic lightning_prefab;

    //闪电实体队列
    public Queue<Lightning_logic> lightning_entitys;

    //技能触发总数
    private int Lightning_Count;

    //技能剩余次数
    private int Cur_count;

    //闪电伤害
    public float Damage;
    //持续时间
    public float Skill_Duration;

    //技能释放范围
    public float Skill_Rage;

    //技能开始时释放的特效
    public VFX_Event_trigger VET;
    //释放技能时特效音效
    public AudioClip Linght_audio;
    /// <summary>
    /// Pre-creates one inactive lightning per strike so that normal casts need no instantiation.
    /// </summary>
    public override void Inite_skill(Skill_Item_Data data)
    {
        base.Inite_skill(data);
        lightning_entitys = new Queue<Lightning_logic>(); //创建队列
        // The strike count is the skill value truncated to an int, so 3.9 gives 3 strikes.
        Lightning_Count =(int) skill_Value;

        //针对闪电数量进行入队事件
        for (int i = 0; i < Lightning_Count; i++)
        {
            Lightning_logic new_light =  Instantiate(lightning_prefab);
            new_light.gameObject.SetActive(false);
            lightning_entitys.Enqueue(new_light);
        }
        
        // Damage is fixed here and the level value is not used for it; the strike itself also
        // applies a fixed 300.
        Damage = 300f;


    }

    /// <summary>
    /// 开始技能是开启总的 释放闪电范围的协程
    /// </summary>
    /// <param name="place_pos"></param>
    /// <param name="owner"></param>
    public override void Release_SKill(Vector2 place_pos, Card_Base owner)
    {
        base.Release_SKill(place_pos, owner);
        GameObject temp_ev = Spwan_Manager.Instance.Spwan_VFX(place_pos+Vector2.up * 2, vxf_name.Lighning_smok);
        // If the smoke effect cannot be spawned, the cast ends with no strikes.
        if(temp_ev == null)
            return;
        VET = temp_ev.GetComponent<VFX_Event_trigger>();


        // The counter resets on each cast, and overlapping casts share it.
        Cur_count = Lightning_Count;
        //音效触发
        Skill_Manager.Instance.skill_audio.Play_Auido(skill_audio.auido_name);
        StartCoroutine(Find_Enemy(place_pos));
    }


    /// <summary>
    //技能开始时 -> 开启特效  -> 等待2秒  -> 开始生成闪电
    /// </summary>
    /// <param name="place_pos"></param>
    /// <returns></returns>
    public IEnumerator Find_Enemy(Vector2 place_pos)
    {
        
        // Matches the two second smoke effect before the first strike.
        yield return new WaitForSeconds(2);

        float time = Skill_Duration;
        

        // Scans every 0.1 seconds, so a 3 second duration allows at most 30 scans.
        while(time > 0) 
        {
            Collider2D[] colliders = Physics2D.OverlapCircleAll(place_pos, Skill_Rage, LayerMask.GetMask("Team_2"));
            foreach (var item in colliders)
            {
                if (item.tag == "Solider" || item.tag == "shoot")
                {
                    if (item.TryGetComponent<Character_Base>(out Character_Base temp) && temp.Is_dead == false)
                    {
                        spawn_Lightning(item.transform.position);
                        Cur_count--;
                        // One strike per scan: break ends this scan while strikes remain; the last
                        // strike, or the end of the duration, hides the smoke and stops the coroutine.
                        if (Cur_count > 0)
                            break;
                        else
                        {
                            VET.hide_self();

                            yield break;
                        }
                    }

                }
            }
            yield return new WaitForSeconds(0.1f);
            time -= 0.1f;
        }  
        // The duration ran out before the last strike: the smoke is hidden here too.
        VET.hide_self();

    }

    /// <summary>
    /// 生成一个闪电
    /// </summary>
    public void spawn_Lightning(Vector2 place_pos)
    {
        // Grows the pool when every lightning is still playing.
        if(lightning_entitys.Count < 1){
            Lightning_logic new_light =  Instantiate(lightning_prefab);
            new_light.gameObject.SetActive(false);
            lightning_entitys.Enqueue(new_light);
        }
        Lightning_logic temp = lightning_entitys.Dequeue();
        temp.transform.position = place_pos;
        // The callback puts this lightning back in the pool when its animation ends.
        temp.light_action = Lightning_attack;
        temp.gameObject.SetActive(true);

        //音效触发
        Skill_Manager.Instance.skill_audio.Play_Auido(Linght_audio);
    }

    public void Lightning_attack(Lightning_logic  lightning)
    {
        lightning_entitys.Enqueue(lightning);
    }
}
