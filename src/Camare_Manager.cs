using System.Collections;
using UnityEngine;

/// <summary>
/// 战斗摄像机：Cur_map_Radious 为镜头左右可移动的距离（教学面板平移到两侧），
/// Shake_Camare 让镜头短暂抖动后回到原位。
/// </summary>
public class Camare_Manager : SigleManger_Mono<Camare_Manager>
{
    public float Cur_map_Radious;

    //抖动时长，幅度为 strength * shake_rage
    public float shake_time = 0.5f;
    public float shake_rage = 0.2f;

    bool is_shake;
    float cur_shake_time;
    Vector3 shake_orign;

    public void Shake_Camare(float strength)
    {
        cur_shake_time = shake_time;
        // 抖动中再次调用只延长时间，不会把抖动后的位置当成原位
        if (is_shake)
        {
            return;
        }
        StartCoroutine(Shake(strength));
    }

    public IEnumerator Shake(float strength)
    {
        is_shake = true;
        shake_orign = transform.position;
        while (cur_shake_time > 0)
        {
            transform.position = shake_orign + new Vector3(Random.Range(-1f, 1f), Random.Range(-1f, 1f), 0) * strength * shake_rage;
            yield return null;
            cur_shake_time -= Time.deltaTime;
        }
        transform.position = shake_orign;
        is_shake = false;
    }

    //抖动中被隐藏时协程会停止，先放回原位
    void OnDisable()
    {
        if (is_shake)
        {
            transform.position = shake_orign;
            is_shake = false;
        }
    }
}
