/*
 * A player-built arrow tower that acts only after initialization. It looks for the nearest
 * collider on the enemy team's layer within attack range, then fires pooled arrows at it once per
 * attack cooldown. The target is dropped when it is deactivated or moves out of range. Every arrow
 * gets refind_enemy as a callback, and arrow damage comes from the building data's final attack
 * value.
 */
using UnityEngine;

public class Character_Arrow_Build : Character_Build_Base
{
    public bool Had_targer;
    public Transform Tagert_trans;
    public Arrow arrow;
    public Transform shoot_pos;

    public Vector2 enemy_Direct;
    public Transform build_target;
    public override void Inite_character(int team, Team_Build _enemy_buid, Build_item_data data)
    {
      
        base.Inite_character(team, _enemy_buid, data);
    }
    public override void Update()
    {
        if(!IsInite)
        {
            return ;
        }
        // The base Update applies this building's duration damage.
        base.Update();

        if (Had_targer)
        {
            // A deactivated target, such as one returned to a pool, is cleared so the tower
            // searches again on later frames.
            if(!build_target.gameObject.activeSelf)
            {
                Had_targer = false;
                build_target = null;
                return;
            }

            Attack_read();


        }
        else
        {

            // Searches run only every tenth frame, which limits how often physics overlap queries
            // are made while the tower is idle.
            if (Time.frameCount % 10 == 0)
            {
                Find_enemy();
            }
        }
    }

    public override bool Find_enemy()
    {
        Collider2D[] collider2Ds = Physics2D.OverlapCircleAll(transform.position, attack_rage, LayerMask.GetMask("Team_" + Enemy_team.ToString()));

        if (collider2Ds.Length != 0)
        {


            float distance = float.MaxValue;

            // The first hit seeds the target, and any strictly closer hit replaces it. Hits at
            // distances 3, 1 and 2 therefore pick the one at 1.
            build_target = collider2Ds[0].transform;
            foreach (var item in collider2Ds)
            {
                var curDis = Vector2.Distance(item.transform.position, transform.position);

                if (curDis < distance)
                {
                    build_target = item.transform;
                    distance = curDis;
                }
                
            }

            Had_targer = true;

            return true;
        }
        return false;
    }

    public virtual void Attack_read()
    {
        if (Time.time > Attack_last_time + Attack_cd)
        {
            if (build_target == null || !build_target.gameObject.activeSelf)
            {
                return;
            }

            // A target that has moved out of range is dropped here, and the next search happens in
            // Update.
            if (Vector2.Distance(build_target.position, transform.position) > attack_rage)
            {
                Had_targer = false;
                build_target = null;
                return;
            }
            Attack_last_time = Time.time;
            Attack();
        }
    }

    public virtual void Attack()
    {

        attack_event.Invoke();
        SigleManger<PoolManager>.instatnce.Spwan_Arrow(arrow, arrow.name).Inite_arrow_build(shoot_pos.position, Enemy_team, build_target.position, build_Item_Data.Get_Final().Attack_Value.Value, refind_enemy);
    }

    /// <summary>
    /// Clears the flag and searches again at once instead of waiting for the tenth-frame search.
    /// </summary>
    public override void refind_enemy()
    {
        Had_targer = false;
        Find_enemy();
       
    }

    public override void deadth()
    {
        base.deadth();
    }
}
