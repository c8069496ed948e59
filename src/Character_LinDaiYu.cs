/*
 * A ranged character with a melee fallback. Find_enemy picks the nearest enemy within attack_rage.
 * Within Fight_rage it enters the battle state and uses the area Attack_Action; farther out it
 * enters the Other state. In that state Enter_Other_State starts the Skill animation on cooldown
 * and keeps moving. Shoot_Action fires a pooled bullet whose impact callback calls Bullet_Boom.
 * Move separates the unit from crowded teammates and clamps that push to the arena bounds.
 */
using UnityEngine;
using UnityEngine.Events;
public class Character_LinDaiYu : Character_Base
{
    public float Fight_rage;
    public Transform shoot_pos;
    public Bullet tree;
    public override void Inite_character(int team, Team_Build _enemy_buid, Charater_Item_Data data, Data_Add addbuff = null)
    {
        base.Inite_character(team, _enemy_buid, data, addbuff);
        // Makes the search radius match the shooting range, so enemies are only sought where they
        // can be shot.
        find_enemy_range = attack_rage;
    }
    public override bool Find_enemy()
    {
        Collider2D[] hits = Physics2D.OverlapCircleAll(transform.position, attack_rage, LayerMask.GetMask("Team_" + Enemy_team.ToString()));
        Change_State(state_name.find_build);
        // Overlap counts any collider touching the circle, but distance is measured between
        // pivots, so the nearest pivot can lie beyond attack_rage. In that case neither branch
        // matches and the method returns false after setting find_Enemy.
        if (hits.Length != 0)
        {
            Change_State(state_name.find_Enemy);
            float targetdis = float.MaxValue;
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
            if (targetdis <= Fight_rage)
            {
                target_active = true;
                Change_State(state_name.battel);
                return true;
            }
            else if (targetdis <= attack_rage)
            {
                Change_State(state_name.Other);
                return true;
            }
        }
        return false;
    }
    public override void Enter_Other_State()
    {
        base.Enter_Other_State();
        shoot_find();
        Move();
    }
    public override void Target_To_direct()
    {
        // The 0.1 margin stops movement slightly inside Fight_rage. For example, with Fight_rage
        // 1.5 the unit halts once it is closer than 1.4, so it stays within melee range.
        if (Vector2.Distance(Target, transform.position) < Fight_rage - 0.1f)
        {
            Direct = Vector2.zero;
            return;

        }
        Direct = (Target - (Vector2)transform.position).normalized;
    }
    /// <summary>
    /// Only starts the Skill animation and resets the timer; the shot itself happens in
    /// Shoot_Action.
    /// </summary>
    public void shoot_find()
    {
        if (Time.time > Attack_last_time + Attack_cd)
        {
            Attack_last_time = Time.time;
            anim?.ChangeState(CharacterState.Skill);
        }
    }
    public void Shoot_Action()
    {
        Attack_last_time = Time.time;
        Vector2 bulletdirct;

        // Retargets only when nothing is left within attack_size of the old Target, for example
        // because that enemy died or moved. It then aims at the nearest enemy within attack_rage;
        // if none is found, it fires at the stale Target.
        if (!Physics2D.OverlapCircle(Target, attack_size, LayerMask.GetMask("Team_" + Enemy_team.ToString())))
        {
            Collider2D[] allattavk = Physics2D.OverlapCircleAll(transform.position, attack_rage, LayerMask.GetMask("Team_" + Enemy_team.ToString()));
            if (allattavk.Length != 0)
            {
                float targetdis = float.MaxValue;
                Target = allattavk[0].transform.position;
                foreach (Collider2D enemy in allattavk)
                {
                    float temp = Vector2.Distance(enemy.transform.position, transform.position);
                    if (temp < targetdis)
                    {
                        Target = enemy.transform.position;
                        targetdis = temp;
                    }
                }
                Target_To_direct();
            }
        }
        Bullet newbullet = SigleManger<PoolManager>.instatnce.Spwan_Bullet(tree, tree.gameObject.name);
        // Aims from shoot_pos rather than the body centre, so the bullet heads straight at Target
        // from where it spawns.
        bulletdirct = (Target - (Vector2)shoot_pos.position).normalized;
        newbullet.Inite_Bullet_direct(bulletdirct, this, Data.Get_Final().Attack_Value.Value, shoot_pos.position, () =>
        {
            // The callback reads the bullet's position when it fires, so the blast lands where the
            // bullet ended up, not where it was aimed.
            Bullet_Boom(newbullet.transform.position);
        });
    }
    public override void Attack_Action()
    {

        // Hits every enemy within attack_size of Target, with knockback 2 each. The cooldown is
        // refreshed once per damaged health.
        Collider2D[] allattavk = Physics2D.OverlapCircleAll(Target, attack_size, LayerMask.GetMask("Team_" + Enemy_team.ToString()));
        if (allattavk.Length != 0)
        {
            foreach (Collider2D target in allattavk)
            {
                if (target.TryGetComponent<Health>(out Health health))
                {
                    Attack_last_time = Time.time;
                    Attack_cd = Data.Get_Final().Attack_CD.Value;
                    health.Owner?.start_Impact(2);
                    if (health.Damage_Owner(Data.Get_Final().Attack_Value.Value))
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
    public override void Attack_End()
    {
        target_active = false;
        Change_State(state_name.find_build);
    }
    /// <summary>
    /// While the Skill animation plays the unit stands still, so shooting and walking never
    /// overlap.
    /// </summary>
    public override void Move()
    {
        Model_Flip();

        if (anim.currentState == CharacterState.Skill)
        {
            return;

        }
        anim?.ChangeState(CharacterState.Walk);
        Collider2D[] hits = Physics2D.OverlapCircleAll((Vector2)transform.position + hide_offset, Hid_rage, LayerMask.GetMask("Team_" + Team.ToString()));
        // The query also finds this unit itself, so more than one hit means at least one teammate
        // is nearby.
        if (hits.Length > 1)
        {
            Vector3 hit_dir = Vector3.zero;
            foreach (Collider2D hit in hits)
            {
                if (hit.tag == Pass_Tag)
                {
                    // Rotating Direct by +90 degrees gives its left side; for example, (1,0)
                    // becomes (0,1). A Pass_Tag teammate on that side is pushed further left,
                    // otherwise right, clearing the path.
                    if (Vector2.Dot((Vector2)(Quaternion.Euler(Vector3.forward * 90) * Direct), (hit.transform.position - transform.position).normalized) > 0)
                    {
                        hit.transform.Translate(((Quaternion.Euler(Vector3.forward * 90)) * Direct).normalized * speed * Time.deltaTime);
                    }
                    else
                    {
                        hit.transform.Translate(((Quaternion.Euler(Vector3.forward * -90)) * Direct).normalized * speed * Time.deltaTime);

                    }
                }
                if (hit.gameObject != gameObject)
                {
                    // Summing the offsets away from each neighbour gives a push that grows with
                    // distance. For example, a teammate at (0.3,0) from a unit at the origin adds
                    // (-0.3,0).
                    hit_dir += transform.position - hit.transform.position;

                }
            }
            // When the push opposes the travel direction, a sideways component is added on the
            // push's side, so the unit steers around the crowd instead of stalling.
            if (Vector2.Dot(Direct, hit_dir) < 0)
            {
                if (Vector2.Dot((Vector2)(Quaternion.Euler(Vector3.forward * 90) * Direct), hit_dir) > 0)
                {
                    hit_dir += Quaternion.Euler(Vector3.forward * 90) * Direct;
                }
                else
                {
                    hit_dir += Quaternion.Euler(Vector3.forward * -90) * Direct;

                }
            }
            // Outside y -3.8 to 2.4 or x -12.4 to 12.4, the push on that axis is zeroed. Crowding
            // cannot shove the unit further out there, but the plain Direct move in the else
            // branch is not clamped.
            if (transform.position.y > 2.4f || transform.position.y < -3.8f)
            {
                hit_dir.y = 0;
            }
            if (transform.position.x > 12.4f || transform.position.x < -12.4f)
            {
                hit_dir.x = 0;
            }
            base.transform.Translate(hit_dir * speed * Time.deltaTime);
        }
        else
        {
            base.transform.Translate(Direct * speed * Time.deltaTime);
        }
    }
    /// <summary>
    /// A 0.6 radius blast that deals half the attack value and knockback 2 to each enemy health.
    /// Buildings and units take the same amount.
    /// </summary>
    public void Bullet_Boom(Vector2 pos)
    {

        Collider2D[] allhit = Physics2D.OverlapCircleAll(pos, 0.6f, LayerMask.GetMask("Team_" + Enemy_team.ToString()));
        foreach (Collider2D target in allhit)
        {
            if (target.TryGetComponent<Health>(out Health health))
            {
                health.Owner?.start_Impact(2);
                if (target.tag == "Build")
                {
                    health.Damage_Owner(Data.Get_Final().Attack_Value.Value * 0.5f);
                }
                else
                {
                    health.Damage_Owner(Data.Get_Final().Attack_Value.Value * 0.5f);
                }

            }
        }
    }
    private void OnDrawGizmosSelected()
    {
        Gizmos.DrawWireSphere(transform.position, Fight_rage);
    }
}
