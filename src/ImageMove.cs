/*
 * Bobs iconTransform between its starting position and an offset point at speed units per second.
 * Start fixes the far point by UIType, and Update steps toward the current end, reversing once
 * within 0.1 units.
 */
using UnityEngine;

public class ImageMove : MonoBehaviour
{
    public float offset = 2f;
    public float speed = 2f;
    public Transform iconTransform;
    [SerializeField] UIType type;

    private Vector2 originalPosition;
    private Vector2 targetPosition;
    /// <summary>
    /// Starts true so the first leg heads to the offset point; for a UIType matching neither check
    /// that point stays at (0,0).
    /// </summary>
    private bool movingToTarget = true;
    void Start()
    {
        originalPosition = iconTransform.position;
        // 计算目标位置，根据偏移量向左下方移动
        if(type == UIType.主菜单_战斗)
        {
            targetPosition = originalPosition + new Vector2(-offset, -offset);
        }
        if (type == UIType.箭头)
        {
            targetPosition = originalPosition + new Vector2(0, offset);
        }

    }

    void Update()
    {
        // 根据是否向目标位置移动来确定目标位置
        Vector2 targetPos = movingToTarget ? targetPosition : originalPosition;
        iconTransform.position = Vector2.MoveTowards(iconTransform.position, targetPos, speed * Time.deltaTime);

        // 如果到达目标位置，切换方向
        if (Vector2.Distance(iconTransform.position, targetPos) < 0.1f)
        {
            movingToTarget = !movingToTarget;
        }
    }
}
