/*
 * Runs a unit with two ranges: within Fight_rage it enters melee battle, and between Fight_rage
 * and attack_rage it idles in the Other state and shoots pooled bullets from shoot_pos. Update
 * polls Find_enemy and Find_Build every tenth frame. Find_enemy picks the nearest enemy and
 * chooses the state, and Target_To_direct stops movement just inside Fight_rage.
 */
using UnityEngine;

public class Character_Solider : Character_Base
{
    public float Fight_rage;
    public Bullet bullet;
    public Transform shoot_pos;
    public override void Inite_character(int team, Team_Build _enemy_buid, Charater_Item_Data data, Data_Add addbuff = null)
    {
        base.Inite_character(team, _enemy_buid,data,addbuff);
        find_enemy_range = attack_rage;
    }
    public override void Update()
    {
        if (!IsInite)
        {
            return;
        }
        switch (cur_state)
        {
            case state_name.find_build:
                // Both searches use the same every-tenth-frame test. On such a frame a failed
                // enemy search is followed by a building search, while a successful one skips
                // Move.
                if(Time.frameCount%10==0)
                    if (Find_enemy())
                        break;
                if (Time.frameCount % 10 == 0)
                    Find_Build();
                Move();
                break;
            case state_name.find_Enemy:
                Move();
                if(Time.frameCount%10==0)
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

    public override bool Find_enemy()
    {
        var enemies = Physics2D.OverlapCircleAll(transform.position, attack_rage, LayerMask.GetMask("Team_" + Enemy_team));
        // State is reset to find_build before each search, so with no enemy in range the unit goes
        // back to walking toward buildings.
        Change_State(state_name.find_build);
        if(enemies.Length>0)
        {
            Change_State(state_name.find_Enemy);
            float dis=float.MaxValue;
            Target = enemies[0].transform.position;
            foreach (var item in enemies)
            {
                var newdis= Vector2.Distance(item.transform.position, transform.position);
                if (newdis < dis)
                {
                    Target = item.transform.position;
                    dis = newdis;
                }
            }
            Target_To_direct();
            // Inside Fight_rage the unit fights in melee; otherwise, inside attack_rage, it idles
            // and shoots. Colliders are found by overlap but compared by pivot distance. An enemy
            // whose collider touches the circle while its pivot lies farther out therefore makes
            // this return false.
            if (dis <= Fight_rage)
            {
                target_active = true;
                Change_State(state_name.battel);
                return true;
            }
            else if (dis <= attack_rage)
            {
                anim.ChangeState(CharacterState.Idle);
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
    }



    public override void Target_To_direct()
    {
        // The 0.1 margin stops the unit just inside Fight_rage: with Fight_rage 1.5 it halts under
        // 1.4, so the dis <= Fight_rage check in Find_enemy holds.
        if(Vector2.Distance(Target,transform.position)<Fight_rage - 0.1f)
        {
            Direct = Vector3.zero;
            return;
        }
        Direct=(Target-(Vector2)transform.position).normalized;
    }

    public void shoot_find()
    {
        if (Time.time > Attack_last_time + Attack_cd)
        {
            anim.ChangeState(CharacterState.Skill);
        }
    }

    public override void Attack_Action()
    {
        Attack_last_time = Time.time;
        base.Attack_Action();
    }

    public void Shoot_Action()
    {

        Attack_last_time = Time.time;
        Bullet newbullet = SigleManger<PoolManager>.instatnce.Spwan_Bullet(bullet, bullet.gameObject.name);
        // Aim is taken from shoot_pos rather than the unit's pivot, so the bullet heads straight
        // from its spawn point to Target.
        Vector2 dir = (Target - (Vector2)shoot_pos.position).normalized;
        newbullet.Inite_Bullet_direct(dir,this, Data.Get_Final().Attack_Value.Value,shoot_pos.position,null);
        target_active = false;
    }

    private void OnDrawGizmosSelected()
    {
        Gizmos.DrawWireSphere(transform.position, Fight_rage);
    }
}
