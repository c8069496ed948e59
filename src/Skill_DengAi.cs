/*
 * On init it calls Inite_Build for a build at level 0. On release it fires the Clear_All_Stack
 * event and plays a one-shot sound.
 */
using UnityEngine;

public class Skill_DengAi : Skill_Base
{
    public override void Inite_skill(Skill_Item_Data data)
    {
        base.Inite_skill(data);
        SigleManger_Mono<Card_Manager>.Instance.Build_Data.Inite_Build(Build_name.军屯, 0);
    }
    public override void Release_SKill(Vector2 place_pos,Card_Base owner)
    {
        base.Release_SKill(place_pos,owner);
        SigleManger<EventManager>.instatnce.InvokEvent("Clear_All_Stack");
        SigleManger_Mono<Skill_Manager>.Instance.skill_audio.Play_Auido_once("邓艾");
    }
}
