/*
 * Moves a guide that drifts sideways and reverses the drift on a timer, bobs on a sine wave, and
 * eases its parent toward a point above the target.
 */
using UnityEngine;

public class GuideAI : MonoBehaviour
{
    public Transform target;
    public float wander;
    
    private float fullAttentionSpan;
    public float verticalFlyPoint = 3f;
    public float bobbingHeight = 1f; // Bobbing amplitude.
    public float bobSpeed = 0.5f;  // Bobbing speed.
    public float c = 0.5f;
    public float x = 0.01f;
    public float speed = 0.01f; //Speed toward the point it flies to.
    
    public float attentionSpan = 10f;
    
    private void Awake()
    {
        // The first reversal comes after attentionSpan seconds, and later ones every twice that:
        // 10s first, then every 20s.
        fullAttentionSpan = attentionSpan * 2;
    }

    private void LateUpdate()
    {
        GuideMotorControll();

        MoveToPoint();
        
        // With x 0.01, c 0.5 and bobSpeed 0.5, the height is 3 + sin(0.505), about 3.48.
        transform.localPosition = new Vector3(transform.localPosition.x +  wander, verticalFlyPoint + bobbingHeight * (Mathf.Sin(bobSpeed * x + c)), transform.localPosition.z);
           x += Time.smoothDeltaTime;
        
    }

    public void MoveToPoint()
    {
        if(target == null) 
        {
            return;
        } 
        // This needs a parent transform, and each frame it closes the fraction speed of the gap to
        // 2 units above the target.
        transform.parent.position = Vector3.Slerp(transform.parent.position, target.position + Vector3.up * 2f, speed);
        
    }

    void GuideMotorControll()
    {
        attentionSpan -= Time.deltaTime;
        if(attentionSpan <= 0)
        {
            wander = wander * -1;
            attentionSpan = fullAttentionSpan;
        }
    }
}
