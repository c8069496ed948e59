/*
 * A ranged commander that fires pooled arrows at Target. The "Enter_Car_State" event turns her
 * into a car with Car_Data stats, a larger collider, full health and a death event rerouted to
 * Back_Person. In car form she seeks and rams buildings, and pushes nearby non-building Team_2
 * bodies outward. Back_Person undoes the swap and restores her normal stats, animation and death
 * handler. Her passive places a defence tower built from the first enemy building data set.
 */
using UnityEngine;
using UnityEngine.Events;

public class Commander_Huangyueying : Commander_Base
{
    public Arrow arrow;

    public float hide_rage;

    public cmd_Data Car_Data;
    cmd_Data Oring_Data;

    public CharacterAnimator Car_anim;

    public Characher_Defand_Build build;
    public override void inite_Action()
    {
        base.inite_Action();
        // The starting stats are saved here so Back_Person can restore them after car form.
        Oring_Data = new cmd_Data(Data);

        Debug.Log("huangyueying");
        // Removing before adding keeps one subscription if inite_Action runs again.
        SigleManger<EventManager>.instatnce.RemoveEvent<float>("Enter_Car_State", Enter_Car_State);
        SigleManger<EventManager>.instatnce.AddEvent<float>("Enter_Car_State", Enter_Car_State);

        this.circleCollider.radius = 0.42f;
    }
    void OnDestroy()
    {
        SigleManger<EventManager>.instatnce.RemoveEvent<float>("Enter_Car_State", Enter_Car_State);
    }

    public override void attack_find()
    {
        // Within cooldown, an enemy at Target starts the Attack animation. With no enemy there she
        // falls back to searching.
        if (Time.time > Attack_last_time + Data.attack_cd)
        {
            var collider = Physics2D.OverlapCircle(Target, 0.2f, LayerMask.GetMask("Team_" + 2));
            if (collider)
            {
                Attack_last_time = Time.time;
                anim?.ChangeState(CharacterState.Attack);
            }
            else
            {
                Change_State(state_name.find_Enemy);
            }
        }
    }
    public override void Attack_Action()
    {
        Attack_last_time = Time.time;
        // The arrow is taken from the pool by its name, then launched from her position toward
        // Target with her current damage.
        SigleManger<PoolManager>.instatnce.Spwan_Arrow(arrow, arrow.name).Inite_arrow_comd(this.transform.position, 2, Target, Data.damage);
    }

    public void Enter_Car_State(float Duration)
    {
        // Duration is not used here. Car form lasts until the car's health runs out and
        // Back_Person runs.
        circleCollider.radius = 0.9f;
        Change_State(state_name.Other);
        Data = new cmd_Data(Car_Data);
        this.health.Max_health = Data.health;
        this.health.Cur_Health = Data.health;
        this.health.bar.Update_Bar(1f);
        // Death is rerouted so that losing the car's health reverts to the person instead of
        // killing the commander.
        this.health.dead_event.RemoveListener(deadth);
        this.health.dead_event.AddListener(Back_Person);
        Car_anim.gameObject.SetActive(true);
        Car_anim.ChangeState(CharacterState.Walk);
        anim.gameObject.SetActive(false);
    }
    public override void Enter_Other_State()
    {
        base.Enter_Other_State();
        // Building search and ram checks run on every 10th frame, while movement runs every frame.
        if (Time.frameCount % 10 == 0)
        {
            Find_Build();
            Attack_build();
        }
        Move();
    }
    public override void Move()
    {
        base.Move();
        if (cur_state == state_name.Other)
        {
            // Only in car form, every non-building Team_2 collider within hide_rage is moved along
            // its offset from her. The push grows with distance. Example: 2 units away, speed 3
            // and deltaTime 0.02 move it 0.12 farther out.
            var arr = Physics2D.OverlapCircleAll(this.transform.position, hide_rage, LayerMask.GetMask("Team_" + 2));
            foreach (var item in arr)
            {
                if (item.tag == "Build")
                {
                    continue;
                }
                Vector2 direct = item.transform.position - base.transform.position;
                item.transform.Translate(direct * Data.speed * Time.deltaTime, Space.World);
            }
        }
    }

    public void Car_deadth()
    {
        this.circleCollider.enabled = false;
        cur_state = state_name.Death;
        Car_anim?.ChangeState(CharacterState.Die);
    }
    public void Back_Person()
    {
        Data = new cmd_Data(Oring_Data);
        this.audio_play.Play_Auido("death");
        this.circleCollider.radius = 0.44f;
        this.health.Max_health = Data.health;
        this.health.Cur_Health = Data.health;
        // Listeners are swapped back before the state resets, so the next death kills her for
        // real.
        this.health.dead_event.RemoveListener(Back_Person);
        this.health.dead_event.AddListener(deadth);
        cur_state = state_name.find_Enemy;
        // Other objects get the "Cancel_lock" event when car form ends.
        SigleManger<EventManager>.instatnce.InvokEvent("Cancel_lock");
        Car_anim.gameObject.SetActive(false);
        anim.gameObject.SetActive(true);
    }

    public override void Pass_Skill()
    {
        base.Pass_Skill();
        var cur_build = Instantiate(build);
        // Uses the 防御塔 entry of the first enemy building data set, wrapped in a new Build_Value,
        // for a level-1 tower placed at x = -8.
        Build_Value build_Value = new Build_Value(Mana_manager.Instance.enemy_build_data.enemy_Build_Datas[0].build_Values.Find(i => i.build_Name == Build_name.防御塔));
        cur_build.Inite_Main_Build(1, enemy_buid, build_Value);
        cur_build.transform.position = Vector3.left * 8f;
    }


    public void Attack_build()
    {
        // Gated by cooldown and range. The ram itself only starts the car's Attack animation, and
        // damage comes from Car_Attack_Action.
        if (Time.time < Attack_last_time + Data.attack_cd)
            return;

        if (Vector2.Distance(this.transform.position, Target) < Data.attack_rage)
        {
            Attack_last_time = Time.time;
            Car_anim.ChangeState(CharacterState.Attack);
        }
    }
    public void Car_Attack_Action()
    {
        // Every "Build"-tagged Health within 0.1 of Target takes full damage, so several
        // overlapping buildings can all be hit.
        var arr = Physics2D.OverlapCircleAll(Target, 0.1f, LayerMask.GetMask("Team_" + 2));
        foreach (var item in arr)
        {
            if (item.tag != "Build")
                continue;
            if (item.TryGetComponent<Health>(out var health))
            {
                health.Damage_Owner(Data.damage);
            }
        }
    }

    public override void deadth()
    {
        base.deadth();
    }
}
