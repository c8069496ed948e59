/*
 * Bullet that passes through enemies: every tenth frame it checks the Team_2 layer and fires
 * hit_event, but deals no damage itself and is not destroyed on contact.
 */
using UnityEngine;

public class Tree : Bullet
{
    public Health last_enemy;
    public override void Update()
    {
        if (!Isinite) return;

        transform.Translate(Direct * speed * Time.deltaTime, Space.World);

        if (Time.frameCount % 10 == 0)
        {
            Collider2D collider = Physics2D.OverlapCircle(transform.position, damage_rage, LayerMask.GetMask("Team_2"));
            if (collider != null)
            {
                if (collider.TryGetComponent<Health>(out Health health))
                {
                    // Only the last Health is remembered, so hitting A, then B, then A again fires
                    // three times, while staying over A fires once.
                    if (last_enemy == null || health != last_enemy)
                    {
                        Debug.Log("damage");
                        last_enemy = health;
                        hit_event?.Invoke();
                    }
                }
            }
        }
        if (Time.frameCount % 20 == 0 && Vector2.Distance(transform.position, Owner.transform.position) > 20)
        {
            Destroy(gameObject);
        }
    }
}
