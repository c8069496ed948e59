/*
 * Cost skill: each release instantiates a new Coco_Prefab and flies it from the owner card to the
 * target. On arrival the player gains skill_Value as cost, cut to an int so 3.7 gives 3; then the
 * cost sound plays, the animator starts and the rotation resets.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Skill_Pig_meter : Skill_Base
{

    //技能物体预制体
    public Coco_Prefab Skill_Item_Prefab;

    /// <summary>
    /// 释放技能
    /// </summary>
    /// <param name="place_pos">释放技能的位置</param>
    /// <param name="Owner">技能释放者，用于判断owner的碰撞体偏移</param>
    public override void Release_SKill(Vector2 place_pos, Card_Base owner)
    {
        base.Release_SKill(place_pos, owner);
        StartCoroutine(Shoot_Item(Camera.main.ScreenToWorldPoint((Vector2)owner.card.transform.position + owner.card.Card_offset), place_pos));
    }


    /// <summary>
    /// 技能物品飞行-二阶贝塞尔曲线 （飞行开始位置，飞行向量，飞行结束位置）
    /// </summary>
    /// <returns></returns>
    public IEnumerator  Shoot_Item(Vector2 orign_pos,Vector2 target_pos)
    {
        //生成药物
        Coco_Prefab newItem = GameObject.Instantiate(Skill_Item_Prefab);
        newItem.gameObject.SetActive(true);
        // Scale starts at 1, grows at 2*deltaTime until halfway and shrinks after, peaking near
        // 1.67.
        newItem.transform.localScale = Vector3.one ;

        float besizer = 1;
        Vector2 startpoint;
        Vector2 endpoint;
        // position = besizer*origin + (1-besizer)*target, with besizer falling by 1.5*deltaTime
        // per step, from the origin at 1 to the target at 0.
        while (besizer > 0 )
        {
            endpoint = (1 - besizer) * target_pos;
            startpoint = besizer * orign_pos;

            newItem.transform.position = (startpoint + endpoint);
            if(besizer > 0.5f)
            {
                newItem.transform.localScale += Vector3.one * Time.deltaTime * 2;
            }
            else
            {
                newItem.transform.localScale -=  Vector3.one * Time.deltaTime * 2;
            }
            newItem.transform.Rotate(Vector3.forward,7);
            besizer -= Time.deltaTime * 1.5f;
            // Each step waits about one deltaTime before moving on.
            yield return new WaitForSeconds(Time.deltaTime);

        }

        //获取玩家资源
        GameData_manager.Instance.Add_inside_Cost((int)skill_Value); 
        //播放音效
        Skill_Manager.Instance.skill_audio.Play_Auido("cost");

        //开启动画
        newItem.start_pig();

        //恢复欧拉角
        newItem.transform.rotation = Quaternion.Euler(0,0,0);
    }
}
