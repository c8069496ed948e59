/*
 * Holds hit points for a character, commander or enemy building. Each Inite_ variant fills health,
 * resets the bar and hooks its owner's death handler to dead_event. Damage and healing update the
 * bar. Named buffs deal or heal a fixed amount once per second, and a name is refused while a buff
 * of that name is still running.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

public class Health : MonoBehaviour
{
    public float Max_health;
    public float Cur_Health;
    public Character_Base Owner;
    public Commander_Base Owner_cmd;
    public Enemy_Build_Base Owner_builds;
    public character_healthBar bar;
    public UnityEvent dead_event;
    public UnityEvent Hurt_event;

    public List<string> buff_list;

    public void Inite_health(float maxhealth)
    {
        this.Max_health = maxhealth;
        this.Cur_Health = Max_health;
        this.bar.Update_Bar(1f);
        this.bar.Hide_bar();
        // Only the character variant clears old listeners first, so its owner's death handler is
        // attached once.
        dead_event.RemoveAllListeners();
        this.dead_event.AddListener(Owner.deadth);
        buff_list = new List<string>();
    }
    public void Inite_health_cmd(float maxhealth)
    {
        this.Max_health = maxhealth;
        this.Cur_Health = Max_health;
        this.bar.Update_Bar(1f);
        this.bar.Hide_bar();
        this.dead_event.AddListener(Owner_cmd.deadth);
    }
    public void Inite_Health_Build(float maxhealth)
    {
        Max_health = maxhealth;
        Cur_Health = Max_health;
        this.bar.Update_Bar(1f);
        this.bar.Hide_bar();
        this.dead_event.AddListener(Owner_builds.Death);
    }
    public void Change_Health(float value)
    {
    }
    public void Heal_Owner(float value)
    {
        // Healing is capped at Max_health. Example: 90 of 100 healed by 25 gives 100.
        if (Cur_Health + value >= Max_health)
        {
            Cur_Health = Max_health;
        }
        else
        {
            Cur_Health += value;
        }
        bar.Update_Bar(Cur_Health / Max_health);
    }

    public bool Damage_Owner(float value)
    {
        // A hit that would bring health to 0 or below sets it to 0, clears buff names and raises
        // dead_event. It returns true only in this case.
        if (Cur_Health - value <= 0)
        {
            Cur_Health = 0;
            buff_list.Clear();
            dead_event.Invoke();
            bar.Update_Bar(0);
            return true;
        }
        else
        {
            Hurt_event.Invoke();
            // A surviving hit raises Hurt_event and flashes the owner's current sprite before
            // health drops.
            Owner?.anim?.Playe_Hit();
        }

        Cur_Health -= value;
        this.bar.Update_Bar(Cur_Health / Max_health);
        return false;
    }

    public void Add_Health_buff(float buff_time, float buff_value, string buff_name, Buff_Typ buff_type)
    {
        // A name already in the list is ignored, so the same buff never stacks. The name leaves
        // the list when its coroutine finishes.
        if (buff_list.Contains(buff_name))
        {
            return;
        }
        buff_list.Add(buff_name);
        switch (buff_type)
        {
            case Buff_Typ.damage:
                StartCoroutine(Buff_duration_damage(buff_time, buff_value, buff_name));
                break;
            case Buff_Typ.health:
                StartCoroutine(Buff_duration_health(buff_time, buff_value, buff_name));
                break;
        }
    }

    public IEnumerator Buff_duration_damage(float buff_time, float damage_value, string buff_name)
    {
        // Ticks happen at 0, 1, 2 … seconds while the counter stays above 0. A buff_time of 3
        // gives 3 ticks, and 2.5 also gives 3.
        float time = buff_time;
        while (time > 0)
        {
            if (Damage_Owner(damage_value))
            {
                // On a lethal tick the name is not removed here, because Damage_Owner already
                // cleared the whole list.
                yield break;
            }
            else
            {
                time--;
                yield return new WaitForSeconds(1);
            }
        }
        buff_list.Remove(buff_name);
    }
    public IEnumerator Buff_duration_health(float buff_time, float health_value, string buff_name)
    {
        float time = buff_time;
        while (time > 0)
        {
            Heal_Owner(health_value);
            time--;
            yield return new WaitForSeconds(1);
        }
        buff_list.Remove(buff_name);
    }
}
