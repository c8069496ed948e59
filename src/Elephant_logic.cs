/*
 * Moves an elephant along its local right at Speed units per second each frame and deals Damage
 * once to each Team_2 Character_Base that enters its trigger; both values are zero until
 * Inite_Elehpant sets them.
 */
using UnityEngine;

public class Elephant_logic : MonoBehaviour
{
    //伤害多少
     //大象速度
     private float Damage;
     private float Speed;

    public void Inite_Elehpant(float _Damage , float _Speed){
        Damage = _Damage;
        Speed = _Speed;
    }

    /// <summary>
    /// 大象碰撞检测 进行伤害判定
    /// </summary>
    /// <param name="collision"></param>
    private void OnTriggerEnter2D(Collider2D collision)
    {
        if(collision.gameObject.layer ==  LayerMask.NameToLayer("Team_2")){
            if(collision.TryGetComponent<Character_Base>(out  Character_Base target)){
                Debug.Log("elehpant_attack");

                target.health.Damage_Owner(Damage);
            }

        }
    }

    /// <summary>
    /// 是大象移动
    /// </summary>
    void Update()
    {
        transform.Translate(Vector2.right * Speed * Time.deltaTime); 
    }
}
