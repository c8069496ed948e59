/*
 * Builds the end-of-run card display: each saved item with a level above zero gets its own
 * Show_Card copy under Card_Contain, given its sprite and a clamped experience value.
 */
using System.Collections.Generic;
using UnityEngine;

public class Card_View_panel : MonoBehaviour
{
    public Transform Card_Contain;

    public Show_Card show_card;


    //遍历抽取出的卡牌列表，实例化物体背景图片和经验升级
    public void Show_Cards()
    {
        List<ItemAttribute> list;

        list = PersistentSingleton<ArchiveDataManager>.Instance.GetData_ItemAttributeList().FindAll(i => i.itemLevel > 0);//筛选等级大于0的ItemAttribute

        foreach (ItemAttribute attribute in list)//遍历该集合中每一个ItemAttribute
        {
            Show_Card instance = Instantiate<Show_Card>(show_card, Card_Contain);

            // Experience is clamped into 1..999 before display, so 0 shows as 1 and 1500 shows as
            // 999.
            instance.inte_card(Find_Sprite(attribute.imageID), Mathf.Clamp(attribute.experiencePoints, 1, 999));
        }
    }

    //根据ID加载精灵图片
    public Sprite Find_Sprite(int Image_Id)
    {
        // Resources.Load returns null when no sprite exists at this path, and that null is passed
        // on to inte_card.
        return Resources.Load<Sprite>("Sprites/Landelia/Image_Lottery/" + Image_Id);
    }
}
