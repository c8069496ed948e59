/*
 * Plays a card reveal. After time_Waiting seconds it plays a flip sound, fills in level, name and
 * cost from the archive record for cardName, and then runs a chain of coroutines in order. The
 * chain hides the back face after one duration, turns the front face 90 degrees about Y over a
 * second duration, updates the overlay text colour, and finally switches on the image that matches
 * rarity. With time_Waiting 1 and duration 0.5, the rarity image appears about two seconds after
 * Start.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class CardFlip : MonoBehaviour
{
    public GameObject front;
    public GameObject back;
    public Text text;               //遮罩动画
    public float time_Waiting;
    public ItemRarity rarity;
    public float duration = 0.5f; // 翻转动画的持续时间
    [SerializeField]
    private GameObject image_Common;
    [SerializeField]
    private GameObject image_Rare;
    [SerializeField]
    private GameObject image_Elite;
    [SerializeField]
    private GameObject image_Legendary;

    public string cardName;
    private int level;
    [SerializeField]
    private Text text_Level;
    [SerializeField]
    private Text text_CardName;
    [SerializeField]
    private Text text_Cost;


    [SerializeField]
    private AudioManager lottry_CardFilp;
    [SerializeField]
    private AudioManager lottry_CaedJ;




    private bool isFront = true; // 标记当前显示的是正面还是反面
    
    // Start is called before the first frame update
    void Start()
    {
        StartCoroutine(Time_Waiting(time_Waiting));

    }
    public IEnumerator Time_Waiting(float time )
    {
        // 翻轉卡牌的音效
        yield return new WaitForSeconds(time);
        MonoSingleton<AudioManager>.GetInstance().PlaySFX("UI", "翻转卡牌");

        level = PersistentSingleton<ArchiveDataManager>.Instance.GetItemAttributeByName(cardName).itemLevel;

        text_Level.text = level.ToString();
        text_CardName.text = cardName;
        text_Cost.text = PersistentSingleton<ArchiveDataManager>.Instance.GetItemAttributeByName(cardName).cost.ToString();

        StartCoroutine(FlipCardSequence());

    }

    /// <summary>
    /// Each step is awaited with yield return StartCoroutine, so a step begins only when the
    /// previous one has completed.
    /// </summary>
    IEnumerator FlipCardSequence()
    {
        yield return StartCoroutine(FlipBackCard());
        yield return StartCoroutine(FlipFrontCard());
        yield return StartCoroutine(FadeOutText());
        ShowRarity();

        isFront = !isFront; // 更新翻转状态
    }

    public IEnumerator FlipBackCard()
    {

        yield return new WaitForSeconds(duration);
        back.SetActive(false);

    }

    IEnumerator FlipFrontCard()
    {
        float time = 0f;
        Quaternion startRotation_Front = front.transform.rotation;
        // The end rotation is relative to the start, so a front face that already has a rotation
        // keeps that offset.
        Quaternion endRotation_Front = startRotation_Front * Quaternion.Euler(0f, 90f, 0f);


        while (time < duration)
        {
            time += Time.deltaTime;
            // Quaternion.Lerp clamps time/duration to 1, so the last frame, which may overshoot
            // duration, lands exactly on the end rotation.
            front.transform.rotation = Quaternion.Lerp(startRotation_Front, endRotation_Front, time / duration);
            yield return null;
        }

    }

    IEnumerator FadeOutText()
    {
        Color originalColor = text.color;
        text.color = new Color(originalColor.r, originalColor.g, originalColor.b, 255);

        yield break;

    }

    public void   ShowRarity()
    {
        // Exactly one image is activated per call; rarity values outside the four cases show
        // nothing.
        switch (rarity)
        {
            case ItemRarity.Common:
                    image_Common.SetActive(true);
                break;
            case ItemRarity.Rare:
                    image_Rare.SetActive(true);
                break;
            case ItemRarity.Elite:
                    image_Elite.SetActive(true);
                break;
            case ItemRarity.Legendary:
                    image_Legendary.SetActive(true);
                // Legendary is the only rarity that also plays an extra sound.
                MonoSingleton<AudioManager>.GetInstance().PlaySFX("UI", "抽到金卡");
                break;

        }
    }
}
