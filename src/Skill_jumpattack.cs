/*
 * Releasing J jumps this object toward a point 3 units to the right. It follows the first half of
 * a quadratic Bezier arc through a control point 4 units above the midpoint, spinning the model as
 * it goes. An accelerating straight dash then carries it down until y reaches -0.6, and the
 * model's rotation is reset.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Skill_jumpattack : MonoBehaviour
{
    public float Beiser;
    public float Jump_speed;
    public GameObject light_vxf;
    public GameObject modle;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyUp(KeyCode.J))
        {
            StartCoroutine(Jump_Skill(transform.position + (Vector3)Vector2.right*3));
        }
    }
    
    public IEnumerator Jump_Skill(Vector2 target)
    {
        Jump_speed = 2f;
        float dash_speed = 3f;
        Beiser = 1f;
        Vector2 origon = transform.position;
        // The control point is the midpoint of start and target raised 4 units, so start (0,0) and
        // target (3,0) give (1.5,4).
        Vector2 top = ( target - (Vector2)transform.position) / 2f + (Vector2)transform.position + Vector2.up*4;
        Vector2 dash_dirct = (target+Vector2.right*2 - top).normalized;
        int raotate_direct = dash_dirct.x > 0 ? 1 : -1;
        // Beiser runs only from 1 down to 0.5, so the arc stops at the curve's middle parameter
        // and the dash takes over from there.
        while (Beiser>0.5)
        {
            Vector2 point1 = (1 - Beiser) * (1 - Beiser) * target;
            Vector2 point2 = 2 * Beiser * (1 - Beiser) * top;
            Vector2 point3 = Beiser * Beiser * origon;
            transform.position = point1 + point2 + point3;
            yield return new WaitForSeconds(Time.deltaTime);
            Beiser -= Time.deltaTime*Jump_speed;
            if (Beiser>0.5f)
            {
                Jump_speed -= Jump_speed > 0.3f ? Time.deltaTime * 4 : 0;
                modle.transform.Rotate(0,0,-0.4f * raotate_direct);
            }
        }
        while (transform.position.y>-0.6f)
        {
            dash_speed += Time.deltaTime * 80;
            transform.Translate(dash_dirct * Time.deltaTime * dash_speed);
            yield return new WaitForSeconds(Time.deltaTime);
        }
        modle.transform.localRotation = Quaternion.Euler(0, 0, 0);
    }
}
