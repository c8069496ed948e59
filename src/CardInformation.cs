/*
 * Represents one card on the card bag screen and turns pointer input into either a click or a
 * long-press drag. Show_Card_info loads the card's archive record, fills its texts, picks the
 * rarity mask, toggles the new marker and copies the result onto the drag visual. On_Point_Down
 * sets Is_Down, and Update counts how long the press is held. After Long_Time, Update switches to
 * dragging: it moves temp_card toward the cursor while drag_Item follows and tilts. On_Point_Up
 * either offers the card to cardBag when released over its card slot, or treats a short press as a
 * click. It then clears Is_Down, Is_Drag and Point_Time together.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 从Unity库存中获取信息
/// </summary>
/// 
public class CardInformation : MonoBehaviour
{
    public string cardName;
    public ItemType type;
    [SerializeField]
    private GameObject DidNotPossess;
    public CardBagSystem cardBag;
    /// <summary>
    /// A hold of 0.2 seconds, compared against Point_Time in Update, separates a click from a drag.
    /// </summary>
    private float Long_Time = 0.2f;
    private float Point_Time=0;
    private int level;
    [SerializeField]
    private Text text_Level;
    [SerializeField]
    private Text text_Name;
    [SerializeField]
    private Text text_Cost;
    public Image card_sprite;
    public Text drag_Level;
    public Text drag_Name;
    public Text drag_Cost;
    public Image drag_sprite;
    public List<GameObject> mask_list;
    public GameObject self_Mask;
    public  int Card_ID;
    public bool is_Active;

    public bool Is_new;
    public bool Is_Drag;
    public bool Is_Down;
    public GameObject drag_Item; // 钢笔物体
    public Animator drag_anim; // 钢笔物体
    public Transform temp_card;     //被拖拽的物体
    public float moveSpeedLimit = 50f;  // 限制速度
    /// <summary>
    /// The cursor-to-card offset is captured when the drag starts, so the card keeps its grab point
    /// instead of snapping its pivot to the cursor.
    /// </summary>
    public Vector3 distacne;             //鼠标和物体之间的距离
    public float rotationAmount = 20f;        // 旋转跟随力度
    public float rotationSpeed = 20f;        // 旋转跟随速度
    public float followSpeed = 30f;        // 钢笔丝滑跟随速度
    public Vector3 movementDelta;        // 旋转运动差值
    public Vector3 rotationDelta;        //旋转角度差值
    private float manualTiltAmount = 20f; // 钢笔旋转的倾角值
    public GameObject new_point; // 新卡物体
    public ItemAttribute item;
    /// <summary>
    /// Clears a drag that was still active when the object was disabled, returning drag_Item under
    /// this card at its origin.
    /// </summary>
    private void OnEnable()
    {
        Is_Down = false;
        // 界面被关闭清空拖拽功能
        if (Is_Drag)
        {
            Point_Time = 0;
            Is_Drag = false;
            drag_Item.SetActive(false);
            drag_anim.SetBool("drag",false);
            drag_Item.transform.parent = transform;
            drag_Item.transform.localPosition = Vector3.zero;
        }
    }
    /// <summary>
    /// The early return keeps repeated calls from re-activating the marker.
    /// </summary>
    public void Set_New()
    {
        if (Is_new) return;
        Is_new = true;
        new_point.SetActive(true);
    }
    /// <summary>
    /// This also writes to the archive, and Show_Card_info calls it for every card that isn't new.
    /// </summary>
    public void Cancel_new()
    {
        Is_new = false;
        new_point.SetActive(false);
        PersistentSingleton<ArchiveDataManager>.Instance.Set_ItemAttribute_new(cardName);
    }
    /// <summary>
    ///         界面弹出显示卡牌信息
    /// </summary>
    public void Show_Card_info()
    {
        item = PersistentSingleton<ArchiveDataManager>.Instance.GetItemAttributeByName(cardName);
        this.level = item.itemLevel;
        Card_ID = item.imageID;
        text_Level.text = level.ToString();
        text_Name.text = cardName;
        text_Cost.text = item.cost.ToString();
        // Picks the mask whose GameObject name equals the rarity's enum name; for example, rarity
        // Rare selects the object named "Rare".
        self_Mask = mask_list.Find(i => i.name == item.rarity.ToString());
        if (item.Is_new)
            Set_New();
        else
        {
            Cancel_new();
        }
        // Level 0 means the card isn't owned, so the mask stays on and is_Active is false.
        if (item.itemLevel >= 1)
        {
            self_Mask.SetActive(false);
            is_Active = true;
        }
        else
        {
            self_Mask.SetActive(true);
            is_Active = false;
        }

        // This runs after the texts are filled, so the drag copy reads the values just written.
        Set_Drag_Item();

    }
    private void Start()
    {
        level = PersistentSingleton<ArchiveDataManager>.Instance.GetItemAttributeByName(cardName).itemLevel;
        text_Level.text = level.ToString();

    }

    private void Update()
    {
        //长按
        if (Is_Down)
        {
            //计算点击时长
            Point_Time += Time.deltaTime;
            // 长按超过设定时间且之前未触发过拖拽状态
            if (Point_Time >= Long_Time && !Is_Drag)
            {
                Is_Drag = true;
                // 启用钢笔拖拽功能
                drag_Item.SetActive(true);
                drag_anim.SetBool("drag",true);
                // drag_Item moves under the bag's drag parent while Card_temp is placed at this
                // card's origin, trading places for the drag.
                drag_Item.transform.parent = cardBag.drag_item_parent;
                cardBag.Card_temp.parent = transform;
                cardBag.Card_temp.localPosition = Vector3.zero;
                distacne = Camera.main.ScreenToWorldPoint(Input.mousePosition) - temp_card.position;
            }


        }
        // 如果处于钢笔拖拽状态
        if (Is_Drag)
        {
            // 获取鼠标输入
            // 计算方向向量
            Vector2 targetPos = Camera.main.ScreenToWorldPoint(Input.mousePosition) - distacne;
            // Speed is the smaller of moveSpeedLimit and the speed that would land exactly on
            // target this frame; at deltaTime 0.02, a gap of 0.3 gives 15 and the card arrives,
            // while a gap of 2 gives 100, capped to 50, so it moves 1.0.
            Vector2 direction = (targetPos - (Vector2)temp_card.position).normalized;
            //设置速度限制
            Vector2 velocity = direction * Mathf.Min(moveSpeedLimit, Vector2.Distance(temp_card.position, targetPos) / Time.deltaTime);
            //移动
            temp_card.transform.Translate(velocity * Time.deltaTime);

            // 添加平滑过渡效果
            SmoothFollow();

            FollowRotation();

        }
    }
    /// <summary>
    /// Each frame drag_Item closes followSpeed*deltaTime of its gap; at 30 and 0.016 that is about
    /// 48 percent.
    /// </summary>
    void SmoothFollow()
    {
        if (!Is_Drag) return;
        // 定义偏移量
        Vector3 offset = Vector3.up * (Is_Drag ? 0 : 2);
        // 插值平滑移动到目标位置
        drag_Item.transform.position = Vector3.Lerp(drag_Item.transform.position, temp_card.position + offset, followSpeed * Time.deltaTime);
    }

    /// <summary>
    /// The cursor offset is smoothed twice, and its x component, scaled by rotationAmount, becomes
    /// a Z tilt clamped to ±60 degrees; a smoothed x of 0.5 aims for 10 degrees.
    /// </summary>
    void FollowRotation()
    {
        // 计算速度，类似钢笔
        Vector3 movement = drag_Item.transform.position - Camera.main.ScreenToWorldPoint(Input.mousePosition);
        movementDelta = Vector3.Lerp(movementDelta, movement, 25f * Time.deltaTime);
        Vector3 movementRotation = (Is_Drag ? movementDelta : movement) * rotationAmount;
        rotationDelta = Vector3.Lerp(rotationDelta, movementRotation, rotationSpeed * Time.deltaTime);
        // 应用旋转角度
        drag_Item.transform.eulerAngles = new Vector3(drag_Item.transform.eulerAngles.x, drag_Item.transform.eulerAngles.y, Mathf.Clamp(rotationDelta.x, -60, 60));
    }
    /// <summary>
    /// Leaving the card cancels a pending press, but an active drag continues.
    /// </summary>
    public void Exit_Rage()
    {
        //退出框
        if (Is_Drag) return;
        Is_Down = false;
        Point_Time = 0;
    }

    /// <summary>
    /// 按下并拖拽
    /// </summary>
    public void On_Point_Down()
    {
        Debug.Log("dd");
        Is_Down = true;
    }
    //鼠标弹起执行方法
    public void On_Point_Up()
    {
        // 说明进行了拖拽
        if (Is_Drag)
        {
            drag_anim.SetBool("drag",false);
            Vector2 mousePosition = Input.mousePosition;
            Vector2 right_top = Camera.main.WorldToScreenPoint(cardBag.drag_item_parent.transform.position);
            // The hit test is a rectangle the size of Card_slot centred on drag_item_parent's
            // screen position; a width of 400 centred at x 800 accepts x between 600 and 1000.
            if (mousePosition.x < cardBag.Card_slot.rect.width / 2 + right_top.x && mousePosition.x > right_top.x - cardBag.Card_slot.rect.width / 2 && mousePosition.y < cardBag.Card_slot.rect.height / 2 + right_top.y && mousePosition.y > right_top.y - cardBag.Card_slot.rect.height / 2)
            {
                cardBag.Add_Comfirem_card(cardName,type);
            }
            drag_Item.transform.parent = transform;
            drag_Item.transform.localPosition = Vector3.zero;
            drag_Item.SetActive(false);
        }
        //单击了卡牌
        else if(Is_Down)
        {
            cardBag.OnAlreadyHaveButtonClicked(type,cardName);
        }
        Is_Down = false;
        Point_Time = 0;
        Is_Drag = false;
    }
    /// <summary>
    /// Does the same return of drag_Item as a drop, but only after waiting the given seconds.
    /// </summary>
    public IEnumerator Place_drag_item(float time)
    {
        yield return new WaitForSeconds(time);
        drag_Item.transform.parent = transform;
        drag_Item.transform.localPosition = Vector3.zero;
        drag_Item.SetActive(false);
    }
    public void Set_Drag_Item()
    {
        // The level is always copied, while name, cost and sprite are copied only while drag_Name
        // is still empty.
        drag_Level.text = text_Level.text;
        if (drag_Name.text == "")
        {
            Debug.Log("没有赋值");
            drag_Name.text = text_Name.text;
            drag_Cost.text = text_Cost.text;
            drag_sprite.sprite = card_sprite.sprite;
        }
    }
}
