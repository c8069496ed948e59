/*
 * Turns a skill item's animation and effect on and off: Start_coco and Pause_coco toggle the
 * animator with particel, or with vfx_circle's object when particel is unset; start_pig only
 * enables the animator, and Pause_pig destroys the object.
 */
using UnityEngine;

public class Coco_Prefab : MonoBehaviour
{

    public   VFX_Event_trigger vfx_circle;
    public  Animator anim;
    public GameObject particel;

    public void Start_coco()
    {
        anim.enabled = true;
        if(particel !=null){
            particel.SetActive(true);
        }else{
            vfx_circle.gameObject.SetActive(true);
        }
    }

    public void  Pause_coco()
    {
        anim.enabled = false;
        if(particel !=null){
            particel.SetActive(false);
        }else{
            vfx_circle.gameObject.SetActive(false);
        }
    }

    public void start_pig(){
        anim.enabled = true;
    }
    public void Pause_pig()
    {
        Destroy(gameObject);
    }

}
