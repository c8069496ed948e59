/*
 * Plays a sprite sheet by writing the frame index into a shader's "_Frame" property on a _Columns
 * × _Rows grid. It advances at framesPerSecond and rewinds on every enable. A non-looping sheet
 * holds its last frame, and while held it keeps invoking its owner's attack_end or requesting its
 * follow-up state until it is switched off. It also fires anim_event on a chosen frame and briefly
 * raises "_FlashAmount" when hit.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

public class SpriteSheetAnimator_SSS : MonoBehaviour
{
    public Material material;
    public int columns = 10;
    public int rows = 6;
    public int totalFrames;
    private float frameTime;
    private float timer;
    [SerializeField] public int currentFrame;
    [SerializeField]
    private float hitFlashAmount = 0.2f;   // 新增：0~1，越大颜色越更亮
    [SerializeField]
    private float hitFlashDuration = 0.1f;
    [SerializeField]
    private bool canTriggerEvent;
    private Coroutine flashCoroutine;
    public CharacterAnimator characterAnimator;
    public float framesPerSecond = 10f;
    public bool is_loop;
    public bool is_attack;
    public bool Is_Crow_state;
    public CharacterState Crow_state;

    public bool is_hit;
    public UnityEvent anim_event;
    public int Event_Frame;

    void OnEnable()
    {
        Initialize_MaterialAnimation();
    }
    void Start()
    {
    }

    void Update()
    {
        Play_MaterialAnimation();
    }
    public void reset_anim()
    {
    }


    private void Initialize_MaterialAnimation()
    {
        if (material == null)
        {
            // Renderer.material gives this renderer its own material instance. The grid,
            // totalFrames and frameTime are set only when the material starts out null.
            material = GetComponent<Renderer>().material;
            material.SetInt("_Columns", columns);
            material.SetInt("_Rows", rows);
            totalFrames = columns * rows;
            frameTime = 1f / framesPerSecond;
        }
        // Every enable clears the hit flash. A flash coroutine cut off by deactivation would
        // otherwise leave is_hit set and the sprite brightened.
        is_hit = false;
        material.SetFloat("_FlashAmount", 0f);
        currentFrame = 0;
        material.SetInt("_Frame", currentFrame);
        timer = 0;
    }

    private void Play_MaterialAnimation()
    {
        // The last frame is columns × rows − 1, for example 59 on the default 10 × 6 grid.
        if (currentFrame >= totalFrames - 1)
        {
            if (!is_loop)
            {
                if (is_attack)
                {
                    // This runs every frame while the last frame is held. The owner's attack_end
                    // therefore keeps firing until a state change turns this object off.
                    characterAnimator.attack_end?.Invoke();
                }
                if (Is_Crow_state)
                {
                    // CharacterAnimator ignores a request for its current state, so a follow-up
                    // equal to it has no effect.
                    characterAnimator?.ChangeState(Crow_state);
                }
                return;
            }

        }
        timer += Time.deltaTime;
        if (timer >= frameTime)
        {
            // At most one frame advances per Update, and the leftover time carries over. At 10 fps
            // a frame lasts 0.1 s, so 60 frames take 6 s. The modulo wraps looping sheets back to
            // 0.
            currentFrame = (currentFrame + 1) % totalFrames;
            material.SetInt("_Frame", currentFrame);
            timer -= frameTime;
            // The event fires only when a new frame is entered, so an Event_Frame of 0 is reached
            // only on a wrap.
            if (canTriggerEvent)
                if (currentFrame == Event_Frame)
                {
                    Anim_Eventtriger();

                }
        }

    }

    void Anim_Eventtriger()
    {
        anim_event.Invoke();
    }

    public void OnHit()
    {
        // A hit during an active flash is ignored rather than extending it.
        if (!is_hit)
        {
            StartCoroutine(FlashOnHit());
        }
    }

    private IEnumerator FlashOnHit()
    {
        is_hit = true;
        material.SetFloat("_FlashAmount", hitFlashAmount);
        yield return new WaitForSeconds(hitFlashDuration);
        material.SetFloat("_FlashAmount", 0f); // 恢复原色
        is_hit = false;
    }
}
