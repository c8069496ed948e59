using UnityEngine;

/// <summary>
/// P toggles a loop that moves this object every frame.
/// </summary>
public class Test : MonoBehaviour
{
    public Vector2 target;
    public Vector2 Orignel;
    bool start ;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
       if(Input.GetKeyUp(KeyCode.P)){
            Debug.Log("dd");
            start = !start;
       }

       if(start){
            // Sets the position to a tenth of the midpoint between (target minus position) and
            // zero, rather than stepping toward the target.
            transform.position = Vector2.Lerp(target - (Vector2)transform.position,Vector2.zero,0.5f) * 0.1f;
       }

        
    }

    private void OnDrawGizmosSelected()
    {
        
    }
}
