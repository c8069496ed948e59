/*
 * An obstacle that keeps the base setup and death but has an empty Update, so it never searches or
 * shoots.
 */
using UnityEngine;

public class Character_Obstacle_Build : Enemy_Build_Base
{

    public override void Update()
    {
    }
}
