/*
 * Base behaviour for a commander unit. Inite_Commander copies card data, joins the Release_Skill
 * event and wires the attack-end callback. After that, Update runs a state machine that walks
 * toward enemy defences, searches for Team_2 enemies every tenth frame and attacks through the
 * animator. Change_State refuses to leave Death, and deadth unhooks the event, ends the passive
 * and shows the commander's card on the panel again. cmd_skill, Pass_Skill, End_Pass_Skill and
 * Enter_Other_State are empty hooks for subclasses.
 */
using UnityEngine;

public class Commander_Base : MonoBehaviour
{
    public Commander_name cmd_name;
    public Skill_name skill_name;
    public Vector2 Direct;
    public float Hid_rage;
    public Vector2 hid_offset;
    public cmd_Data Data;
    public Team_Build enemy_buid;
    public Vector2 Target;
    public state_name cur_state;
    public float find_enemy_range;
    public float Attack_last_time;

    public Health health;
    public Card_Base Card_Owner;

    public CharacterAnimator anim;
    public CircleCollider2D circleCollider;
    public Entity_Audio audio_play;

    public float exter_health;

    public bool inites,target_active;
    public Commander_Base()
    {

    }
    /// <summary>
    /// Copies only names, health, animator and collider references; other fields keep their
    /// defaults.
    /// </summary>
    public Commander_Base(Commander_Base CMD_Data)
    {
        cmd_name = CMD_Data.cmd_name;
        skill_name = CMD_Data.skill_name;
        health= CMD_Data.health;
        anim = CMD_Data.anim;
        circleCollider= CMD_Data.circleCollider;
    }

    public virtual void Inite_Commander(Cmd_Card_Data _data,Card_Base card)
    {
        cmd_name = _data.Name;
        circleCollider.enabled = true;
        Hid_rage = circleCollider.radius;
        hid_offset = circleCollider.offset;
        // A new cmd_Data is made, so changes during play do not write back into the card data.
        Data = new cmd_Data(_data.Cmd_data);
        Card_Owner = card;
        skill_name = _data.skill_name;
        enemy_buid = SigleManger_Mono<Battal_manager>.Instance.enemybuild;
        gameObject.layer = LayerMask.NameToLayer("Team_1");
        // Removing before adding keeps a single subscription when the same commander is
        // initialised again.
        SigleManger<EventManager>.instatnce.RemoveEvent("Release_Skill",Release_Skill);
        SigleManger<EventManager>.instatnce.AddEvent("Release_Skill", Release_Skill);
        // Health is the data value plus exter_health, so 100 plus 20 gives 120.
        health.Inite_health_cmd(Data.health+exter_health);
        Pass_Skill();
        inite_Action();
        inites = true;
    }

    public virtual void inite_Action()
    {
        anim.attack_end.RemoveAllListeners();
        anim.attack_end.AddListener(Attack_End);
    }

    public virtual void Update()
    {
        if (!inites)
        {
            return;
        }
        // Death and Impact states do nothing, so a dead commander stops moving and attacking.
        switch (cur_state)
        {
            case state_name.find_build:

                if (Time.frameCount % 10 == 0)
                    if (Find_enemy())
                        break;
                if (Time.frameCount % 10 == 0)
                    Find_Build();
                Move();
                break;
            case state_name.find_Enemy:
                if (Time.frameCount % 10 == 0)
                    Find_enemy();
                Move();
                break;
            case state_name.battel:
                attack_find();
                break;
            case state_name.Other:
                Enter_Other_State();
                break;
            case state_name.Death:
                break;
            case state_name.Impact:
                break;
        }
    }

    public void Change_State(state_name state)
    {
        // Once in Death no other state can be entered, which freezes the state machine after
        // deadth.
        if (cur_state == state||cur_state== state_name.Death)
        {
            return;
        }
        cur_state = state;
    }

    //技能发动
    public void Release_Skill()
    {
        cmd_skill();
    }
    public virtual void cmd_skill()
    {

    }


    public virtual void Enter_Other_State()
    {

    }



    public void Find_Build()
    {
        if (enemy_buid == null)
            return;
        float dis=Vector2.Distance(transform.position, enemy_buid.transform.position);
        Target = enemy_buid.transform.position;
        if(enemy_buid.defand_Build_list.Count < 1)
        {
            Target_To_direct();
            return;
        }
        foreach (var item in enemy_buid.defand_Build_list)
        {
            // Starts from the distance to the base and takes an active defence only when it is
            // closer. With the base at 10 and defences at 6 (active) and 4 (inactive), Target
            // becomes the one at 6.
            if(Vector2.Distance(item.transform.position, transform.position)<dis&&item.IsAcative)
            {
                Target = item.transform.position;
                dis = Vector2.Distance(Target, transform.position);
            }
        } 
        Target_To_direct();
    }

    private void OnDrawGizmosSelected()
    {
        Gizmos.DrawWireSphere(transform.position, find_enemy_range);
    }

    public virtual bool Find_enemy()
    {
        // Enemies are looked up on the fixed Team_2 layer, matching the Team_1 layer set in
        // Inite_Commander.
        var enemies = Physics2D.OverlapCircleAll(transform.position, find_enemy_range, LayerMask.GetMask("Team_" + 2));
        Change_State(state_name.find_build);
        if (enemies.Length > 0)
        {
            Change_State(state_name.find_Enemy);
            float dis = float.MaxValue;
            Target = enemies[0].transform.position;
            foreach (var item in enemies)
            {
                if (Vector2.Distance(item.transform.position, transform.position) < dis)
                {
                    Target = item.transform.position;
                    Target_To_direct();
                    dis = Vector2.Distance(item.transform.position, transform.position);
                }
            } 
            // Returns true whenever any enemy is in range; battle starts only when the nearest one
            // is within attack_rage.
            if (dis <= Data.attack_rage)
            {
                Change_State(state_name.battel);
            }
            return true;
        }
        return false;
    }


    public void Target_To_direct()
    {
        // The 0.1 margin makes the commander stop just inside attack_rage, so the range test in
        // Find_enemy passes next time.
        if (Vector2.Distance(Target, transform.position) < Data.attack_rage - 0.1f)
        {
            Direct = Vector3.zero;
            return;
        }
        Direct = (Target - (Vector2)transform.position).normalized;
    }

    public virtual void attack_find()
    {
        if (Time.time > Attack_last_time + Data.attack_cd)
        {
            anim?.ChangeState(CharacterState.Attack);
        }
    }
    public virtual void Attack_Action()
    {
        // Damage lands only if a Team_2 collider is within 0.2 of Target; otherwise the search is
        // rerun.
        var ob = Physics2D.OverlapCircle(Target,0.2f, LayerMask.GetMask("Team_" + 2));
        if(ob != null)
        {
            if (ob.TryGetComponent<Health>(out Health hc))
            {
                Attack_last_time = Time.time;
                if (hc.Damage_Owner(Data.damage))
                {
                    Find_enemy();
                }
            }
        }
        else
        {
            Find_enemy();
        }

    }



    public virtual void Attack_End()
    {
        // Registered on anim.attack_end in inite_Action. Without an active target, or once Target
        // is beyond attack_rage, the commander goes back to walking.
        if (!target_active)
        {
            Change_State(state_name.find_build);
            return;
        }
        if(Vector2.Distance(Target,transform.position)>Data.attack_rage)
        {
            Change_State(state_name.find_build);
            target_active = false;
        }
    }

    public void Model_Flip()
    {
        // With Direct.x exactly 0 the scale is left unchanged, so the last facing is kept; the
        // negative branch gives an x scale of -1.
        if (Direct.x > 0)
        {
            transform.localScale = Vector3.one;
        }
        if (Direct.x < 0)
        {
            transform.localScale = Vector3.one+Vector3.left*2;
        }
    }


    public virtual void Move()
    {
        anim?.ChangeState(CharacterState.Walk);
        Model_Flip();
        transform.Translate(Direct * Data.speed * Time.deltaTime);
    }

    //重新搜索敌人
    public virtual void refind_enemy()
    {
    Find_enemy(); 
    }


    //死亡
    public virtual void deadth()
    {
        SigleManger_Mono<Commander_Panel>.Instance.Show_Comd_Card(cmd_name);
        // Leaving the event means Release_Skill broadcasts no longer reach a dead commander.
        SigleManger<EventManager>.instatnce.RemoveEvent("Release_Skill",Release_Skill);
        End_Pass_Skill();
        circleCollider.enabled = false;
        Change_State(state_name.Death);
        anim?.ChangeState(CharacterState.Die);
    }
    public void destroy_commder()
    {
        gameObject.SetActive(false);
    }

    public virtual void Pass_Skill()
    {

    }

    public virtual void End_Pass_Skill()
    {

    }
}
