using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Skill_chiken_meter : Skill_Base
{
    public Coco_Prefab Skill_Item_Prefab;
    public Queue<Coco_Prefab> Skill_Item_Entity;
    public float skill_rage;
    public float skil_duration;
    
    private Data_Add chicken_meter_buff;
    public override void Inite_skill(Skill_Item_Data data)
    {
        base.Inite_skill(data);
        Skill_Item_Entity = new Queue<Coco_Prefab>();
        chicken_meter_buff = new Data_Add(skill_name.ToString(), 0, 0, 1, 0, 0, 0);
        // Skill_value is read as the buff's total duration in seconds, overriding the inspector
        // value.
        skil_duration = data.skill_value;
    }
    public override void Release_SKill(Vector2 place_pos,Card_Base owner)
    {
        base.Release_SKill(place_pos, owner);
        // Card screen position plus offset turned into world space becomes the flight's start point.
        StartCoroutine(Shoot_Item(Camera.main.ScreenToWorldPoint((Vector2)owner.card.transform.position+owner.card.Card_offset), place_pos));
    }
    public IEnumerator Shoot_Item(Vector2 orign_pos,Vector2 target_pos)
    {
        // Reads Count before the null check, so a null queue throws rather than being caught by
        // it.
        if (Skill_Item_Entity.Count<1|| Skill_Item_Entity==null)
        {
            Skill_Item_Entity.Enqueue(Skill_Item_Prefab);
        }
        // Only the prefab itself is cloned; a pooled item is used again as it is.
        Coco_Prefab newItem = Skill_Item_Entity.Dequeue();
        if (newItem == Skill_Item_Prefab) newItem = Instantiate(newItem);
        newItem.gameObject.SetActive(true);
        newItem.transform.localScale = Vector3.one;
        float besizer = 1;
        // besizer falls from 1 to 0, so the item travels from orign_pos to target_pos, the point
        // where the skill was placed.
        Vector2 point1;
        Vector2 point2;
        while (besizer>0)
        {
            point1 = (1 - besizer) * target_pos;
            point2 = besizer * orign_pos;
            newItem.transform.position = point1 + point2;
            // Grows during the first half of the flight and shrinks during the second.
            if (besizer>0.5f)
            {
                newItem.transform.localScale += Vector3.one * Time.deltaTime*2;
            }
            else
            {
                newItem.transform.localScale -= Vector3.one * Time.deltaTime * 2;
            }
            newItem.transform.Rotate(Vector3.forward,7);
            besizer -= Time.deltaTime* 1.5f;
            yield return new WaitForSeconds(Time.deltaTime);
        }
        newItem.Start_coco();
        newItem.transform.rotation = Quaternion.Euler(0, 0, 0);
        // Pulses every 0.5 s; e.g. skil_duration 3 gives 6 pulses, each refreshing a 0.5 s buff so
        // it lasts throughout.
        for(float Skill_Duration=skil_duration;Skill_Duration>0;Skill_Duration-=0.5f)
        {
            // Pulses hit around the placed point, where the item lands.
            Skill_Action(target_pos);
            yield return new WaitForSeconds(0.5f);
        }
        newItem.Pause_coco();
        newItem.gameObject.SetActive(false);
        // The used item is parked inactive and used again by the next cast.
        Skill_Item_Entity.Enqueue(newItem);
    }

    public void Skill_Action(Vector2 target_pos)
    {
        var item = Physics2D.OverlapCircleAll(target_pos, skill_rage, LayerMask.GetMask("Team_1"));
        foreach (var i in item)
        {
            i.TryGetComponent(out Character_Base Solider);
            if (Solider!=null)
            {
                Solider.Add_Buff_Solider(chicken_meter_buff, 0.5f);
            }
        }
    }

}
