/*
 * Moves a projectile along a quadratic Bézier arc from a launch point to a target, peaking 4 units
 * above their midpoint. Each initializer sets the endpoints, team and damage, aims the sprite with
 * Set_Shoot_Angel and only then sets Is_inite, which Update waits for before calling Arrow_fly
 * each frame. Arrow_fly counts Bezier down from 1 to 0 and turns the arrow as it goes. Near the
 * end of the arc it damages the collider found on the enemy team's layer if that collider has
 * Health, then hands the arrow to the pool; on landing the arrow is destroyed.
 */
using UnityEngine;
using UnityEngine.Events;

public class Arrow : MonoBehaviour
{
    public Vector2 Target;
    public Character_Base Owner;
    public Vector2 Orign_pos;
    public Vector2 Top_point;
    public float Bezier;
    public bool Is_inite;
    public GameObject Model;
    public SpriteRenderer sprite;
    public int direct;
    public int Enemy_team;
    public UnityAction Arrow_action;
    public Vector2 attack_pos;
    public void Inite_arrow(Character_Base owner, Vector2 target,float damage)
    {
        Owner = owner;
        Enemy_team = Owner.Enemy_team;
        gameObject.transform.position = Owner.transform.position;
        iS_FLY = true;
        Bezier = 1;
        Orign_pos = owner.transform.position;
        Target = target;
        // The apex is the midpoint raised 4 units, so origin (0,0) and target (8,0) give (4,4).
        Top_point = new Vector2((Orign_pos.x)+(target.x-Orign_pos.x)/2,( Orign_pos.y ) + (target.y - Orign_pos.y) / 2+4);
        Attack_value = damage;
        direct = target.x > Orign_pos.x ? 1 : -1;
        Set_Shoot_Angel();
        Is_inite = true;
    }
    public void Inite_arrow_comd(Vector2 orignel_pos, int enemy_team, Vector2 target, float damage)
    {
        Enemy_team = enemy_team;
        gameObject.transform.position = orignel_pos;
        iS_FLY = true;
        Bezier = 1;
        Orign_pos = orignel_pos;
        Target = target;
        Top_point = new Vector2((Orign_pos.x) + (target.x - Orign_pos.x) / 2, (Orign_pos.y) + (target.y - Orign_pos.y) / 2 + 4);
        Attack_value = damage;
        direct = target.x > Orign_pos.x ? 1 : -1;
        Set_Shoot_Angel();
        Is_inite = true;
    }
    public void Inite_arrow_build(Vector2 orignel_pos, int enemy_team, Vector2 target, float damage, UnityAction arrow_action)
    {
        Arrow_action = arrow_action;
        Enemy_team = enemy_team;
        gameObject.transform.position = orignel_pos;
        iS_FLY = true;
        Bezier = 1;
        Orign_pos = orignel_pos;
        Target = target;
        Top_point = new Vector2((Orign_pos.x) + (target.x - Orign_pos.x) / 2, (Orign_pos.y) + (target.y - Orign_pos.y) / 2 + 4);
        Attack_value = damage;
        direct = target.x > Orign_pos.x ? 1 : -1;
        Set_Shoot_Angel();
        Is_inite = true;
    }
    public void Set_Shoot_Angel()
    {
        // The weights are 0.75², 2·0.25·0.75 and 0.25², which picks the curve point a quarter of
        // the way from the origin. This relies on transform.position already being at the origin,
        // which each initializer sets first. For origin (0,0), top (4,4) and target (8,0), that
        // point is (2,1.5), about 36.9° above horizontal.
        Vector2 P0 = 0.5625f * Orign_pos;
        Vector2 P2 = 0.375f * Top_point;
        Vector2 P1 = 0.0625f * Target;
        Vector2 face_target = P0 + P1 + P2 - (Vector2)transform.position;
        transform.right = face_target;
        // Orignel_rotate holds the launch tilt above horizontal in the travel direction, so the
        // mirrored leftward shot also gives about 36.9°.
        if (direct > 0)
        {
            Orignel_rotate = Quaternion.Angle(transform.rotation, Quaternion.identity);
        }
        else
        {
            Orignel_rotate = 180 - Quaternion.Angle(transform.rotation, Quaternion.identity);
        }
    }
    /// <summary>
    /// Rate per second at which Bezier drops, so a flight lasts 1/Speed seconds.
    /// </summary>
    public float Speed;
    private void Update()
    {
        if (!Is_inite) return;
        Arrow_fly();
    }
    public float Attack_value;
    public bool iS_FLY;
    public float attack_size;
    public float Orignel_rotate;
    public virtual void Arrow_fly()
    {
        if (!iS_FLY) return;
        Bezier -= (Time.deltaTime) * Speed;
        // Turning at 2·Orignel_rotate·Speed degrees per second for 1/Speed seconds swings the tilt
        // from +Orignel_rotate to −Orignel_rotate. The turn is clockwise for rightward shots.
        transform.Rotate(0, 0, Time.deltaTime * Speed * Mathf.Abs(Orignel_rotate*2) * -direct);
        if (Bezier <= 0)
        {
            Destroy(gameObject);
            return;
        }
        // Hits are checked only in the last tenth of the arc. A collider without Health is ignored
        // and the arrow keeps flying.
        if (Bezier <= 0.1f)
        {
            Collider2D collider = Physics2D.OverlapCircle(transform.position, attack_size,LayerMask.GetMask("Team_"+Enemy_team.ToString()));
            if (collider != null)
            {
                if (collider.TryGetComponent<Health>(out Health health))
                {
                    // Arrow_action is assigned only by Inite_arrow_build and runs only when
                    // Damage_Owner returns true.
                    if (health.Damage_Owner(Attack_value))
                    {
                        Arrow_action?.Invoke();
                    }
                    SigleManger<PoolManager>.instatnce.Push_Arrow(this,name);
                }
            }
        }

        // Bezier is 1 at the origin and 0 at the target, which is why Target takes the (1−t)²
        // weight.
        Vector2 p0 = (1 - Bezier) * (1 - Bezier) * Target;
        Vector2 p1 = 2 * Bezier * (1 - Bezier) * Top_point;
        Vector2 p2 = (Bezier) * (Bezier) * Orign_pos;
        transform.position = (p0 + p1 + p2);
    }
    private void OnDrawGizmosSelected()
    {
        Gizmos.DrawWireSphere(transform.position, attack_size);
    }
}
