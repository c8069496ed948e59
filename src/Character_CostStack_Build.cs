/*
 * A building that never targets or shoots, because its Update is empty. When destroyed, it plays a
 * sound and adds 50 inside cost before the normal death.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class Character_CostStack_Build : Enemy_Build_Base
{
    public override void Update()
    {
    }

    public override void Death()
    {
        SigleManger_Mono<Skill_Manager>.Instance.skill_audio.Play_Auido("cost");
        SigleManger_Mono<GameData_manager>.Instance.Add_inside_Cost(50);
        base.Death();
    }

  
}
