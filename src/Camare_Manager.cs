/*
 * Shakes the camera's transform for shake_time seconds around the position it had when the shake
 * began, by a random x and y offset each frame, then puts it back there.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// 战斗摄像机的移动范围和抖动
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
        // A call during a shake only resets the remaining time, and the running coroutine keeps
        // the strength it started with.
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
}
