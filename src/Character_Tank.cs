/*
 * Runs a unit that fires an instantiated bullet at its target. Through a callback handed to that
 * bullet, it causes an explosion that damages every enemy-team Health within 0.6 units of the
 * bullet's position.
 */
using UnityEngine;
using UnityEngine.Events;

public class Character_Tank : Character_Base
{
    public Bullet bullet;
    public Transform Shoot_pos;
    public override void Inite_character(int team, Team_Build _enemy_buid, Charater_Item_Data data, Data_Add addbuff = null)
    {
        base.Inite_character(team, _enemy_buid,data,addbuff);
        find_enemy_range = attack_rage;
    }
    public override void Attack_Action()
    {
        // Adds two seconds on top of the normal cooldown, which counts from Attack_last_time.
        Attack_last_time = Time.time+2;
        var enemy = Physics2D.OverlapCircle(Target, attack_size, LayerMask.GetMask("Team_" + Enemy_team));
        Vector2 dir;
        if (enemy != null)
        {
            dir = ((Vector2)enemy.transform.position - (Vector2)Shoot_pos.position).normalized;
        }
        else
        {
            // If nothing sits at Target, the nearest enemy within attack_rage becomes the new
            // Target. With none in range, the old Target is kept and shot at.
            var enemies = Physics2D.OverlapCircleAll(transform.position, attack_rage, LayerMask.GetMask("Team_" + Enemy_team));
            if (enemies.Length > 0)
            {
                float dis = float.MaxValue;
                Target = enemies[0].transform.position;
                foreach (var item in enemies)
                {
                    var newdis = Vector2.Distance(item.transform.position, transform.position);
                    if (newdis < dis)
                    {
                        Target = item.transform.position;
                        dis = newdis;
                    }
                }
            }
            dir = (Target - (Vector2)Shoot_pos.position).normalized;
        }
        Bullet newbullet = Instantiate(bullet);
        // The lambda reads the bullet's position when it runs, not when it is created.
        newbullet.Inite_Bullet_direct(dir, this, Data.Get_Final().Attack_Value.Value, Shoot_pos.position,()=> { Bullet_Boom(newbullet.transform.position); });

        target_active = false;
    }

    public void Bullet_Boom(Vector2 pos)
    {

        SigleManger_Mono<Spwan_Manager>.Instance.Spwan_VFX(pos, vxf_name.explode);
        var enemies = Physics2D.OverlapCircleAll(pos, 0.6f, LayerMask.GetMask("Team_" + Enemy_team));
        foreach (var item in enemies)
        {
            if(item.TryGetComponent<Health>(out var hct))
            {
                // Every enemy caught in the blast takes the full attack value, with no falloff by
                // distance.
                hct.Damage_Owner(Data.Get_Final().Attack_Value.Value);
            }
        }

    }
}
