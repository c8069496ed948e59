using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 单位头顶血条：挂在血条物体上，fill 的 fillAmount 为当前血量比例。
/// 满血初始化时由 Health 隐藏，受伤或治疗时重新显示。
/// </summary>
public class character_healthBar : MonoBehaviour
{
    public Image fill;

    public void Update_Bar(float value)
    {
        gameObject.SetActive(true);
        fill.fillAmount = Mathf.Clamp01(value);
    }

    public void Hide_bar()
    {
        gameObject.SetActive(false);
    }
}
