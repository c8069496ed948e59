/*
 * Release fires Enter_Car_State with Duration and locks the owner's card. The Cancel_lock event,
 * subscribed at init, unlocks that card again.
 */
using UnityEngine;

public class Skill_MachineOfWar : Skill_Base
{
    public float Duration;
    private Card_Base Owner;
    public override void Inite_skill(Skill_Item_Data data)
    {
        base.Inite_skill(data);
        // Removing before adding keeps a single subscription when the skill is initialised more
        // than once.
        SigleManger<EventManager>.instatnce.RemoveEvent("Cancel_lock", Cancel_lock);
        SigleManger<EventManager>.instatnce.AddEvent("Cancel_lock",Cancel_lock);
    }
    public override void Release_SKill(Vector2 place_pos, Card_Base owner)
    {
        base.Release_SKill(place_pos, owner);
        SigleManger_Mono<Skill_Manager>.Instance.skill_audio.Play_Auido_once("黄月英");
        SigleManger<EventManager>.instatnce.InvokEvent<float>("Enter_Car_State", Duration);
        Owner = owner;
        Owner.card.Lock_Card();
    }
    public void Cancel_lock()
    {
        // Nothing is unlocked if the skill was never released.
        if (Owner!=null)
        {
            Owner.card.Unlock_Card();
        }
    }
}
