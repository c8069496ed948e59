/*
 * Tints a set of sprite renderers. In shader mode it writes the given color to each material's
 * "_FlashColor". In sprite mode red becomes half-transparent red, and every other color becomes
 * half-transparent green on the renderer's color.
 */
using System.Collections.Generic;
using UnityEngine;

public class queue_color : MonoBehaviour
{
    public List<SpriteRenderer> materials;

    public bool Is_sprite;
    public void set_shader_Color(Color color)
    {
        if (!Is_sprite)
        {
            foreach (var item in materials)
            {
                // Renderer.material gives each renderer its own material instance, so only these
                // renderers change.
                item.material.SetColor("_FlashColor", color);
            }
        }
        else
        {

            color = color == Color.red ? new Color(1, 0, 0, 0.5f) : new Color(0, 1, 0, 0.5f);
            foreach (var item in materials)
            {
                item.color = color;
            }
        }

    }
}
