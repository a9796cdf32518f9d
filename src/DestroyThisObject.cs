using UnityEngine;

public class DestroyThisObject : MonoBehaviour
{

    public float delay = 5;

    /// <summary>
    /// Each enable schedules a new removal delay seconds later.
    /// </summary>
    void OnEnable()
    {
        Invoke("DestroyAfterDelay", delay);
    }
    
    void OnDisable()
    {
        // The pending call needs to stop when the object is disabled
        CancelInvoke();
    }

    void DestroyAfterDelay()
    {
        Spawner.DestroyMe(gameObject);
    }
}
