/*
 * A splitting monkey. On the original, its own attacks and every hurt event spawn a clone near it.
 * Each clone is rewired through Inite_monkey to have 20% health and no hurt spawning. When a clone
 * attacks, it heals the original by 5% of the original's final health, unless the original is
 * dead.
 */
using UnityEngine;
using UnityEngine.Events;
public class Character_Monkey_King : Character_Base
{
    public float attack_value;
    public Data_LV attack_lv;
    /// <summary>
    /// A separate UnityEvent from the base attack_event; it carries either the spawn listener or a
    /// clone's heal callback.
    /// </summary>
    public UnityEvent Attack_event;
    private float heal_value;
    public override void Inite_character(int team, Team_Build _enemy_buid, Charater_Item_Data data, Data_Add addbuff = null)
    {
        base.Inite_character(team, _enemy_buid, data, addbuff);
        // Computed once at setup. For example, final health 1000 gives 50 healing per clone
        // attack.
        heal_value = Data.Get_Final().Health_Value.Value * 0.05f;
        Attack_event.RemoveAllListeners();
        Attack_event.AddListener(Spwan_Monkey);
        health.Hurt_event.RemoveAllListeners();
        health.Hurt_event.AddListener(Spwan_Monkey);
    }
    /// <summary>
    /// This replaces the spawn listeners that Inite_character registered, so clones never spawn
    /// more monkeys. With final health 1000, a clone starts at 200.
    /// </summary>
    public void Inite_monkey(UnityAction attack_event)
    {
        health.Inite_health(Data.Get_Final().Health_Value.Value * 0.2f);
        health.Hurt_event.RemoveAllListeners();
        Attack_event.RemoveAllListeners();
        Attack_event.AddListener(attack_event);
    }
    public void Spwan_Monkey()
    {
        // Random offset of up to 0.5 on each axis around the spawner.
        Vector2 dirct = Vector2.right * Random.Range(-0.5f,0.5f) + (Vector2.up * Random.Range(-0.5f,0.5f));
        Character_Base moneky = SigleManger_Mono<Spwan_Manager>.Instance.Spawn_Character_return((Vector2)transform.position + dirct, Character_Name.孙悟空, Team, new Data_Add("newmonkey", 0, 0, -1, 0, 0,0));
        if (moneky == null)
        {
            return;

        }
        (moneky as Character_Monkey_King).Inite_monkey(() =>
        {
            if (!Is_dead)
            {
                health.Heal_Owner(heal_value);
            }
        });
    }
    public override void Attack_Action()
    {
        Collider2D target = Physics2D.OverlapCircle(Target, attack_size, LayerMask.GetMask("Team_" + Enemy_team.ToString()));
        if (target != null)
        {

            if (target.TryGetComponent<Health>(out Health health))
            {
                Attack_last_time = Time.time;
                Attack_cd = Data.Get_Final().Attack_CD.Value;
                // Fired before damage, so a spawn or heal happens even when this hit kills the
                // target.
                Attack_event.Invoke();
                if (health.Damage_Owner(Data.Get_Final().Attack_Value.Value))
                {
                    target_active = false;
                }
            }
        }
        else
        {
            target_active = false;
        }
    }
}
