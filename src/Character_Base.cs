/*
 * Runs one unit's behaviour as a state machine driven from Update once Inite_character has set
 * IsInite. A fresh unit walks toward the nearest active enemy defence building or the enemy main
 * building, and every tenth frame it checks for enemies on the enemy team's layer; it walks to the
 * nearest one and attacks once within attack_rage. The attack animation's frame event deals the
 * damage, and its end event picks the next state. Knockback, timed buffs, freezing and death break
 * into this cycle. Death or leaving returns the object to the pool under its name and updates
 * Spwan_Manager's count and active list.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// 士兵和玩家建筑的基类
/// </summary>
public class Character_Base : MonoBehaviour
{
    [Header("数据")]
    public Charater_Item_Data Data;
    public int Team;
    public int Enemy_team;
    public Team_Build enemy_buid;
    public state_name cur_state;
    public bool IsInite;
    public bool Is_dead;

    [Header("属性")]
    public float speed;
    public float attack_rage;
    public float find_enemy_range;
    public float attack_size = 0.2f;
    public float Attack_cd;
    public float Attack_last_time;

    [Header("目标")]
    public Vector2 Target;
    public Vector2 Direct;
    public bool target_active;

    [Header("避让")]
    public Vector2 hide_offset;
    public float Hid_rage;
    public string Pass_Tag;

    [Header("组件")]
    public CharacterAnimator anim;
    public Health health;
    public Entity_Audio entity_audio;
    public SpriteRenderer Model_sprite;
    public CircleCollider2D circleCollider2D;
    public UnityEvent attack_event = new UnityEvent();

    // 击退持续时间、死亡动画播放多久后回对象池
    private const float Impact_time = 0.2f;
    private const float Death_time = 1f;
    private Vector2 Impact_direct;
    private float Impact_speed;
    private float Impact_end_time;

    /// <summary>
    /// 从对象池取出或新生成后调用：数据复制一份，增益只加在这个单位身上。
    /// </summary>
    public virtual void Inite_character(int team, Team_Build _enemy_buid, Charater_Item_Data data, Data_Add addbuff = null)
    {
        // The copy keeps buffs off the shared template data, so other units built from it are not
        // changed.
        Data = new Charater_Item_Data(data);
        if (addbuff != null)
        {
            Data.Add_Buff(addbuff);
        }
        Team = team;
        // Only teams 1 and 2 are handled: any team other than 1 gets team 1 as its enemy.
        Enemy_team = team == 1 ? 2 : 1;
        enemy_buid = _enemy_buid;
        // 本方层名 "Team_<n>"，敌方按这个层来找它
        gameObject.layer = LayerMask.NameToLayer("Team_" + team.ToString());

        var final = Data.Get_Final();
        speed = final.Speed.Value;
        attack_rage = final.Attack_Rage.Value;
        // 索敌范围是预制体上的视野，至少要够到攻击范围
        if (find_enemy_range < attack_rage)
        {
            find_enemy_range = attack_rage;
        }
        Attack_cd = final.Attack_CD.Value;
        // Health is given the final value with this unit's buffs included.
        health.Inite_health(final.Health_Value.Value);
        circleCollider2D.enabled = true;

        // 对象池复用时清掉上一条命留下的监听
        attack_event.RemoveAllListeners();
        anim.attack_end.RemoveAllListeners();
        // attack_end keeps exactly one Attack_End listener, however often the unit is reused.
        anim.attack_end.AddListener(Attack_End);

        Is_dead = false;
        target_active = false;
        Direct = Vector2.zero;
        cur_state = state_name.find_build;
        // Find_Build sets the first Target and Direct, so the unit moves on its first frame.
        Find_Build();
        IsInite = true;
    }

    /// <summary>
    /// 索敌每 10 帧一次，移动每帧都走。
    /// </summary>
    public virtual void Update()
    {
        if (!IsInite)
        {
            return;
        }
        switch (cur_state)
        {
            case state_name.find_build:
                // On frames divisible by 10, finding an enemy skips this frame's Move. If no enemy
                // is found, the route to a building is also refreshed. On all other frames the
                // unit only moves.
                if (Time.frameCount % 10 == 0)
                    if (Find_enemy())
                        break;
                if (Time.frameCount % 10 == 0)
                    Find_Build();
                Move();
                break;
            case state_name.find_Enemy:
                Move();
                if (Time.frameCount % 10 == 0)
                    Find_enemy();
                break;
            case state_name.battel:
                attack_find();
                break;
            case state_name.Other:
                Enter_Other_State();
                break;
            case state_name.Impact:
                Impact_back();
                break;
            case state_name.Death:
                break;
        }
    }

    public void Change_State(state_name state)
    {
        // 死亡后状态不再改变，直到重新初始化
        if (cur_state == state || cur_state == state_name.Death)
        {
            return;
        }
        cur_state = state;
    }

    /// <summary>
    /// 在索敌范围内找最近的敌人（士兵或建筑），走过去；进入攻击范围就开打。
    /// </summary>
    public virtual bool Find_enemy()
    {
        Collider2D[] hits = Physics2D.OverlapCircleAll(transform.position, find_enemy_range, LayerMask.GetMask("Team_" + Enemy_team.ToString()));
        // The state drops to find_build first, so a unit that loses every enemy goes back to
        // seeking buildings; after death, Change_State ignores both steps.
        Change_State(state_name.find_build);
        if (hits.Length != 0)
        {
            Change_State(state_name.find_Enemy);
            float targetdis = float.MaxValue;
            // Starting from hits[0] and float.MaxValue leaves Target at the nearest collider. For
            // example, hits at 3 and 1.5 units leave the one at 1.5.
            Target = hits[0].transform.position;
            foreach (Collider2D hit in hits)
            {
                float temp = Vector2.Distance(hit.transform.position, transform.position);
                if (temp < targetdis)
                {
                    Target = hit.transform.position;
                    targetdis = temp;
                }
            }
            Target_To_direct();
            // Reaching attack range sets target_active and enters battel, where Update runs only
            // attack_find.
            if (targetdis <= attack_rage)
            {
                target_active = true;
                Change_State(state_name.battel);
            }
            return true;
        }
        return false;
    }

    /// <summary>
    /// 走向最近的还在的敌方防御建筑；没有更近的就走向敌方主城。
    /// </summary>
    public void Find_Build()
    {
        if (enemy_buid == null)
        {
            return;
        }
        Target = enemy_buid.transform.position;
        float dis = Vector2.Distance(transform.position, Target);
        foreach (var item in enemy_buid.defand_Build_list)
        {
            float temp = Vector2.Distance(item.transform.position, transform.position);
            // Only active defence buildings nearer than the current best replace it, so with none
            // of them the main building stays the target.
            if (item.IsAcative && temp < dis)
            {
                Target = item.transform.position;
                dis = temp;
            }
        }
        Target_To_direct();
    }

    //重新搜索敌人
    public virtual void refind_enemy()
    {
        Find_enemy();
    }

    public virtual void Target_To_direct()
    {
        // 离目标不到攻击范围就停下
        if (Vector2.Distance(Target, transform.position) < attack_rage - 0.1f)
        {
            Direct = Vector2.zero;
            return;
        }
        // Direct is normalized, so speed alone sets the units per second in Move.
        Direct = (Target - (Vector2)transform.position).normalized;
    }

    public void Model_Flip()
    {
        if (Direct.x > 0)
        {
            transform.localScale = Vector3.one;
        }
        if (Direct.x < 0)
        {
            // Vector3.one plus two lefts gives (-1,1,1), which mirrors the model; a zero x keeps
            // the last facing.
            transform.localScale = Vector3.one + Vector3.left * 2;
        }
    }

    public virtual void Move()
    {
        anim?.ChangeState(CharacterState.Walk);
        Model_Flip();
        transform.Translate(Direct * speed * Time.deltaTime);
    }

    /// <summary>
    /// 冷却到了就播攻击动画，伤害在动画帧事件 Attack_Action 里结算。
    /// </summary>
    public virtual void attack_find()
    {
        // With Attack_cd 1 and the last hit at 10 s, the attack animation is requested again only
        // after 11 s.
        if (Time.time > Attack_last_time + Attack_cd)
        {
            anim?.ChangeState(CharacterState.Attack);
        }
    }

    /// <summary>
    /// 攻击动画的帧事件：打 Target 处 attack_size 范围内的一个敌人。
    /// </summary>
    public virtual void Attack_Action()
    {
        Collider2D target = Physics2D.OverlapCircle(Target, attack_size, LayerMask.GetMask("Team_" + Enemy_team.ToString()));
        if (target != null && target.TryGetComponent<Health>(out Health hc))
        {
            Attack_last_time = Time.time;
            // 每次出手都重新读冷却，增益下一刀就生效
            Attack_cd = Data.Get_Final().Attack_CD.Value;
            // A true result from Damage_Owner clears target_active, so Attack_End sends the unit
            // back to searching.
            if (hc.Damage_Owner(Data.Get_Final().Attack_Value.Value))
            {
                target_active = false;
            }
        }
        else
        {
            // A miss also clears it, and Attack_last_time stays unchanged, so the next swing is
            // not delayed.
            target_active = false;
        }
    }

    /// <summary>
    /// 攻击动画播完：目标死了或走远了就重新找，否则待机等冷却。
    /// </summary>
    public virtual void Attack_End()
    {
        // The unit also leaves battel when the stored Target position is farther than attack_rage
        // from where the unit now stands.
        if (!target_active || Vector2.Distance(Target, transform.position) > attack_rage)
        {
            target_active = false;
            Change_State(state_name.find_build);
        }
        anim?.ChangeState(CharacterState.Idle);
    }

    //其他状态，由子类实现（远程、技能）
    public virtual void Enter_Other_State()
    {
    }

    /// <summary>
    /// 被击退：朝自己家的方向（1 队向左，2 队向右）在 Impact_time 内退 Impact_distance。
    /// </summary>
    public virtual void start_Impact(float Impact_distance)
    {
        if (Is_dead)
        {
            return;
        }
        Impact_direct = Team == 1 ? Vector2.left : Vector2.right;
        // A distance of 1 over the 0.2 s Impact_time gives a speed of 5 units per second.
        Impact_speed = Impact_distance / Impact_time;
        Impact_end_time = Time.time + Impact_time;
        target_active = false;
        // 打断攻击动画，免得动画结束事件把状态改回去
        anim?.ChangeState(CharacterState.Idle);
        Change_State(state_name.Impact);
    }

    public void Impact_back()
    {
        // When the time is up, the unit goes back to seeking buildings rather than to its previous
        // state.
        if (Time.time >= Impact_end_time)
        {
            Change_State(state_name.find_build);
            return;
        }
        transform.Translate(Impact_direct * Impact_speed * Time.deltaTime);
    }

    /// <summary>
    /// 限时增益：加到这个单位自己的数据上，时间到移除。冷却在下次出手时重新读取。
    /// </summary>
    public void Add_Buff_Solider(Data_Add buff, float time)
    {
        if (Is_dead)
        {
            return;
        }
        Data.Add_Buff(buff);
        // Only speed is copied out at once; attack_rage keeps its value, and Attack_cd is read
        // again at the next hit.
        speed = Data.Get_Final().Speed.Value;
        StartCoroutine(Remove_Buff_delay(buff, time));
    }

    private IEnumerator Remove_Buff_delay(Data_Add buff, float time)
    {
        yield return new WaitForSeconds(time);
        // Speed is recomputed from whatever buffs remain after this one is removed.
        Data.Remove_Buff(buff);
        speed = Data.Get_Final().Speed.Value;
    }

    //战斗结束，单位停下
    public void Forzen()
    {
        // Clearing IsInite makes Update return at once, so no state runs until the next
        // Inite_character.
        IsInite = false;
        Direct = Vector2.zero;
        anim?.ChangeState(CharacterState.Idle);
    }

    /// <summary>
    /// 血量归零时由 Health 调用：只死一次，播死亡动画，过 Death_time 回对象池。
    /// </summary>
    public virtual void deadth()
    {
        if (Is_dead)
        {
            return;
        }
        Is_dead = true;
        target_active = false;
        // Disabling the collider takes the body out of enemy overlap searches at once.
        circleCollider2D.enabled = false;
        Change_State(state_name.Death);
        anim?.ChangeState(CharacterState.Die);
        SigleManger_Mono<Spwan_Manager>.Instance.Update_solider_count(-1);
        SigleManger_Mono<Spwan_Manager>.Instance.Active_Character.Remove(this);
        Death_event();
        StartCoroutine(Death_delay());
    }

    private IEnumerator Death_delay()
    {
        yield return new WaitForSeconds(Death_time);
        Retrun_pool();
    }

    //死亡时的额外效果，子类重写
    public virtual void Death_event()
    {
    }

    /// <summary>
    /// 离场回对象池（池名就是生成时起的名字）。没死就离场的（坤坤自爆）也从计数里减掉。
    /// </summary>
    public void Retrun_pool()
    {
        // Is_dead makes the count drop only once, whether the unit died or left alive; the list
        // removal and the push run either way.
        if (!Is_dead)
        {
            Is_dead = true;
            SigleManger_Mono<Spwan_Manager>.Instance.Update_solider_count(-1);
        }
        SigleManger_Mono<Spwan_Manager>.Instance.Active_Character.Remove(this);
        // The object's name is the pool key, so it must not change while the unit is out of the
        // pool.
        SigleManger<PoolManager>.instatnce.PushObj(this, gameObject.name);
    }
}
