/*
 * Character with a one-time beam skill and a limited lifetime. Until the beam fires, Find_enemy
 * checks a box ahead of it. The first hit switches it to the Other state, starts Delay_skill and
 * fixes the beam damage. Once Delay_skill sets Is_ready, Enter_Other_State runs Light_line_skill,
 * which damages enemies in the box until Cur_skill_time runs out. After that it looks for the
 * nearest enemy in a circle and melees it through Attack_Action, while Active_Duration kills it
 * after Exisz_time and slides it upward.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Character_AoTouMan : Character_Base
{
    /// <summary>
    /// True until the first box detection, so the beam fires at most once per Inite_character.
    /// </summary>
    private bool Has_Skill;
    public bool Is_ready;
    public bool Is_Back;
    public float Skill_time;

    public float Skill_Ready_time;
    /// <summary>
    /// Seconds of beam left: set to Skill_time on detection and counted down only once Is_ready is
    /// true.
    /// </summary>
    private float Cur_skill_time;
    public float Exisz_time;
    public float skill_rage;
    public float nor_find_rage;
    private Health Aim_Target;
    /// <summary>
    /// Damage per beam tick, fixed at detection from the final attack value.
    /// </summary>
    private float skill_damage;
    public LineRenderer Light_line;
    public GameObject Lighy_line_sprite;
    public GameObject Lighy_line_end;
    public Vector2 find_Size;
    public Vector2 find_cube_center;
    public GameObject shader;
    public override void Inite_character(int team, Team_Build _enemy_buid, Charater_Item_Data data, Data_Add addbuff = null)
    {
        base.Inite_character(team, _enemy_buid, data, addbuff);
        Has_Skill = true;
        Is_ready = false;
        Is_Back = false;
        shader.SetActive(true );
        Lighy_line_sprite.SetActive(false);
        
        // The lifetime countdown starts here, so Exisz_time also runs while the beam is charging
        // or firing.
        StartCoroutine(Active_Duration());
        entity_audio.Set_Loop_audio("skill", false);
    }

    public IEnumerator Delay_skill()
    {
        Lighy_line_sprite.SetActive(true);
        anim.ChangeState(CharacterState.Skill);
        // No beam damage happens during this wait, because Enter_Other_State checks Is_ready.
        yield return new WaitForSeconds(Skill_Ready_time);
         Is_ready = true;
        Lighy_line_end.SetActive(true);
    }

    public IEnumerator Active_Duration()
    {
        yield return new WaitForSeconds(Exisz_time);
        // A unit that is already dead skips the exit.
        if(Is_dead)
        { yield break;}
        // Is_Back is set before deadth so that deadth takes its run-animation branch.
        Is_Back = true;
        deadth();
        shader.SetActive(false);
        // Moves up 8 units per second for about 2 seconds, about 16 units; each
        // WaitForSeconds(Time.deltaTime) waits roughly a frame, and the loop stops if the object
        // is deactivated.
        float runtime = 2;
       while(runtime > 0)
        {
            if(!gameObject.activeSelf)
            { yield break; }

            transform.Translate(Vector2.up *8* Time.deltaTime);
            runtime -= Time.deltaTime;
            yield return new WaitForSeconds(Time.deltaTime);
        }
    }

    public override bool Find_enemy()
    {
        if(Has_Skill)
        {            
            // Detection uses find_Size shrunk by 2 on x, since Vector2.left is (-1,0): a (10,2)
            // size detects in (8,2), while Light_line_skill damages in the full box.
            Collider2D collider = Physics2D.OverlapBox((Vector2)transform.position + find_cube_center, find_Size+Vector2.left*2,0,
           LayerMask.GetMask(new string[] { "Team_" + Enemy_team.ToString() }));
            if (collider != null)
            {
                Has_Skill = false;
                Cur_skill_time = Skill_time;
                Change_State(state_name.Other);
                StartCoroutine(Delay_skill());
                // A final attack of 50 gives 10 per beam tick.
                skill_damage = Data.Get_Final().Attack_Value.Value / 5;
                return true;
            }
            return false;
        }
        // Once the beam is spent, the nearest enemy is searched in a circle of find_enemy_range.
        Collider2D[] cls = Physics2D.OverlapCircleAll(transform.position, find_enemy_range, LayerMask.GetMask(new string[] { "Team_" + Enemy_team.ToString() }));
      
        // State is set to find_build first and replaced by find_Enemy only when a collider is
        // found.
        Change_State(state_name.find_build);
      
        if (cls.Length != 0)
        {
            Change_State(state_name.find_Enemy);

            Target = cls[0].transform.position;
            float distance = float.MaxValue;
            foreach (Collider2D item in cls)
            {
                float distance_cur = Vector2.Distance(item.transform.position, transform.position);

                if (distance_cur < distance)
                {
                    Target = item.transform.position;
                    distance = distance_cur;
                }                   
                                   
            }         
            
            Target_To_direct();
            // Within 1 unit of the nearest target it enters battel and sets target_active for
            // Attack_Action.
            if (distance <= 1)
            {
                target_active = true;
                Change_State(state_name.battel);
            }
            return true;

        }
        else
        {         
            return false;
        }
    }

    /// <summary>
    /// Empty override, so impacts on this character skip the base behaviour.
    /// </summary>
    public override void start_Impact(float Impact_distance)
    {
    }

  
    public override void Enter_Other_State()
    {
        base.Enter_Other_State();
        if (Is_ready == true)
        {
            Light_line_skill();
        }
    }

    /// <summary>
    /// 光线自带
    /// </summary>
    public void Light_line_skill()
    {
        // Counts down by frame time per call; at expiry it stops the audio, returns to Idle and
        // find_build and hides the beam parts.
        Cur_skill_time -= Time.deltaTime;
        if (Cur_skill_time <=0)
        {
            entity_audio.audiosource.Stop();
            anim.ChangeState(CharacterState.Idle);
            Change_State(state_name.find_build);
            Lighy_line_sprite.SetActive(false);
            Lighy_line_end.SetActive(false);
            return;
        }
        entity_audio.Play_loop_audio();
        // Damage lands only on frames divisible by 20. Called every frame at 60 fps, that is 3
        // ticks a second, so a 4 s Skill_time gives about 12 ticks of skill_damage to each enemy
        // tagged Solider or shoot in the box.
        if(Time.frameCount %20 == 0)
        {
            Collider2D[] colliders = Physics2D.OverlapBoxAll((Vector2)transform.position + find_cube_center, find_Size, 0,
            LayerMask.GetMask(new string[] { "Team_" + Enemy_team.ToString() }));
            foreach (Collider2D item in colliders)
            {
                if (item.tag == "Solider" || item.tag == "shoot")
                {
                    if (item.TryGetComponent<Health>(out Health h))                    
                    { h.Damage_Owner(skill_damage); }
                    
                }
            }
        }
     
    }

    /// <summary>
    /// 光线追踪
    /// </summary>
    public void follow_aim()
    {
        // Locks onto one Health: with none held it picks the nearest enemy within skill_rage,
        // points Light_line at it and, on every 20th frame, drops the target when Damage_Owner
        // returns true.
        Cur_skill_time -= Time.deltaTime;

        if (Cur_skill_time <= 0)
        {
            // At expiry find_enemy_range is set back to nor_find_rage.
            find_enemy_range = nor_find_rage;
            anim.ChangeState(CharacterState.Idle);
            Change_State(state_name.find_build);
            Light_line.SetPosition(1, Vector3.zero);
            return;
        }
        if(Aim_Target == null)
        {
            Collider2D[] aims = Physics2D.OverlapCircleAll((Vector2)transform.position, skill_rage, LayerMask.GetMask(new string[] { "Team_" + Enemy_team.ToString() }));
            if (aims.Length != 0)
            {
                Collider2D aim = aims[0];
                float aimdistance = float.MaxValue;

                foreach (Collider2D item in aims)
                {
                    float d = Vector2.Distance(item.transform.position, transform.position);
                    if (d < aimdistance)
                    {
                        aim = item;
                        aimdistance = d;
                    }
                }
                Aim_Target = aim.GetComponent<Health>();
            }
            if (Aim_Target == null)
            { return; }
         
        }
         
        // Position 1 is set to the offset from this character to the target.
        Light_line.SetPosition(1, Aim_Target.transform.position - transform.position);
        if (Time.frameCount %20 == 0 && Aim_Target != null &&  Aim_Target.Damage_Owner(skill_damage))
        {
            Debug.Log("kill");
            Aim_Target = null;
            Light_line.SetPosition(1, Vector3.zero);
        }
    }


    public override void Attack_Action()
    {
        // Hits every enemy collider within attack_size around Target, not just the nearest.
        Collider2D[] cl = Physics2D.OverlapCircleAll(Target, attack_size, LayerMask.GetMask(new string[] { "Team_" + Enemy_team.ToString() }));

        if (cl.Length != 0)
        {
            Attack_last_time = Time.time;
            Attack_cd = Data.Get_Final().Attack_CD.Value;
            foreach (Collider2D item in cl)
            {
                if (item.TryGetComponent<Health>(out Health h))
                {
                    h.Owner?.start_Impact(1);
                    // A true result from Damage_Owner clears target_active, as does finding no
                    // collider, so Find_enemy has to locate a new target.
                    if (h.Damage_Owner(Data.Get_Final().Attack_Value.Value))
                    {
                        target_active = false;
                    }

                }
            }
        }
        else
        {
            target_active = false;
        }
    }

    public override void deadth()
    {
        Lighy_line_sprite.SetActive(false);
        Lighy_line_end.SetActive(false);
        // On a retreat the run animation plays while currentState is set to Die directly.
        if (Is_Back)
        {
            anim.ChangeState(CharacterState.Run);
            anim.currentState = CharacterState.Die;
        }
        else
        anim.ChangeState(CharacterState.Die);

        base.deadth();
    }

    private void OnDrawGizmosSelected()
    {
        // Draws the full damage box, not the narrower detection box.
        Gizmos.DrawWireCube((Vector2)transform.position + find_cube_center, find_Size);
    }
}
