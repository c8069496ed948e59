/*
 * Card display: inte_card puts the given sprite into card_image and exp, as text, into exp_txt.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 结算面板中的一张卡牌
/// </summary>
public class Show_Card : MonoBehaviour
{
    public Image card_image;
    public Text exp_txt;

    public void inte_card(Sprite sprite, int exp)
    {
        card_image.sprite = sprite;
        exp_txt.text = exp.ToString();
    }
}
