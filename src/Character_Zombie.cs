/*
 * Runs a melee unit whose hits can convert victims. When a hit on a Health with an owning
 * character reports true, and that character is tagged Solider or shoot, a zombie of this unit's
 * team is spawned at its position with 1 health.
 */
using UnityEngine;

public class Character_Zombie : Character_Base
{

    public override void Attack_Action()
    {
        Attack_last_time = Time.time;
        var col = Physics2D.OverlapCircle(Target, attack_size, LayerMask.GetMask("Team_" + Enemy_team));
        if (col != null)
        {
            if (col.TryGetComponent<Health>(out Health hc))
            {
                // Cooldown is refreshed from the final data on every hit that reaches a Health.
                Attack_cd = Data.Get_Final().Attack_CD.Value;
                if (hc.Damage_Owner(Data.Get_Final().Attack_Value.Value))
                {
                    if (hc.Owner != null)
                    {
                        Turn_Zombie(hc.Owner);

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

    public void Turn_Zombie(Character_Base character)
    {
        if(character.gameObject.tag == "Solider"||character.gameObject.tag == "shoot")
        {
            entity_audio.Play_Auido("turn");
            var zb = SigleManger_Mono<Spwan_Manager>.Instance.Spawn_Character(character.transform.position, Character_Name.丧尸, Team, 1);
            if (zb == null) return;
            zb.health.Cur_Health = 1;
        }
    }
}
