/*
 * Drops a reused bomb object above the placed point. After a delay it deals 999 damage to every
 * active character and to the current commander, then shakes the camera and hides the bomb.
 * Release_SKill starts that coroutine and locks the owning card at once.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Skill_BigBoom : Skill_Base
{
    public GameObject BigBoom_prefab;
    public GameObject BigBoom_Entity;

    public override void Release_SKill(Vector2 place_pos, Card_Base owner)
    {
        base.Release_SKill(place_pos, owner);
        StartCoroutine(Weapon_Move(place_pos));
        owner.card.Lock_Card();
    }
    public IEnumerator Weapon_Move(Vector2 place_pos)
    {
        // The bomb is created once, then reused by later casts and only toggled active.
        if (BigBoom_Entity==null)
        {
            BigBoom_Entity = Instantiate(BigBoom_prefab);
        }
        BigBoom_Entity.SetActive(true);
        BigBoom_Entity.transform.position = place_pos+Vector2.up*7.3f;
        yield return new WaitForSeconds(1.5f);
        SigleManger_Mono<Skill_Manager>.Instance.skill_audio.Play_Auido(skill_audio.auido_name);
        var Char_list = SigleManger_Mono<Spwan_Manager>.Instance.Active_Character;
        // Damage is applied over a copy, so the loop keeps working if Active_Character changes
        // while it runs.
        List<Character_Base> new_List = new List<Character_Base>(Char_list);

        foreach (var item in new_List)
        {
            item.health?.Damage_Owner(999);
        }
        if (SigleManger_Mono<Spwan_Manager>.Instance.Cur_Commander != null&& SigleManger_Mono<Spwan_Manager>.Instance.Cur_Commander.gameObject.activeSelf)
        {
            SigleManger_Mono<Spwan_Manager>.Instance.Cur_Commander.health.Damage_Owner(999);
        }
        yield return new WaitForSeconds(0.5f);
        SigleManger_Mono<Camare_Manager>.Instance.Shake_Camare(1);
        yield return new WaitForSeconds(1);
        BigBoom_Entity.SetActive(false);
    }
}
