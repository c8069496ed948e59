using UnityEngine;

/// <summary>
/// Implementers pick a new enemy target when this is called.
/// </summary>
public interface IArrow_Action
{
    /// <summary>
    /// 重新查找敌对目标
    /// </summary>
    void ReFind_Enemy();
}
