using UnityEngine;
public enum Ground_type
{
    /// <summary>
    /// Explicit values keep each ground's number fixed even if entries are reordered.
    /// </summary>
    平原 = 0,
    山道 = 1,  // 访问: Ground_type.山道 会得到 1
    城池 = 2,  // 访问: Ground_type.城池 会得到 2  
    农田 = 3,
}
