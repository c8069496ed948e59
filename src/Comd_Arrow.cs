/*
 * Arrow variant fired by a Commander_Base at the Team_2 layer, using a fixed launch angle, turn
 * rate and hit radius instead of computed ones. When Damage_Owner reports true on a hit, it asks
 * the commander to pick a new enemy. It destroys itself rather than returning to the pool.
 */
using UnityEngine;

public class Comd_Arrow :Arrow
{
    public Commander_Base owner_cmd;
    public void Inite_arrow_comd(Commander_Base owner, Vector2 target, float damage)
    {
        owner_cmd = owner;
        Enemy_team = 2;
        gameObject.transform.localScale = owner_cmd.transform.localScale;
        gameObject.transform.position = owner_cmd.transform.position;
        iS_FLY = true;
        Bezier = 1;
        Orign_pos = owner_cmd.transform.position;
        Target = target;
        // The x terms reduce to target.x, so the apex sits directly above the target at world
        // height 4.
        Top_point = new Vector2((Orign_pos.x) + (target.x - Orign_pos.x), 4);
        Attack_value = damage;
        direct = target.x > Orign_pos.x ? 1 : -1;
        gameObject.transform.localRotation = Quaternion.Euler(0, 0, 45 * direct);
        Is_inite = true;
    }
    public override void Arrow_fly()
    {
        if (!iS_FLY) return;
        Bezier -= (Time.deltaTime) * Speed;
        // Turning 90·Speed degrees per second over the 1/Speed-second flight takes a rightward
        // shot from 45° to −45°.
        transform.Rotate(0, 0, Time.deltaTime * Speed * 90 * -direct);
        if (Bezier <= 0)
        {
            Destroy(gameObject);
            return;
        }
        if (Bezier <= 0.1f)
        {
            Collider2D collider = Physics2D.OverlapCircle(transform.position, 0.2f, LayerMask.GetMask("Team_" + Enemy_team.ToString()));
            if (collider != null)
            {
                if (collider.TryGetComponent<Health>(out Health health))
                {
                    Debug.Log("Hurt");
                    if (health.Damage_Owner(Attack_value))
                    {
                        owner_cmd?.refind_enemy();
                    }
                    Destroy(gameObject);
                }
            }
        }

        Vector2 p0 = (1 - Bezier) * (1 - Bezier) * Target;
        Vector2 p1 = 2 * Bezier * (1 - Bezier) * Top_point;
        Vector2 p2 = (Bezier) * (Bezier) * Orign_pos;
        transform.position = (p0 + p1 + p2);
    }
    private void OnDrawGizmosSelected()
    {
        Gizmos.DrawWireSphere(transform.position, 0.2f);
    }
}
