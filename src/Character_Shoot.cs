/*
 * Controls a ranged unit. Once its cooldown passes, it first spreads away from crowding teammates;
 * otherwise it has its animator attack when an enemy is at Target, or drops back to searching.
 * shoot_Attack_Action spawns a pooled arrow aimed at Target.
 */
using UnityEngine;

public class Character_Shoot : Character_Base
{
    public Arrow arrow;
    public override void Inite_character(int team, Team_Build _enemy_buid,Charater_Item_Data data, Data_Add addbuff = null)
    {
        base.Inite_character(team, _enemy_buid,data,addbuff);
        Pass_Tag = "";
    }
    public override void attack_find()
    {
        if (Time.time > Attack_last_time + Attack_cd)
        {
            // Move_hide leaves this unit's own collider out of the push, which matches a threshold
            // of more than one.
            if (Physics2D.OverlapCircleAll((Vector2)transform.position + hide_offset, Hid_rage, LayerMask.GetMask("Team_" + Team)).Length>1)
            {
                Move_hide();
            }
            else if ( Physics2D.OverlapCircle(Target, attack_size, LayerMask.GetMask("Team_" + Enemy_team)))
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

    public void shoot_Attack_Action()
    {
        // Faces the target by setting the x scale to 1 or -1 before the arrow is spawned.
        transform.localScale = new Vector3(Target.x - transform.position.x > 0 ? 1 : -1, 1,1);
        Attack_last_time = Time.time;
        var arro = SigleManger<PoolManager>.instatnce.Spwan_Arrow(arrow, arrow.name);
        arro.Inite_arrow(this,Target, Data.Get_Final().Attack_Value.Value);
    }

    public void Move_hide()
    {
        var cls = Physics2D.OverlapCircleAll((Vector2)transform.position+hide_offset, Hid_rage, LayerMask.GetMask("Team_" + Team));
        if (cls.Length > 1)
        {
            Vector3 dir = Vector3.zero;

            foreach (var item in cls)
            {
                if (item.gameObject != this.gameObject)
                {
                    // Adds each neighbour's offset away from it. With neighbours at (1,0) and
                    // (0,-1) relative to this unit, dir becomes (-1,1).
                    dir += transform.position - item.transform.position;
                }
            }
            // Past y 3.3 or -3, or past x ±12.7, that axis of the push is zeroed whichever way it
            // points.
            if (transform.position.y > 3.3f || transform.position.y < -3f)
            {
                dir.y = 0;
            }
            if (transform.position.x > 12.7f || transform.position.x < -12.7f)
            {
                dir.x = 0;
            }
            transform.Translate(dir * speed*Time.deltaTime);
        }
    }
}
