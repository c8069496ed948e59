/*
 * Straight-line projectile that, once initialized, moves each frame along Direct at speed. Every
 * fifth frame it damages the collider found on the Team_2 layer if that collider has Health, then
 * fires hit_event and destroys itself. Inite_Bullet aims at a point and uses the owner's final
 * attack value, while Inite_Bullet_direct takes direction, damage and position from the caller.
 */
using UnityEngine;
using UnityEngine.Events;

public class Bullet : MonoBehaviour
{
    public float speed;
    public float damage;
    public Vector2 Direct;
    public Vector2 Targer;
    public bool Isinite;
    public float damage_rage;
    public Character_Base Owner;
    public void Inite_Bullet(Vector2 target, Character_Base owner)
    {
        Owner = owner;
        Targer = target;
        Direct = (target - (Vector2)transform.position).normalized;
        damage = owner.Data.Get_Final().Attack_Value.Value;
        transform.localScale = owner.transform.localScale;
        transform.position = owner.transform.position;
        Isinite = true;
    }
    public UnityAction hit_event;
    public void Inite_Bullet_direct(Vector2 direct, Character_Base owner,float _damge,Vector2 pos, UnityAction Hitaction = null)
    {
        Owner = owner;
        // Direct is used without normalizing, so its length scales the travel speed.
        Direct = direct;
        damage = _damge;
        transform.localScale = owner.transform.localScale;
        transform.position = pos;
        transform.right = Direct;
        // A null Hitaction leaves any earlier hit_event in place.
        if (Hitaction != null)
        {
            hit_event = Hitaction;
        }
        Isinite = true;
    }
    public virtual void Update()
    {
        if (!Isinite) return;    

        transform.Translate(Direct * speed * Time.deltaTime, Space.World);

        if (Time.frameCount % 5 == 0)
        {
            Collider2D collider = Physics2D.OverlapCircle(transform.position, damage_rage, LayerMask.GetMask("Team_2"));
            if (collider != null)
            {
                if (collider.TryGetComponent<Health>(out Health health))
                {
                    health.Damage_Owner(damage);
                    hit_event?.Invoke();
                    // Destroy takes effect at the end of the frame, so the range check below still
                    // runs this frame.
                    Destroy(gameObject);
                }
            }
        }
        // Every 20th frame, a bullet more than 20 units from its owner, or whose owner is gone, is
        // removed.
        if (Time.frameCount % 20 == 0 && (Owner == null || Vector2.Distance(transform.position, Owner.transform.position) > 20))
        {
            Destroy(gameObject);
        }
    }
    private void OnDrawGizmosSelected()
    {
        Gizmos.DrawWireSphere(transform.position, damage_rage);
    }
}
