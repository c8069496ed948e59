/*
 * Drives one hand card from press to play. Pointer down starts Line_manager's aim line from the
 * card, and begin drag marks Card_Manager as dragging and hides the bottom panel. End drag plays
 * the card at the release point only when the line is green, then clears the drag state; a release
 * without a drag just clears it. Playing checks the lock, the cooldown and the inside cost, spends
 * the cost, calls Card_Base.Place_Card and starts the cooldown coroutine.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// 手牌的显示与拖动出牌
/// </summary>
public class Player_Card : MonoBehaviour, IPointerDownHandler, IBeginDragHandler, IDragHandler, IEndDragHandler, IPointerUpHandler
{
    public Text Card_name_txt;
    public Text Cost_txt;
    public Image Card_image;

    //冷却遮罩（fillAmount 为剩余比例）和剩余秒数
    public Image CD_mask;
    public Text CD_txt;

    //锁定遮罩
    public GameObject Lock_mask;

    //技能道具从卡牌飞出时的起点：卡牌位置加上此屏幕偏移
    public Vector2 Card_offset;

    public float Card_CD;
    public Card_rule rule;

    public bool Is_lock;
    public bool Is_cd;
    float cur_cd;

    bool is_press;
    bool is_drag;

    //费用以 Card_Base.Cost 为准（会被增减益修改）
    Card_Base card_base;

    void Awake()
    {
        card_base = GetComponent<Card_Base>();
    }

    /// <summary>
    /// 初始化卡牌显示：名字、费用、卡面（为空时保留预制体原图），并记下规则和冷却
    /// </summary>
    public void Inite_player_card(float cost, Card_rule rule, float cd, Card_Type type, string name, Sprite sprite)
    {
        this.rule = rule;
        Card_CD = cd;
        Card_name_txt.text = name;
        if (sprite != null)
        {
            Card_image.sprite = sprite;
        }
        // The cost is truncated for display, so 2.9 shows as 2.
        Update_Cost_number((int)cost);
    }

    public void Update_Cost_number(int cost)
    {
        Cost_txt.text = cost.ToString();
    }

    public void Lock_Card()
    {
        Is_lock = true;
        Lock_mask.SetActive(true);
    }

    public void Unlock_Card()
    {
        Is_lock = false;
        Lock_mask.SetActive(false);
    }

    /// <summary>
    /// 冷却协程：Card_CD 秒内不能出牌，遮罩和数字显示剩余时间。
    /// 冷却中再次调用只会把剩余时间重置为 Card_CD。
    /// </summary>
    public IEnumerator Skill_cd()
    {
        cur_cd = Card_CD;
        if (Is_cd)
        {
            yield break;
        }
        Is_cd = true;
        Show_cd(true);
        while (cur_cd > 0)
        {
            // With Card_CD 5 and 2.3 seconds left, the fill is 0.46 and the text shows 3.
            CD_mask.fillAmount = cur_cd / Card_CD;
            CD_txt.text = Mathf.CeilToInt(cur_cd).ToString();
            yield return null;
            cur_cd -= Time.deltaTime;
        }
        Is_cd = false;
        Show_cd(false);
    }

    void Show_cd(bool show)
    {
        CD_mask.gameObject.SetActive(show);
        CD_txt.gameObject.SetActive(show);
    }

    bool Can_use()
    {
        return !Is_lock && !Is_cd;
    }

    //按下：从卡牌处开始画瞄准线
    public void OnPointerDown(PointerEventData eventData)
    {
        // is_press stops a second pointer-down from restarting the aim line while a press is under
        // way.
        if (!Can_use() || is_press)
        {
            return;
        }
        is_press = true;
        // The card's position is treated as screen pixels and turned into a world point for the
        // line's origin.
        SigleManger_Mono<Line_manager>.Instance.Set_Oringn_pos(Camera.main.ScreenToWorldPoint(transform.position), rule);
    }

    public void OnBeginDrag(PointerEventData eventData)
    {
        if (!is_press)
        {
            return;
        }
        is_drag = true;
        SigleManger_Mono<Card_Manager>.Instance.IS_Darg = true;
        SigleManger_Mono<Line_manager>.Instance.Hide_Bottom_panel(true);
    }

    //瞄准线自己跟随鼠标，这里不需要处理
    public void OnDrag(PointerEventData eventData)
    {
    }

    //松手：瞄准线为绿（区域内）且粮草足够才出牌
    public void OnEndDrag(PointerEventData eventData)
    {
        if (!is_drag)
        {
            return;
        }
        if (SigleManger_Mono<Line_manager>.Instance.is_green)
        {
            Play_Card(Camera.main.ScreenToWorldPoint(eventData.position));
        }
        End_drag();
    }

    //没有拖动就松手：取消
    public void OnPointerUp(PointerEventData eventData)
    {
        if (is_press && !is_drag)
        {
            End_drag();
        }
    }

    void Play_Card(Vector2 place_pos)
    {
        // These are checked again at release because a cooldown or lock may have started during
        // the drag. The cost is truncated to int for both the check and the charge.
        if (!Can_use() || !SigleManger_Mono<GameData_manager>.Instance.Check_inside_cost((int)card_base.Cost))
        {
            return;
        }
        SigleManger_Mono<GameData_manager>.Instance.Reduce_Inside_Cost((int)card_base.Cost);
        card_base.Place_Card(place_pos);
        // 出牌后卡牌可能被隐藏（指挥官卡换成技能卡），隐藏的卡不计冷却
        if (gameObject.activeInHierarchy)
        {
            StartCoroutine(Skill_cd());
        }
    }

    void End_drag()
    {
        is_press = false;
        is_drag = false;
        // Both release paths run this, so the aim line, the bottom panel and the manager's drag
        // flag are reset after every drag.
        SigleManger_Mono<Card_Manager>.Instance.IS_Darg = false;
        SigleManger_Mono<Line_manager>.Instance.Clear_Line();
        SigleManger_Mono<Line_manager>.Instance.Hide_Bottom_panel(false);
    }
}
