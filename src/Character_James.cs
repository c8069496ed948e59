/*
 * A melee character whose first successful strike knocks both itself and the struck unit back.
 * Attack_Action damages the nearest enemy health at Target and remembers that health's owner. It
 * then fires attack_event, whose one-shot listener applies the knockback and unsubscribes itself,
 * so only the first strike has the effect.
 */
using UnityEngine;
using UnityEngine.Events;


public class Character_James : Character_Base
{
    public float Impact_value;
    /// <summary>
    /// Holds the owner of the last struck health. It is kept when a later target has no owner, so
    /// the rider can act on an earlier unit.
    /// </summary>
    private Character_Base Impact_object;
    public override void Inite_character(int team, Team_Build _enemy_buid, Charater_Item_Data data, Data_Add addbuff = null)
    {
        base.Inite_character(team, _enemy_buid, data, addbuff);
        attack_event.AddListener(attack_action_rider);
    }
    public override void Attack_Action()
    {
        Attack_last_time = Time.time;
        Collider2D target = Physics2D.OverlapCircle(Target, attack_size, LayerMask.GetMask("Team_" + Enemy_team.ToString()));
        if (target != null)
        {
            if (target.TryGetComponent<Health>(out Health health))
            {
                if(health.Owner != null)
                {
                    Impact_object = health.Owner;
                }
                Attack_cd = Data.Get_Final().Attack_CD.Value;
                if (health.Damage_Owner(Data.Get_Final().Attack_Value.Value))
                {
                    entity_audio.Play_Auido("kill");
                    target_active = false;
                }
                // Invoked after damage, so a target killed by this hit can still be the rider's
                // Impact_object.
                attack_event.Invoke();
            }
        }
        else
        {
            target_active = false;
        }

    }
    /// <summary>
    /// Runs once: it unsubscribes itself even when Impact_object is null. The struck unit is only
    /// pushed when its tag is "Solider" or "shoot", but James is pushed back whenever an owner was
    /// recorded.
    /// </summary>
    public void attack_action_rider()
    {
        if (Impact_object != null)
        {
            Debug.Log("impact_1");
            if (Impact_object.gameObject.tag == "Solider" || Impact_object.gameObject.tag == "shoot")
            {
                Debug.Log("impact");
                Impact_object.start_Impact(Impact_value);
            }
            this.start_Impact(Impact_value);
        }
        attack_event.RemoveListener(attack_action_rider);
    }
    public override void deadth()
    {
        base.deadth();
    }
}
