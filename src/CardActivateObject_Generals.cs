/*
 * Each frame, once DataManager holds a general's name, shows the child whose name equals it and
 * hides every other child; if no child matches, all children end up hidden.
 */
using UnityEngine;
using UnityEngine.UI;
public class CardActivateObject_Generals : MonoBehaviour
{
    private void Update() {
        // This check runs every frame, so a name set elsewhere, such as by the general's confirm
        // button, is shown on the next frame.
        if(PersistentSingleton<DataManager>.Instance.name_Generals!=null)// 如果DataManager中存放了统帅的名称信息
        {
            // 那么就根据该名称 激活对应 保存了该卡牌信息的物体（用于展示）
            
            ActivateObject_Generals(PersistentSingleton<DataManager>.Instance.name_Generals);
        }
    }
    // 加载子物体
    public void ActivateObject_Generals(string itemCardName)
    {
        // 遍历该物体下的所有子对象
        foreach (Transform child in transform)
        {
            // 检查子对象的名字是否匹配传入的名称
            if (child.name == itemCardName)
            {
                // 如果匹配，激活子对象
                child.gameObject.SetActive(true);
            }
            else
            {
                // 如果不匹配，停用所有其他子对象
                child.gameObject.SetActive(false);
            }
        }
    }
}
