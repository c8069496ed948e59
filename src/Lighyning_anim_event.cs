/*
 * Forwards end_event and attack_event to owner, which must be assigned.
 */
using UnityEngine;

public class Lighyning_anim_event : MonoBehaviour
{
    public Lightning_logic owner;

    public void end_event(){
        owner.end_event();
    }

    public void attack_event(){
        owner.attack_event();
    }

}
