/*
 * Update_Bar shows the bar's object and sets fill's fillAmount to value; Hide_bar deactivates the
 * object again.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 单位头顶血条
/// </summary>
public class character_healthBar : MonoBehaviour
{
    public Image fill;

    public void Update_Bar(float value)
    {
        gameObject.SetActive(true);
        fill.fillAmount = value;
    }

    public void Hide_bar()
    {
        gameObject.SetActive(false);
    }
}
