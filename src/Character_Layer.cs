/*
 * Sorts a sprite by height: for example, y = 1.23 gives order -123, so lower units draw in front.
 */
using UnityEngine;

public class Character_Layer : MonoBehaviour
{
    public SpriteRenderer Model_sprite;
    public Transform Parent;
    public int LayerIndex;
    void Start()
    {

    }
    void Update()
    {
        LayerIndex = (int)(Parent.position.y * 100);
        Model_sprite.sortingOrder = -LayerIndex;
    }
}
