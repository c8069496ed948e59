/*
 * A pooled visual effect. On enable it fires inite_event and, when Is_Time is set, returns itself
 * to the pool after Duration_time. The pool key is vxf_Name's enum name, so it must match the key
 * the effect was spawned under.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

public class VFX_Event_trigger : MonoBehaviour
{
    public SpriteSheetAnimator_SSS anim;
    public vxf_name vxf_Name;
    public bool is_Loop;

    public bool Is_Time;
    public float Duration_time;

    public UnityEvent inite_event;

    private void OnEnable() {
        if(Is_Time){
            StartCoroutine(Duration());
        }
       // inite_event runs on every enable, including reuse from the pool.
       inite_event.Invoke();
    }

    public IEnumerator Duration(){
          yield return new WaitForSeconds(Duration_time);
          hide_self();
    }

    public void return_pool(){
        // This rewinds the frame and pools the effect even when it loops. hide_self skips looping
        // effects.
        anim.currentFrame=0;
        SigleManger<PoolManager>.instatnce.PushObj(vxf_Name.ToString(),this.gameObject);
    }

    public void hide_self()
    {
        if (is_Loop)
            return;
        SigleManger<PoolManager>.instatnce.PushObj(vxf_Name.ToString(),this.gameObject);

    }
}
