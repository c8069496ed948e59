using System.Collections;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// 手牌的界面与操作：和 Card_Base 挂在同一张卡牌预制体上。
/// 按下并拖动画出瞄准线，在规则区域内松手且战场粮草足够时扣费出牌并进入冷却；
/// 锁定或冷却中的卡牌不能拖动，区域外松手取消。
/// 卡牌在屏幕空间画布上，transform.position 为屏幕像素坐标。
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
    public Card_Type type;

    public bool Is_lock;
    public bool Is_cd;
    float cur_cd;

    bool is_press;
    bool is_drag;

    Card_Base card_base;

    //费用以 Card_Base.Cost 为准（会被增减益修改）
    Card_Base Card_base
    {
        get
        {
            if (card_base == null)
            {
                card_base = GetComponent<Card_Base>();
            }
            return card_base;
        }
    }

    /// <summary>
    /// 初始化卡牌显示：名字、费用、卡面（为空时保留预制体原图），并记下规则、冷却和类型
    /// </summary>
    public void Inite_player_card(float cost, Card_rule rule, float cd, Card_Type type, string name, Sprite sprite)
    {
        this.rule = rule;
        this.type = type;
        Card_CD = cd;
        if (Card_name_txt != null)
        {
            Card_name_txt.text = name;
        }
        if (Card_image != null && sprite != null)
        {
            Card_image.sprite = sprite;
        }
        Update_Cost_number((int)cost);
    }

    public void Update_Cost_number(int cost)
    {
        if (Cost_txt != null)
        {
            Cost_txt.text = cost.ToString();
        }
    }

    public void Lock_Card()
    {
        Is_lock = true;
        if (Lock_mask != null)
        {
            Lock_mask.SetActive(true);
        }
    }

    public void Unlock_Card()
    {
        Is_lock = false;
        if (Lock_mask != null)
        {
            Lock_mask.SetActive(false);
        }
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
            if (CD_mask != null)
            {
                CD_mask.fillAmount = cur_cd / Card_CD;
            }
            if (CD_txt != null)
            {
                CD_txt.text = Mathf.CeilToInt(cur_cd).ToString();
            }
            yield return null;
            cur_cd -= Time.deltaTime;
        }
        Is_cd = false;
        Show_cd(false);
    }

    void Show_cd(bool show)
    {
        if (CD_mask != null)
        {
            CD_mask.gameObject.SetActive(show);
        }
        if (CD_txt != null)
        {
            CD_txt.gameObject.SetActive(show);
        }
    }

    bool Can_use()
    {
        return !Is_lock && !Is_cd;
    }

    //按下：从卡牌处开始画瞄准线
    public void OnPointerDown(PointerEventData eventData)
    {
        if (!Can_use() || is_press)
        {
            return;
        }
        is_press = true;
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

    //松手：区域内且粮草足够才出牌
    public void OnEndDrag(PointerEventData eventData)
    {
        if (!is_drag)
        {
            return;
        }
        Vector2 place_pos = Camera.main.ScreenToWorldPoint(eventData.position);
        if (SigleManger_Mono<Line_manager>.Instance.In_Place_Area(place_pos))
        {
            Play_Card(place_pos);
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
        if (!Can_use() || !SigleManger_Mono<GameData_manager>.Instance.Check_inside_cost((int)Card_base.Cost))
        {
            return;
        }
        SigleManger_Mono<GameData_manager>.Instance.Reduce_Inside_Cost((int)Card_base.Cost);
        Card_base.Place_Card(place_pos);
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
        SigleManger_Mono<Card_Manager>.Instance.IS_Darg = false;
        SigleManger_Mono<Line_manager>.Instance.Clear_Line();
        SigleManger_Mono<Line_manager>.Instance.Hide_Bottom_panel(false);
    }
}
