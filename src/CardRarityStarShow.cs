/*
 * Every LateUpdate it shows the first rarityLevel children, clamped to 0–4, and hides the rest.
 * For example, rarityLevel 3 with five children turns on children 0 to 2, and a rarityLevel of 7
 * is treated as 4.
 */
using UnityEngine;
using UnityEngine.UI;

public class CardRarityStarShow : MonoBehaviour
{
	public int rarityLevel=1;
    void OnEnable()
    {

    }
   
    public void LateUpdate()
    {
            ActivateChildObjects(rarityLevel);
    }
    private void ActivateChildObjects(int level)
    {
        // 确保传入的数值在 0 到 4 之间
        level = Mathf.Clamp(level, 0, 4);

        for (int i = 0; i < transform.childCount; i++)
        {
            if (i < level)
            {
                transform.GetChild(i).gameObject.SetActive(true);
            }
            else
            {
                transform.GetChild(i).gameObject.SetActive(false);
            }
        }
    }
}
