/*
 * Resource skill: each release instantiates a new Coco_Prefab and flies it from the owner card to
 * the target. Then the player gains add_Coin coin and add_Cost cost, both sounds play and the
 * item's animator starts; nothing here returns or destroys the item.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class  Skill_Fast_Nodell : Skill_Base
{

    //（增加资源，增加承载）
    public int add_Cost;
    public int add_Coin;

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
        //生成药物
        Coco_Prefab newItem = GameObject.Instantiate(Skill_Item_Prefab);
        newItem.gameObject.SetActive(true);
        newItem.transform.localScale = Vector3.one ;

        float besizer = 1;
        Vector2 startpoint;
        Vector2 endpoint;
        // besizer falls from 1 to 0 by 1.5*deltaTime per step, and position = besizer*origin +
        // (1-besizer)*target moves the item in a straight line.
        while (besizer > 0 )
        {
            endpoint = (1 - besizer) * target_pos;
            startpoint = besizer * orign_pos;

            newItem.transform.position = (startpoint + endpoint);
            if(besizer > 0.5f)
            {
                // Scale grows at twice deltaTime while besizer > 0.5 and shrinks the same way
                // after, so it peaks near 1.67 and returns to about 1; each step turns 7 degrees.
                newItem.transform.localScale += Vector3.one * Time.deltaTime * 2;
            }
            else
            {
                newItem.transform.localScale -=  Vector3.one * Time.deltaTime * 2;
            }
            newItem.transform.Rotate(Vector3.forward,7);
            besizer -= Time.deltaTime * 1.5f;
            yield return new WaitForSeconds(Time.deltaTime);

        }

        //获取玩家资源
        GameData_manager.Instance.Add_inside_Coin(add_Coin); 
        // Coin, added just before, and cost are granted only after the flight loop ends.
        GameData_manager.Instance.Add_inside_Cost(add_Cost);
        //播放音效
        Skill_Manager.Instance.skill_audio.Play_Auido("cost");
        Skill_Manager.Instance.skill_audio.Play_Auido("coin");

        //开启动画
        newItem.start_pig();

        //恢复欧拉角
        newItem.transform.rotation = Quaternion.Euler(0,0,0);
    }
}
