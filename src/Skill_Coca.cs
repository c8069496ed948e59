/*
 * Healing skill: each release takes a pooled Coco_Prefab and flies it from the owner card to the
 * target. Every 0.5 s it then heals friendly Solider and shoot units in range by a share of their
 * max health until skil_duration runs out, and finally returns to the queue. Inite_skill must run
 * first, because it creates the queue and sets heal_rate from data.skill_value.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Skill_Coca : Skill_Base
{

    //技能物体预制体
    public Coco_Prefab Skill_Item_Prefab;

    //技能物体队列
    public Queue<Coco_Prefab> Skill_Item_Entity;

    //技能治疗范围
    public float skill_rage;
    //技能持续时间
    public float skil_duration;

    //每米治疗百分比
    private float heal_rate;

    public override void Inite_skill(Skill_Item_Data data)
    {
        base.Inite_skill(data);
        Skill_Item_Entity = new Queue<Coco_Prefab>();
        heal_rate = data.skill_value;
    }

    /// <summary>
    /// 释放技能
    /// </summary>
    /// <param name="place_pos">释放技能的位置</param>
    /// <param name="Owner">技能释放者，用于判断owner的碰撞体偏移</param>
    public override void Release_SKill(Vector2 place_pos, Card_Base owner)
    {
        base.Release_SKill(place_pos, owner);
        // The start point is the card's screen position plus Card_offset, converted to world space
        // by the main camera.
        StartCoroutine(Shoot_Item(Camera.main.ScreenToWorldPoint((Vector2)owner.card.transform.position + owner.card.Card_offset), place_pos));

        
    }


    /// <summary>
    /// 技能物品飞行-二阶贝塞尔曲线 （飞行开始位置，飞行向量，飞行结束位置）
    /// </summary>
    /// <returns></returns>
    public IEnumerator  Shoot_Item(Vector2 orign_pos,Vector2 target_pos)
    {
        if (Skill_Item_Entity.Count < 1 || Skill_Item_Entity == null)
        {
            Skill_Item_Entity.Enqueue(Skill_Item_Prefab);
        }

        //生成药物
        // Only the prefab itself is cloned; a pooled item is used again as it is.
        Coco_Prefab newItem = Skill_Item_Entity.Dequeue();
        if (newItem == Skill_Item_Prefab) newItem = GameObject.Instantiate(newItem);
        newItem.gameObject.SetActive(true);
        newItem.transform.localScale = Vector3.one ;

        float besizer = 1;
        Vector2 startpoint;
        Vector2 endpoint;
        while (besizer > 0 )
        {
            // Straight-line blend: position = besizer*origin + (1-besizer)*target, so besizer 1 is
            // the start, 0 is the target and 0.25 puts the item three quarters of the way.
            endpoint = (1 - besizer) * target_pos;
            startpoint = besizer * orign_pos;

            newItem.transform.position = (startpoint + endpoint);
            // Scale grows by deltaTime in the first half and shrinks after, ending near 1 again;
            // each step also spins the item 15 degrees.
            if(besizer > 0.5f)
            {
                newItem.transform.localScale += Vector3.one * Time.deltaTime;
            }
            else
            {
                newItem.transform.localScale -=  Vector3.one * Time.deltaTime;
            }
            newItem.transform.Rotate(Vector3.forward,15);
            // besizer drops by 1.5*deltaTime each step, so at a steady deltaTime of 0.02 the
            // flight takes about 34 steps.
            besizer -= Time.deltaTime * 1.5f;
            yield return new WaitForSeconds(Time.deltaTime);
        }
        newItem.transform.rotation = Quaternion.Euler(0,0,0);

        //实现持续恢复
        
        float Skill_Duration = skil_duration;

        //开启动画
        newItem.Start_coco();
        //播放音效
        Skill_Manager.Instance.skill_audio.Play_Auido(skill_audio.auido_name);
        // With skil_duration 3 this heals at 0, 0.5 … 2.5 s, six ticks in all; a duration of 0
        // skips healing.
        while (Skill_Duration > 0)
        {
            //规定为0.5秒恢复一次
            Skill_Action(target_pos); 
            yield return new WaitForSeconds(0.5f);
            Skill_Duration -= 0.5f;
        }

        //关闭物体动画
      newItem.Pause_coco();
        newItem.gameObject.SetActive(false);
        // The used instance goes back in the pool so a later cast uses it again.
        Skill_Item_Entity.Enqueue(newItem);
    }

    public void Skill_Action(Vector2 target_pos)
    {
        Collider2D[] colliders = Physics2D.OverlapCircleAll(target_pos, skill_rage, LayerMask.GetMask("Team_1"));
        Debug.Log("skill_active");

        foreach (var item in colliders)
        {
            if (item.tag == "Solider" || item.tag == "shoot")
            {

                
                if (item.TryGetComponent<Health>(out Health t_help))
                {
                    // Heals heal_rate of the unit's own max health; 0.05 on 400 max health heals
                    // 20.
                    t_help.Heal_Owner(heal_rate * t_help.Max_health);
                    Debug.Log(heal_rate * t_help.Max_health);

                }
            }
        }
    }

}
