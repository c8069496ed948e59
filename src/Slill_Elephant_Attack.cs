/*
 * Elephant charge skill: each release takes an elephant from a pool, creating one when the pool is
 * empty, places it at the target, and after 16/Elephant_speed seconds hides it and puts it back in
 * the pool.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Slill_Elephant_Attack : Skill_Base
{
    //大象突袭的预制体
    public Elephant_logic Elephant_Prefab;
    //大象实体
    private Queue<Elephant_logic> Elephant_Entity;
    //大象速度
    public float Elephant_speed;
    // 大象伤害
    public float Elephant_damage;
    public override void Inite_skill(Skill_Item_Data data)
    {
        base.Inite_skill(data);
        Elephant_damage = skill_Value;

        // Speed is fixed at 1 here, replacing any inspector value, so each elephant lives 16 s and
        // travels 16 units.
        Elephant_speed = 1;
        

        Elephant_Entity = new Queue<Elephant_logic>();

    }

    public override void Release_SKill(Vector2 place_pos, Card_Base owner)
    {
        base.Release_SKill(place_pos, owner);

        Create_Elephant(place_pos);
    }

    /// <summary>
    /// 生成大象
    /// </summary>
    public void Create_Elephant(Vector2 place_pos){

        Elephant_logic temp;
        if(Elephant_Entity.Count < 1 || Elephant_Entity == null)
        {
            Elephant_logic new_elephant = Instantiate(Elephant_Prefab);
            // Damage and speed are set only when an elephant is created; pooled elephants keep the
            // values they were created with.
            new_elephant.Inite_Elehpant(Elephant_damage,Elephant_speed);
            Elephant_Entity.Enqueue(new_elephant);
        }
        temp = Elephant_Entity.Dequeue();
        temp.gameObject.SetActive(true);
        temp.transform.position = place_pos;
        StartCoroutine(  Call_Back_Elephant(temp,16/Elephant_speed));

    }

    /// <summary>
    /// 技能大象行驶 行驶16m 回队列 大象存在时间 16/大象速度
    /// </summary>
    /// <returns></returns>
    public IEnumerator  Call_Back_Elephant(Elephant_logic elephant,float time){

        yield return new WaitForSeconds(time);
        // Returned elephants are reused by later casts in first-in, first-out order.
        Elephant_Entity.Enqueue(elephant);
        elephant.gameObject.SetActive(false);

    }
}
