/*
 * A commander that keeps a field of 军屯 plots around it. On a timer it places plots at free random
 * spots, up to Stack_limit. It walks to the nearest plot and attacks it, and each kill pays 20
 * coin and puts the plot object into Stack_queue for reuse. While no plots exist it stands idle
 * and attacks Team_2 units in range instead. Stack_list, Stack_queue and Had_Taget are shared by
 * Update, the attack handlers and the "Clear_All_Stack" event, which destroys every listed plot.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

public class Commander_DengAi : Commander_Base
{
    public List<Character_Stack_Build> Stack_list;
    public Queue<Character_Stack_Build> Stack_queue;
    public float Spawn_Build_time;

    public float Last_Spawn_time;
    public bool Is_Idle;
    public bool Had_Taget;
    public int Stack_limit;
    public override void inite_Action()
    {
        base.inite_Action();
        Last_Spawn_time = Time.time;
        Stack_queue = new Queue<Character_Stack_Build>();
        Stack_list = new List<Character_Stack_Build>();
        // Removing before adding keeps one subscription even if inite_Action runs again on the
        // same object.
        SigleManger<EventManager>.instatnce.RemoveEvent("Clear_All_Stack", Clear_All_Stack);
        SigleManger<EventManager>.instatnce.AddEvent("Clear_All_Stack", Clear_All_Stack);
        anim.ChangeState(CharacterState.Idle);
    }
    void OnDestroy()
    {
        SigleManger<EventManager>.instatnce.RemoveEvent("Clear_All_Stack", Clear_All_Stack);
    }
    /// <summary>
    /// Spawning is tried every frame. The idle enemy check runs only on every 20th frame, while the
    /// plot chase runs every frame.
    /// </summary>
    public override void Update()
    {
        Spawn_Stack_Build();
        Is_Idle = Stack_list.Count == 0 ? true : false;
        if (Is_Idle)
        {
            if (Time.frameCount % 20 == 0)
            {

                if (Physics2D.OverlapCircle(this.transform.position, Data.attack_rage, LayerMask.GetMask("Team_" + 2)) != null)
                {
                    attack_find();
                }
                else
                {
                    anim.ChangeState(CharacterState.Idle);
                }
            }
        }
        else
        {
            if (!Had_Taget)
            {
                Find_Stack();
            }
            // Target is the position chosen by Find_Stack. Within attack range the attack
            // animation is requested, otherwise the commander walks toward it.
            if (Vector2.Distance(this.transform.position, Target) < Data.attack_rage)
            {
                attack_find();
            }
            else
            {
                Move();
            }
        }
    }

    public override void attack_find()
    {
        // This only requests the Attack animation and does not stamp Attack_last_time, which
        // Attack_Action does. Example: attack_cd 1.5 and last attack at 10 allow the next swing
        // after 11.5.
        if (Time.time > Attack_last_time + Data.attack_cd)
        {
            anim.ChangeState(CharacterState.Attack);
        }
    }
    public override void Attack_Action()
    {
        if (Is_Idle)
        {
            // Idle branch: hits the first Team_2 collider within attack range, and the cooldown
            // restarts only if something was hit.
            var collider = Physics2D.OverlapCircle(this.transform.position, Data.attack_rage, LayerMask.GetMask("Team_" + 2));
            if (collider != null)
            {
                Attack_Action_enemy(collider);
                Attack_last_time = Time.time;
            }
        }
        else//kill stack
        {

            Attack_last_time = Time.time;
            // Plot branch: the cooldown restarts even if nothing is found. Only a "Stack"-tagged
            // Team_1 collider within 0.2 of Target is hit, and at most one per swing.
            var arr = Physics2D.OverlapCircleAll(Target, 0.2f, LayerMask.GetMask("Team_" + 1));
            foreach (var item in arr)
            {
                if (item.tag == "Stack")
                {
                    Attack_Action_stack(item);
                    return;
                }
                else
                {
                    continue;
                }
            }
            // No plot remains at Target, so the next Update picks a new one.
            Had_Taget = false;
            return;
        }
    }
    /// <summary>
    /// Cooldown-gated direct hit on an enemy that skips the attack animation.
    /// </summary>
    public void attack_find_enemy()
    {
        if (Time.time > Attack_last_time + Data.attack_cd)
        {
            var collider = Physics2D.OverlapCircle(this.transform.position, Data.attack_rage, LayerMask.GetMask("Team_" + 2));
            if (collider != null)
            {
                Attack_Action_enemy(collider);
                Attack_last_time = Time.time;
            }
        }
    }
    public void Attack_Action_enemy(Collider2D collider)
    {
        if (collider.TryGetComponent<Health>(out var health))
        {
            health.Damage_Owner(this.Data.damage);
        }
    }
    public void Find_Stack()
    {
        if (Stack_list.Count < 1)
        {
            return;
        }
        // Linear scan for the closest plot. Target starts at the first entry so it is set even
        // when every distance ties.
        float min_dis = float.MaxValue;
        Target = Stack_list[0].transform.position;
        foreach (var item in Stack_list)
        {
            if (Vector2.Distance(item.transform.position, this.transform.position) < min_dis)
            {
                Target = item.transform.position;
                Target_To_direct();
                min_dis = Vector2.Distance(item.transform.position, this.transform.position);
            }
        }
        Had_Taget = true;
    }
    public void Attck_Stack_find()
    {
    }
    public void Attack_Action_stack(Collider2D collider)
    {
        if (collider.TryGetComponent<Health>(out var health))
        {
            if (health.Damage_Owner(this.Data.damage))
            {
                // Damage_Owner returned true, so the plot died. Its owner object goes into the
                // queue, where Spawn_Stack_Build reuses it before spawning new ones.
                GameData_manager.Instance.Add_inside_Coin(20);
                Stack_queue.Enqueue(health.Owner as Character_Stack_Build);
                Had_Taget = false;
            }
        }
    }
    public void Clear_All_Stack()
    {
        Had_Taget = false;
        // Listed plots are destroyed after 0.1 s and the list is emptied. Plots already waiting in
        // Stack_queue are left there.
        foreach (var item in this.Stack_list)
        {
            item.Destroy_stack(0.1f);
        }
        this.Stack_list.Clear();
    }
    public Vector2 Find_Stack_pos()
    {
        Vector2 vector = Vector2.zero;
        // The int overload gives a whole x from -9 to -1.
        vector.x = Random.Range(-9, 0);
        vector.y = Random.Range(2.4f, -2.8f);
        // A spot within 0.2 of any Team_1 building or plot is rejected, and the search retries
        // recursively until a free spot comes up.
        var arr = Physics2D.OverlapCircleAll(vector, 0.2f, LayerMask.GetMask("Team_" + 1));
        foreach (var item in arr)
        {
            if (item.tag == "Build" || item.tag == "Stack")
            {
                return Find_Stack_pos();
            }
        }
        return vector;
    }
    public void Spawn_Stack_Build()
    {
        // With Stack_limit plots alive, nothing spawns and the timer is not reset.
        if (Stack_list.Count >= Stack_limit)
        {
            return;
        }
        // Example: Spawn_Build_time 5 and Last_Spawn_time 10 spawn on the first frame after 15.
        if (Time.time > Spawn_Build_time + Last_Spawn_time)
        {
            Vector2 pos = Find_Stack_pos();
            if (Stack_queue.Count < 1)
            {
                // The queue is empty, so a fresh level-1 plot is created and parked hidden in the
                // queue. It then goes through the same dequeue path as a recycled one.
                var init = Spwan_Manager.Instance.Spwan_Build(pos, Build_name.军屯, 1) as Character_Stack_Build;
                if (init == null)
                {
                    // The spawn failed and the timer was not reset, so the next frame tries again.
                    return;
                }
                Stack_queue.Enqueue(init);
                init.gameObject.SetActive(false);
            }
            else Spwan_Manager.Instance.Update_solider_count(1);   // a harvested plot, counted out when cut, is counted in again

            var character = Stack_queue.Dequeue();
            character.gameObject.SetActive(true);
            // Inite_Stack runs before the move, and the plot is placed at the spot checked above.
            character.Inite_Stack();
            character.transform.position = pos;
            audio_play.Play_Auido("skill");
            if (character != null)
            {

                Stack_list.Add(character);
                character.Owner = this;
            }

            Last_Spawn_time = Time.time;
        }
    }


    public override void Pass_Skill()
    {
        base.Pass_Skill();
    }

    public override void End_Pass_Skill()
    {
        base.End_Pass_Skill();
    }
}
