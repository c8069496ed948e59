/*
 * One lightning strike: attack_event deals 300 to one Team_2 Character_Base within 0.2 units, and
 * end_event hands the strike back through light_action and hides it.
 */
using UnityEngine;
using UnityEngine.Events;

public class Lightning_logic : MonoBehaviour
{
    public UnityAction<Lightning_logic> light_action;
    public void attack_event(){
        //范围检测 伤害300
        Collider2D enemy = Physics2D.OverlapCircle(transform.position,0.2f, LayerMask.GetMask("Team_2") );

        //作出伤害判定
        if(enemy != null && enemy.TryGetComponent<Character_Base>(out  Character_Base target)){
            Debug.Log("lightning");
            target.health.Damage_Owner(300);
        }
    }

    public void end_event(){

        // The callback runs before deactivation; with no listener the strike is only hidden.
        light_action?.Invoke(this);
        gameObject.SetActive(false);
    }

    
}
